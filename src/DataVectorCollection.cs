/*
 * Typed list of DataVector objects that keeps each object at most once through Add, Insert and the
 * indexers. It also supports lookup by vector name.
 */
using System;
using System.Collections;

namespace Agilent.B1500.Transport
{
    public class DataVectorCollection : CollectionBase
    {
        public DataVectorCollection()
            : base()
        { }

        public int Add(DataVector vector)
        {
            // Adding an object that is already present returns its existing index instead of
            // storing a second copy.
            int index = IndexOf(vector);
            if (index < 0)
            {
                index = List.Add(vector);
            }
            return (index);
        }

        public void AddRange(DataVectorCollection vectors)
        {
            // Writes to InnerList directly, so it skips the duplicate check that Add performs.
            InnerList.AddRange(vectors);
        }

        public void AddRange(DataVector[] vectors)
        {
            InnerList.AddRange(vectors);
        }

        public bool Contains(DataVector vector)
        {
            return (List.Contains(vector));
        }

        public int IndexOf(DataVector vector)
        {
            return (List.IndexOf(vector));
        }

        public void Insert(int index, DataVector vector)
        {
            if (!Contains(vector))
            {
                List.Insert(index, vector);
            }
        }

        public void Remove(DataVector vector)
        {
            if (Contains(vector))
            {
                List.Remove(vector);
            }
        }

        public DataVector this[int index]
        {
            get
            {
                return ((DataVector)(List[index]));
            }
            set
            {
                if (!Contains(value))
                {
                    List[index] = value;
                }
            }
        }

        /// <summary>
        /// Looks up each vector by its Name. The getter returns null for an unknown name, and the
        /// setter then does nothing.
        /// </summary>
        public DataVector this[string name]
        {
            get
            {
                return (getDataVector(name));
            }
            set
            {
                setDataVector(name, value);
            }
        }

        private DataVector getDataVector(string name)
        {
            if (indexOf(name) < 0)
            {
                return (null);
            }

            return (this[indexOf(name)]);
        }

        private void setDataVector(string name, DataVector vector)
        {
            if (indexOf(name) < 0)
            {
                return;
            }

            // Replacement goes through the integer indexer, so it is skipped when the new vector
            // already sits anywhere in the list.
            this[indexOf(name)] = vector;
        }

        /// <summary>
        /// Linear search with exact, case-sensitive string comparison that returns the first match
        /// or -1. For example, names "IV", "CV", "IV" give 1 for "CV" and 0 for "IV".
        /// </summary>
        private int indexOf(string name)
        {
            int datacIndex = -1;
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Name == name)
                {
                    datacIndex = i;
                    break;
                }
            }

            return (datacIndex);
        }

        public void CopyTo(DataVector[] vectors)
        {
            InnerList.CopyTo(vectors);
        }

    }
}
