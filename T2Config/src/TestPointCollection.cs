/*
 * Collects TestPoint items in a typed list derived from CollectionBase, keeping them in the order
 * they were added or inserted. Indexer, Add, Insert, Remove and the lookups forward to the base
 * List, and array export reads InnerList. The static FromArray and FromXml create new collections,
 * while Xml writes out the current items.
 */
using System;
using System.Xml.Serialization;

namespace T2Config
{
    public class TestPointCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// For example, with three points this[0] is the first and this[3] throws
        /// ArgumentOutOfRangeException. Assigning null throws ArgumentNullException.
        /// </summary>
        public virtual TestPoint this[int index]
        {
            get
            {
                return (TestPoint)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Copies the references into a new TestPoint array. A null collection gives null.
        /// </summary>
        public static TestPoint[] ToArray(TestPointCollection TestPointCollection)
        {
            if (TestPointCollection == null)
            {
                return null;
            }

            return (TestPoint[])TestPointCollection.InnerList.ToArray(typeof(TestPoint));
        }

        /// <summary>
        /// An array of two points gives a collection with Count 2. A null array gives an empty
        /// collection rather than null.
        /// </summary>
        public static TestPointCollection FromArray(TestPoint[] Array)
        {
            TestPointCollection collection = new TestPointCollection();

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

        public virtual int Add(TestPoint TestPoint)
        {
            return List.Add(TestPoint);
        }

        /// <summary>
        /// Each source item is appended after the existing ones; nothing is checked for duplicates.
        /// A null source throws NullReferenceException.
        /// </summary>
        public virtual void AddRange(TestPointCollection TestPointCollection)
        {
            System.Collections.IEnumerator enumerator = TestPointCollection.GetEnumerator();

            while (enumerator.MoveNext())
            {
                TestPoint TestPoint = (TestPoint)enumerator.Current;
                List.Add(TestPoint);
            }
        }

        public virtual bool Contains(TestPoint TestPoint)
        {
            return List.Contains(TestPoint);
        }

        public virtual void Remove(TestPoint TestPoint)
        {
            List.Remove(TestPoint);
        }

        /// <summary>
        /// Items at the index and after it move up by one. An index equal to Count appends.
        /// </summary>
        public virtual void Insert(int index, TestPoint TestPoint)
        {
            List.Insert(index, TestPoint);
        }

        public virtual int IndexOf(TestPoint TestPoint)
        {
            return List.IndexOf(TestPoint);
        }

        public virtual TestPointCollection.Enumerator GetEnumerator()
        {
            return new TestPointCollection.Enumerator(this);
        }

        /// <summary>
        /// Lets foreach use a typed TestPoint Current. Changing the collection while enumerating
        /// makes MoveNext throw InvalidOperationException.
        /// </summary>
        public class Enumerator : System.Collections.IEnumerator
        {
            private System.Collections.IEnumerator _enumerator;

            public Enumerator(TestPointCollection Collection)
            {
                _enumerator = ((System.Collections.CollectionBase)Collection).GetEnumerator();
            }

            public virtual TestPoint Current
            {
                get
                {
                    return (TestPoint)_enumerator.Current;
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
        /// Produced again on every read from the current items, using the runtime type of the
        /// collection.
        /// </summary>
        public virtual string Xml
        {
            get
            {
                return Serializer.ToXml(this, this.GetType());
            }
        }

        public static TestPointCollection FromXml(string Xml)
        {
            return (TestPointCollection)Serializer.FromXml(Xml, typeof(TestPointCollection));
        }
    }
}
