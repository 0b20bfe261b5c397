/*
 * Holds PlpSourceVvModelChapter items in a CollectionBase-backed list whose order is kept exactly
 * as they were added or inserted. The typed members only cast and forward to the base List or
 * InnerList, so the base class's null and index checks apply throughout. The static ToArray,
 * FromArray and FromXml build a collection or array from outside data, while the Xml property
 * turns the current contents into text.
 */
using System;
using System.Xml.Serialization;

namespace T2Config
{
    public class PlpSourceVvModelChapterCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// The getter's cast cannot fail for items added through this class, because every typed
        /// setter only accepts PlpSourceVvModelChapter.
        /// </summary>
        public virtual PlpSourceVvModelChapter this[int index]
        {
            get
            {
                return (PlpSourceVvModelChapter)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// A null collection gives null, not an empty array. The copy is shallow: the items
        /// themselves are the same objects.
        /// </summary>
        public static PlpSourceVvModelChapter[] ToArray(PlpSourceVvModelChapterCollection PlpSourceVvModelChapterCollection)
        {
            if (PlpSourceVvModelChapterCollection == null)
            {
                return null;
            }

            return (PlpSourceVvModelChapter[])PlpSourceVvModelChapterCollection.InnerList.ToArray(typeof(PlpSourceVvModelChapter));
        }

        /// <summary>
        /// Items are added one by one through Add, so the result keeps the array's order. For
        /// example, elements A, B and C end up at indexes 0, 1 and 2.
        /// </summary>
        public static PlpSourceVvModelChapterCollection FromArray(PlpSourceVvModelChapter[] Array)
        {
            PlpSourceVvModelChapterCollection collection = new PlpSourceVvModelChapterCollection();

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

        /// <summary>
        /// The returned index is Count minus one after the add. Null is rejected by CollectionBase
        /// with ArgumentNullException.
        /// </summary>
        public virtual int Add(PlpSourceVvModelChapter PlpSourceVvModelChapter)
        {
            return List.Add(PlpSourceVvModelChapter);
        }

        /// <summary>
        /// Copies item references in source order. A null source throws NullReferenceException, and
        /// passing this same collection throws InvalidOperationException once the list changes
        /// during the walk.
        /// </summary>
        public virtual void AddRange(PlpSourceVvModelChapterCollection PlpSourceVvModelChapterCollection)
        {
            System.Collections.IEnumerator enumerator = PlpSourceVvModelChapterCollection.GetEnumerator();

            while (enumerator.MoveNext())
            {
                PlpSourceVvModelChapter PlpSourceVvModelChapter = (PlpSourceVvModelChapter)enumerator.Current;
                List.Add(PlpSourceVvModelChapter);
            }
        }

        public virtual bool Contains(PlpSourceVvModelChapter PlpSourceVvModelChapter)
        {
            return List.Contains(PlpSourceVvModelChapter);
        }

        public virtual void Remove(PlpSourceVvModelChapter PlpSourceVvModelChapter)
        {
            List.Remove(PlpSourceVvModelChapter);
        }

        /// <summary>
        /// An index equal to Count appends; an index outside 0 to Count throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public virtual void Insert(int index, PlpSourceVvModelChapter PlpSourceVvModelChapter)
        {
            List.Insert(index, PlpSourceVvModelChapter);
        }

        public virtual int IndexOf(PlpSourceVvModelChapter PlpSourceVvModelChapter)
        {
            return List.IndexOf(PlpSourceVvModelChapter);
        }

        public virtual PlpSourceVvModelChapterCollection.Enumerator GetEnumerator()
        {
            return new PlpSourceVvModelChapterCollection.Enumerator(this);
        }

        /// <summary>
        /// Forwards to the base list's enumerator. Adding or removing items while it is in use
        /// makes the next MoveNext throw InvalidOperationException.
        /// </summary>
        public class Enumerator : System.Collections.IEnumerator
        {
            private System.Collections.IEnumerator _enumerator;

            public Enumerator(PlpSourceVvModelChapterCollection Collection)
            {
                _enumerator = ((System.Collections.CollectionBase)Collection).GetEnumerator();
            }

            public virtual PlpSourceVvModelChapter Current
            {
                get
                {
                    return (PlpSourceVvModelChapter)_enumerator.Current;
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
        /// Uses the runtime type, so a derived collection is serialized as that derived type.
        /// </summary>
        public virtual string Xml
        {
            get
            {
                return Serializer.ToXml(this, this.GetType());
            }
        }

        public static PlpSourceVvModelChapterCollection FromXml(string Xml)
        {
            return (PlpSourceVvModelChapterCollection)Serializer.FromXml(Xml, typeof(PlpSourceVvModelChapterCollection));
        }
    }
}
