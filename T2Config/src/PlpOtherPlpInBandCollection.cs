/*
 * Wraps PlpOtherPlpInBand items in a typed, ordered list derived from CollectionBase. Callers can
 * index it, look items up, change it in place, copy it to or from arrays, and write it to or read
 * it from XML through Serializer. Changes pass through the base List wrapper and its null check.
 * Enumeration and ToArray work over the same underlying InnerList.
 */
using System;
using System.Xml.Serialization;

namespace T2Config
{
    public class PlpOtherPlpInBandCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// For example, with two items this[1] returns the second and this[2] throws
        /// ArgumentOutOfRangeException. Setting a slot replaces the item there without changing
        /// Count.
        /// </summary>
        public virtual PlpOtherPlpInBand this[int index]
        {
            get
            {
                return (PlpOtherPlpInBand)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// A null collection returns null. Otherwise the result is a new array in list order,
        /// sharing the collection's items.
        /// </summary>
        public static PlpOtherPlpInBand[] ToArray(PlpOtherPlpInBandCollection PlpOtherPlpInBandCollection)
        {
            if (PlpOtherPlpInBandCollection == null)
            {
                return null;
            }

            return (PlpOtherPlpInBand[])PlpOtherPlpInBandCollection.InnerList.ToArray(typeof(PlpOtherPlpInBand));
        }

        /// <summary>
        /// For example, an array of four items gives a collection with Count 4 and the same order.
        /// A null array gives an empty collection.
        /// </summary>
        public static PlpOtherPlpInBandCollection FromArray(PlpOtherPlpInBand[] Array)
        {
            PlpOtherPlpInBandCollection collection = new PlpOtherPlpInBandCollection();

            if (Array == null)
            {
                return collection;
            }

            for (int iArray = 0; iArray < Array.GetLength(0); iArray++)
            {
                collection.Add(Array[iArray]);
            }

            return collection;
        }

        public virtual int Add(PlpOtherPlpInBand PlpOtherPlpInBand)
        {
            return List.Add(PlpOtherPlpInBand);
        }

        /// <summary>
        /// Duplicates are not filtered: an item already present is added again. Giving this same
        /// collection as the source throws InvalidOperationException, because the list changes
        /// while it is being enumerated.
        /// </summary>
        public virtual void AddRange(PlpOtherPlpInBandCollection PlpOtherPlpInBandCollection)
        {
            System.Collections.IEnumerator enumerator = PlpOtherPlpInBandCollection.GetEnumerator();

            while (enumerator.MoveNext())
            {
                PlpOtherPlpInBand PlpOtherPlpInBand = (PlpOtherPlpInBand)enumerator.Current;
                List.Add(PlpOtherPlpInBand);
            }
        }

        public virtual bool Contains(PlpOtherPlpInBand PlpOtherPlpInBand)
        {
            return List.Contains(PlpOtherPlpInBand);
        }

        /// <summary>
        /// Only the first equal item is taken out, and the items after it shift down by one. An
        /// item that is not present makes CollectionBase throw ArgumentException.
        /// </summary>
        public virtual void Remove(PlpOtherPlpInBand PlpOtherPlpInBand)
        {
            List.Remove(PlpOtherPlpInBand);
        }

        public virtual void Insert(int index, PlpOtherPlpInBand PlpOtherPlpInBand)
        {
            List.Insert(index, PlpOtherPlpInBand);
        }

        public virtual int IndexOf(PlpOtherPlpInBand PlpOtherPlpInBand)
        {
            return List.IndexOf(PlpOtherPlpInBand);
        }

        public virtual PlpOtherPlpInBandCollection.Enumerator GetEnumerator()
        {
            return new PlpOtherPlpInBandCollection.Enumerator(this);
        }

        /// <summary>
        /// foreach binds to this class through GetEnumerator, so the loop variable is typed as
        /// PlpOtherPlpInBand without a cast.
        /// </summary>
        public class Enumerator : System.Collections.IEnumerator
        {
            private System.Collections.IEnumerator _enumerator;

            public Enumerator(PlpOtherPlpInBandCollection Collection)
            {
                _enumerator = ((System.Collections.CollectionBase)Collection).GetEnumerator();
            }

            public virtual PlpOtherPlpInBand Current
            {
                get
                {
                    return (PlpOtherPlpInBand)_enumerator.Current;
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get
                {
                    return Current;
                }
            }

            public virtual void Reset()
            {
                _enumerator.Reset();
            }

            public virtual bool MoveNext()
            {
                return _enumerator.MoveNext();
            }
        }

        public virtual string Xml
        {
            get
            {
                return Serializer.ToXml(this, this.GetType());
            }
        }

        /// <summary>
        /// Returns whatever Serializer.FromXml yields, cast to this collection type. A result of
        /// another type throws InvalidCastException.
        /// </summary>
        public static PlpOtherPlpInBandCollection FromXml(string Xml)
        {
            return (PlpOtherPlpInBandCollection)Serializer.FromXml(Xml, typeof(PlpOtherPlpInBandCollection));
        }
    }
}
