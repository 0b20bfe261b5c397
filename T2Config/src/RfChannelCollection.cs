/*
 * Keeps RfChannel items in an ordered, typed list built on CollectionBase. Items can be reached by
 * index, found with Contains or IndexOf, edited with Add, Insert or Remove, and moved to or from
 * arrays and XML text. All edits go through the base List wrapper, so null channels are refused,
 * and the nested Enumerator gives foreach typed access.
 */
using System;
using System.Xml.Serialization;

namespace T2Config
{
    public class RfChannelCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// An index outside 0 to Count-1 throws ArgumentOutOfRangeException, and setting null
        /// throws ArgumentNullException.
        /// </summary>
        public virtual RfChannel this[int index]
        {
            get
            {
                return (RfChannel)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Returns null for a null collection. Otherwise it returns a new RfChannel array in list
        /// order, holding the same objects.
        /// </summary>
        public static RfChannel[] ToArray(RfChannelCollection RfChannelCollection)
        {
            if (RfChannelCollection == null)
            {
                return null;
            }

            return (RfChannel[])RfChannelCollection.InnerList.ToArray(typeof(RfChannel));
        }

        /// <summary>
        /// A null array still gives an empty, usable collection. A null element stops the loop with
        /// ArgumentNullException from Add.
        /// </summary>
        public static RfChannelCollection FromArray(RfChannel[] Array)
        {
            RfChannelCollection collection = new RfChannelCollection();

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

        public virtual int Add(RfChannel RfChannel)
        {
            return List.Add(RfChannel);
        }

        /// <summary>
        /// Channels already in this list are added again, not merged. Using this collection as its
        /// own source throws InvalidOperationException after the first Add.
        /// </summary>
        public virtual void AddRange(RfChannelCollection RfChannelCollection)
        {
            System.Collections.IEnumerator enumerator = RfChannelCollection.GetEnumerator();

            while (enumerator.MoveNext())
            {
                RfChannel RfChannel = (RfChannel)enumerator.Current;
                List.Add(RfChannel);
            }
        }

        public virtual bool Contains(RfChannel RfChannel)
        {
            return List.Contains(RfChannel);
        }

        /// <summary>
        /// Removes the first channel that Equals the argument. If none does, CollectionBase throws
        /// ArgumentException.
        /// </summary>
        public virtual void Remove(RfChannel RfChannel)
        {
            List.Remove(RfChannel);
        }

        public virtual void Insert(int index, RfChannel RfChannel)
        {
            List.Insert(index, RfChannel);
        }

        /// <summary>
        /// Returns -1 when no stored channel equals the argument.
        /// </summary>
        public virtual int IndexOf(RfChannel RfChannel)
        {
            return List.IndexOf(RfChannel);
        }

        public virtual RfChannelCollection.Enumerator GetEnumerator()
        {
            return new RfChannelCollection.Enumerator(this);
        }

        /// <summary>
        /// Reset and MoveNext go straight to the base enumerator, and Current casts what it yields
        /// back to RfChannel.
        /// </summary>
        public class Enumerator : System.Collections.IEnumerator
        {
            private System.Collections.IEnumerator _enumerator;

            public Enumerator(RfChannelCollection Collection)
            {
                _enumerator = ((System.Collections.CollectionBase)Collection).GetEnumerator();
            }

            public virtual RfChannel Current
            {
                get
                {
                    return (RfChannel)_enumerator.Current;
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
        /// A null result from the serializer stays null after the cast. A result of another type
        /// throws InvalidCastException.
        /// </summary>
        public static RfChannelCollection FromXml(string Xml)
        {
            return (RfChannelCollection)Serializer.FromXml(Xml, typeof(RfChannelCollection));
        }
    }
}
