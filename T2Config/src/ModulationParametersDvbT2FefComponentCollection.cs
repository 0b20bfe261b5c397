/*
 * Keeps ModulationParametersDvbT2FefComponent items in insertion order and lets callers move them
 * between this list, plain arrays and XML text. Edits run through CollectionBase.List, whose
 * checks refuse null items, while ToArray reads InnerList. Enumeration wraps the base list's own
 * enumerator, so changing the list during a foreach makes the next MoveNext throw.
 */
using System;
using System.Xml.Serialization;

namespace T2Config
{
    public class ModulationParametersDvbT2FefComponentCollection : System.Collections.CollectionBase
    {
        public virtual ModulationParametersDvbT2FefComponent this[int index]
        {
            get
            {
                return (ModulationParametersDvbT2FefComponent)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Copies references only. The returned array is new, but its elements are the same objects
        /// the collection holds.
        /// </summary>
        public static ModulationParametersDvbT2FefComponent[] ToArray(ModulationParametersDvbT2FefComponentCollection ModulationParametersDvbT2FefComponentCollection)
        {
            if (ModulationParametersDvbT2FefComponentCollection == null)
            {
                return null;
            }

            return (ModulationParametersDvbT2FefComponent[])ModulationParametersDvbT2FefComponentCollection.InnerList.ToArray(typeof(ModulationParametersDvbT2FefComponent));
        }

        public static ModulationParametersDvbT2FefComponentCollection FromArray(ModulationParametersDvbT2FefComponent[] Array)
        {
            ModulationParametersDvbT2FefComponentCollection collection = new ModulationParametersDvbT2FefComponentCollection();

            if (Array == null)
            {
                return collection;
            }

            // GetLength(0) is the whole length here because the parameter is a one-dimensional
            // array.
            for (int iArray = 0; iArray < Array.GetLength(0); iArray++)
            {
                collection.Add(Array[iArray]);
            }

            return collection;
        }

        public virtual int Add(ModulationParametersDvbT2FefComponent ModulationParametersDvbT2FefComponent)
        {
            return List.Add(ModulationParametersDvbT2FefComponent);
        }

        public virtual void AddRange(ModulationParametersDvbT2FefComponentCollection ModulationParametersDvbT2FefComponentCollection)
        {
            System.Collections.IEnumerator enumerator = ModulationParametersDvbT2FefComponentCollection.GetEnumerator();

            while (enumerator.MoveNext())
            {
                ModulationParametersDvbT2FefComponent ModulationParametersDvbT2FefComponent = (ModulationParametersDvbT2FefComponent)enumerator.Current;
                List.Add(ModulationParametersDvbT2FefComponent);
            }
        }

        /// <summary>
        /// Matches with each stored item's Equals, so the answer depends on how the element type
        /// defines equality.
        /// </summary>
        public virtual bool Contains(ModulationParametersDvbT2FefComponent ModulationParametersDvbT2FefComponent)
        {
            return List.Contains(ModulationParametersDvbT2FefComponent);
        }

        /// <summary>
        /// Removes only the first matching item. If nothing matches, CollectionBase throws
        /// ArgumentException, so check Contains first when the item may be absent.
        /// </summary>
        public virtual void Remove(ModulationParametersDvbT2FefComponent ModulationParametersDvbT2FefComponent)
        {
            List.Remove(ModulationParametersDvbT2FefComponent);
        }

        /// <summary>
        /// The index may equal Count, which appends. An index below 0 or above Count throws
        /// ArgumentOutOfRangeException. Items from the index onward shift up by one.
        /// </summary>
        public virtual void Insert(int index, ModulationParametersDvbT2FefComponent ModulationParametersDvbT2FefComponent)
        {
            List.Insert(index, ModulationParametersDvbT2FefComponent);
        }

        /// <summary>
        /// Returns the position of the first match, or -1 when there is none.
        /// </summary>
        public virtual int IndexOf(ModulationParametersDvbT2FefComponent ModulationParametersDvbT2FefComponent)
        {
            return List.IndexOf(ModulationParametersDvbT2FefComponent);
        }

        public virtual ModulationParametersDvbT2FefComponentCollection.Enumerator GetEnumerator()
        {
            return new ModulationParametersDvbT2FefComponentCollection.Enumerator(this);
        }

        /// <summary>
        /// Holds the base enumerator, so Reset and MoveNext pass straight through. Reading Current
        /// before the first MoveNext or after the end throws InvalidOperationException.
        /// </summary>
        public class Enumerator : System.Collections.IEnumerator
        {
            private System.Collections.IEnumerator _enumerator;

            public Enumerator(ModulationParametersDvbT2FefComponentCollection Collection)
            {
                _enumerator = ((System.Collections.CollectionBase)Collection).GetEnumerator();
            }

            public virtual ModulationParametersDvbT2FefComponent Current
            {
                get
                {
                    return (ModulationParametersDvbT2FefComponent)_enumerator.Current;
                }
            }

            /// <summary>
            /// The untyped Current returns the typed one, so both views always give the same
            /// object.
            /// </summary>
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

        public static ModulationParametersDvbT2FefComponentCollection FromXml(string Xml)
        {
            return (ModulationParametersDvbT2FefComponentCollection)Serializer.FromXml(Xml, typeof(ModulationParametersDvbT2FefComponentCollection));
        }
    }
}
