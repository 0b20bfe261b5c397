/*
 * Stores Plp items in an ordered list built on CollectionBase and converts it to and from Plp
 * arrays and XML text. Every add, insert and replace goes through the base List wrapper, so null
 * items are refused there. The nested Enumerator lets foreach yield Plp values directly.
 */
using System;
using System.Xml.Serialization;

namespace T2Config
{
    public class PlpCollection : System.Collections.CollectionBase
    {
        public virtual Plp this[int index]
        {
            get
            {
                return (Plp)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// The method is static so that it can accept a null collection and return null. Otherwise
        /// it copies InnerList into a fresh Plp array; for example, a collection of three Plp items
        /// gives a three-element array in the same order.
        /// </summary>
        public static Plp[] ToArray(PlpCollection PlpCollection)
        {
            if (PlpCollection == null)
            {
                return null;
            }

            return (Plp[])PlpCollection.InnerList.ToArray(typeof(Plp));
        }

        /// <summary>
        /// Returns a new collection even for a null array, so callers need not check for null after
        /// converting.
        /// </summary>
        public static PlpCollection FromArray(Plp[] Array)
        {
            PlpCollection collection = new PlpCollection();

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

        public virtual int Add(Plp Plp)
        {
            return List.Add(Plp);
        }

        /// <summary>
        /// Walks the source through its typed enumerator. Items are shared, not copied, so
        /// afterwards both collections refer to the same Plp objects.
        /// </summary>
        public virtual void AddRange(PlpCollection PlpCollection)
        {
            System.Collections.IEnumerator enumerator = PlpCollection.GetEnumerator();

            while (enumerator.MoveNext())
            {
                Plp Plp = (Plp)enumerator.Current;
                List.Add(Plp);
            }
        }

        public virtual bool Contains(Plp Plp)
        {
            return List.Contains(Plp);
        }

        public virtual void Remove(Plp Plp)
        {
            List.Remove(Plp);
        }

        /// <summary>
        /// For example, inserting at 0 into a list of two moves the old items to positions 1 and 2.
        /// </summary>
        public virtual void Insert(int index, Plp Plp)
        {
            List.Insert(index, Plp);
        }

        public virtual int IndexOf(Plp Plp)
        {
            return List.IndexOf(Plp);
        }

        public virtual PlpCollection.Enumerator GetEnumerator()
        {
            return new PlpCollection.Enumerator(this);
        }

        public class Enumerator : System.Collections.IEnumerator
        {
            private System.Collections.IEnumerator _enumerator;

            public Enumerator(PlpCollection Collection)
            {
                _enumerator = ((System.Collections.CollectionBase)Collection).GetEnumerator();
            }

            public virtual Plp Current
            {
                get
                {
                    return (Plp)_enumerator.Current;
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

        /// <summary>
        /// Built again on every read, so it always reflects the items present at that moment.
        /// </summary>
        public virtual string Xml
        {
            get
            {
                return Serializer.ToXml(this, this.GetType());
            }
        }

        public static PlpCollection FromXml(string Xml)
        {
            return (PlpCollection)Serializer.FromXml(Xml, typeof(PlpCollection));
        }
    }
}
