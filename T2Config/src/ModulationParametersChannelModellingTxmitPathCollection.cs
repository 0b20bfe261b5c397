/*
 * Keeps an ordered list of ModulationParametersChannelModellingTxmitPath items on top of
 * CollectionBase. Adds, inserts and replacements go through the base class's List wrapper and its
 * checks, while ToArray reads the underlying InnerList directly. Callers fill the list from an
 * array or from XML, edit it by index or by item, and read Xml to write it out again. The nested
 * Enumerator gives foreach a typed Current.
 */
using System;
using System.Xml.Serialization;

namespace T2Config
{
    public class ModulationParametersChannelModellingTxmitPathCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Reads cast the stored object back to the element type. Writes go through
        /// CollectionBase.List, which rejects a null value with ArgumentNullException. Any index
        /// outside 0 to Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public virtual ModulationParametersChannelModellingTxmitPath this[int index]
        {
            get
            {
                return (ModulationParametersChannelModellingTxmitPath)List[index];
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
        public static ModulationParametersChannelModellingTxmitPath[] ToArray(ModulationParametersChannelModellingTxmitPathCollection ModulationParametersChannelModellingTxmitPathCollection)
        {
            if (ModulationParametersChannelModellingTxmitPathCollection == null)
            {
                return null;
            }

            return (ModulationParametersChannelModellingTxmitPath[])ModulationParametersChannelModellingTxmitPathCollection.InnerList.ToArray(typeof(ModulationParametersChannelModellingTxmitPath));
        }

        /// <summary>
        /// Unlike ToArray, a null array gives an empty collection, never null. Each element passes
        /// through Add, so a null element throws ArgumentNullException and the partly filled
        /// collection is lost.
        /// </summary>
        public static ModulationParametersChannelModellingTxmitPathCollection FromArray(ModulationParametersChannelModellingTxmitPath[] Array)
        {
            ModulationParametersChannelModellingTxmitPathCollection collection = new ModulationParametersChannelModellingTxmitPathCollection();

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
        public virtual int Add(ModulationParametersChannelModellingTxmitPath ModulationParametersChannelModellingTxmitPath)
        {
            return List.Add(ModulationParametersChannelModellingTxmitPath);
        }

        /// <summary>
        /// Appends the other collection's items in their order. A null argument throws
        /// NullReferenceException. Passing this collection itself makes MoveNext throw
        /// InvalidOperationException once the first Add has changed the list.
        /// </summary>
        public virtual void AddRange(ModulationParametersChannelModellingTxmitPathCollection ModulationParametersChannelModellingTxmitPathCollection)
        {
            System.Collections.IEnumerator enumerator = ModulationParametersChannelModellingTxmitPathCollection.GetEnumerator();

            while (enumerator.MoveNext())
            {
                ModulationParametersChannelModellingTxmitPath ModulationParametersChannelModellingTxmitPath = (ModulationParametersChannelModellingTxmitPath)enumerator.Current;
                List.Add(ModulationParametersChannelModellingTxmitPath);
            }
        }

        public virtual bool Contains(ModulationParametersChannelModellingTxmitPath ModulationParametersChannelModellingTxmitPath)
        {
            return List.Contains(ModulationParametersChannelModellingTxmitPath);
        }

        public virtual void Remove(ModulationParametersChannelModellingTxmitPath ModulationParametersChannelModellingTxmitPath)
        {
            List.Remove(ModulationParametersChannelModellingTxmitPath);
        }

        public virtual void Insert(int index, ModulationParametersChannelModellingTxmitPath ModulationParametersChannelModellingTxmitPath)
        {
            List.Insert(index, ModulationParametersChannelModellingTxmitPath);
        }

        public virtual int IndexOf(ModulationParametersChannelModellingTxmitPath ModulationParametersChannelModellingTxmitPath)
        {
            return List.IndexOf(ModulationParametersChannelModellingTxmitPath);
        }

        /// <summary>
        /// Hides CollectionBase.GetEnumerator, so foreach over this type gets a typed Current
        /// without a cast at the call site.
        /// </summary>
        public virtual ModulationParametersChannelModellingTxmitPathCollection.Enumerator GetEnumerator()
        {
            return new ModulationParametersChannelModellingTxmitPathCollection.Enumerator(this);
        }

        public class Enumerator : System.Collections.IEnumerator
        {
            private System.Collections.IEnumerator _enumerator;

            public Enumerator(ModulationParametersChannelModellingTxmitPathCollection Collection)
            {
                _enumerator = ((System.Collections.CollectionBase)Collection).GetEnumerator();
            }

            public virtual ModulationParametersChannelModellingTxmitPath Current
            {
                get
                {
                    return (ModulationParametersChannelModellingTxmitPath)_enumerator.Current;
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
        public static ModulationParametersChannelModellingTxmitPathCollection FromXml(string Xml)
        {
            return (ModulationParametersChannelModellingTxmitPathCollection)Serializer.FromXml(Xml, typeof(ModulationParametersChannelModellingTxmitPathCollection));
        }
    }
}
