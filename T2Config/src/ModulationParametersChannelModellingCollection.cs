/*
 * Keeps an ordered list of ModulationParametersChannelModelling items on top of
 * CollectionBase. Adds, inserts and replacements go through the base class's List wrapper and its
 * checks, while ToArray reads the underlying InnerList directly. Callers fill the list from an
 * array or from XML, edit it by index or by item, and read Xml to write it out again. The nested
 * Enumerator gives foreach a typed Current.
 */
using System;
using System.Xml.Serialization;

namespace T2Config
{
    public class ModulationParametersChannelModellingCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Reads cast the stored object back to the element type. Writes go through
        /// CollectionBase.List, which rejects a null value with ArgumentNullException. Any index
        /// outside 0 to Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public virtual ModulationParametersChannelModelling this[int index]
        {
            get
            {
                return (ModulationParametersChannelModelling)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Returns a new array holding the same item references in list order. Changing the array
        /// leaves the collection alone, but changing an item is seen through both. A null
        /// collection gives null rather than an empty array.
        /// </summary>
        public static ModulationParametersChannelModelling[] ToArray(ModulationParametersChannelModellingCollection ModulationParametersChannelModellingCollection)
        {
            if (ModulationParametersChannelModellingCollection == null)
            {
                return null;
            }

            return (ModulationParametersChannelModelling[])ModulationParametersChannelModellingCollection.InnerList.ToArray(typeof(ModulationParametersChannelModelling));
        }

        /// <summary>
        /// Unlike ToArray, a null array gives an empty collection, never null. Each element passes
        /// through Add, so a null element throws ArgumentNullException and the partly filled
        /// collection is lost.
        /// </summary>
        public static ModulationParametersChannelModellingCollection FromArray(ModulationParametersChannelModelling[] Array)
        {
            ModulationParametersChannelModellingCollection collection = new ModulationParametersChannelModellingCollection();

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
        /// Returns the new item's zero-based index, which equals the Count before the call. The
        /// same item may be added more than once.
        /// </summary>
        public virtual int Add(ModulationParametersChannelModelling ModulationParametersChannelModelling)
        {
            return List.Add(ModulationParametersChannelModelling);
        }

        /// <summary>
        /// Appends the other collection's items in their order. A null argument throws
        /// NullReferenceException. Passing this collection itself makes MoveNext throw
        /// InvalidOperationException once the first Add has changed the list.
        /// </summary>
        public virtual void AddRange(ModulationParametersChannelModellingCollection ModulationParametersChannelModellingCollection)
        {
            System.Collections.IEnumerator enumerator = ModulationParametersChannelModellingCollection.GetEnumerator();

            while (enumerator.MoveNext())
            {
                ModulationParametersChannelModelling ModulationParametersChannelModelling = (ModulationParametersChannelModelling)enumerator.Current;
                List.Add(ModulationParametersChannelModelling);
            }
        }

        public virtual bool Contains(ModulationParametersChannelModelling ModulationParametersChannelModelling)
        {
            return List.Contains(ModulationParametersChannelModelling);
        }

        public virtual void Remove(ModulationParametersChannelModelling ModulationParametersChannelModelling)
        {
            List.Remove(ModulationParametersChannelModelling);
        }

        public virtual void Insert(int index, ModulationParametersChannelModelling ModulationParametersChannelModelling)
        {
            List.Insert(index, ModulationParametersChannelModelling);
        }

        public virtual int IndexOf(ModulationParametersChannelModelling ModulationParametersChannelModelling)
        {
            return List.IndexOf(ModulationParametersChannelModelling);
        }

        /// <summary>
        /// Hides CollectionBase.GetEnumerator, so foreach over this type gets a typed Current
        /// without a cast at the call site.
        /// </summary>
        public virtual ModulationParametersChannelModellingCollection.Enumerator GetEnumerator()
        {
            return new ModulationParametersChannelModellingCollection.Enumerator(this);
        }

        public class Enumerator : System.Collections.IEnumerator
        {
            private System.Collections.IEnumerator _enumerator;

            public Enumerator(ModulationParametersChannelModellingCollection Collection)
            {
                _enumerator = ((System.Collections.CollectionBase)Collection).GetEnumerator();
            }

            public virtual ModulationParametersChannelModelling Current
            {
                get
                {
                    return (ModulationParametersChannelModelling)_enumerator.Current;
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
        /// Passes the runtime type rather than the declared one, so a subclass is written out as
        /// itself.
        /// </summary>
        public virtual string Xml
        {
            get
            {
                return Serializer.ToXml(this, this.GetType());
            }
        }

        /// <summary>
        /// A null result from Serializer.FromXml comes back as null. A result of any other type
        /// fails the cast with InvalidCastException.
        /// </summary>
        public static ModulationParametersChannelModellingCollection FromXml(string Xml)
        {
            return (ModulationParametersChannelModellingCollection)Serializer.FromXml(Xml, typeof(ModulationParametersChannelModellingCollection));
        }
    }
}
