/*
 * Read-only list of DataVector objects, filled once at construction from either a
 * DataVectorCollection or an array. Vectors can be looked up by index or by name.
 */
using System;
using System.Collections;

namespace Agilent.B1500.Transport
{
    public class DataVectorReadOnlyCollection : ReadOnlyCollectionBase
    {
        public DataVectorReadOnlyCollection(DataVectorCollection vectors)
            : base()
        {
            if (vectors == null)
            {
                throw new ArgumentNullException();
            }
            // The items are copied into this collection's own list, so later changes to the source
            // collection are not reflected. Null input throws ArgumentNullException before
            // anything is copied.
            addRange(vectors);
        }

        public DataVectorReadOnlyCollection(DataVector[] vectors)
            : base()
        {
            if (vectors == null)
            {
                throw new ArgumentNullException();
            }
            addRange(vectors);
        }

        private void addRange(DataVectorCollection vectors)
        {
            InnerList.AddRange(vectors);
        }

        private void addRange(DataVector[] vectors)
        {
            InnerList.AddRange(vectors);
        }

        public bool Contains(DataVector vector)
        {
            return (InnerList.Contains(vector));
        }

        public int IndexOf(DataVector vector)
        {
            return (InnerList.IndexOf(vector));
        }

        public DataVector this[int index]
        {
            get
            {
                return ((DataVector)(InnerList[index]));
            }
        }

        /// <summary>
        /// Returns null when no vector has the given name.
        /// </summary>
        public DataVector this[string name]
        {
            get
            {
                return (getDataVector(name));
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

        /// <summary>
        /// Scans from index 0 with exact, case-sensitive comparison and stops at the first match.
        /// With two vectors both named "IV", only the one at the lower index is reachable by name.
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
            // Throws when the target array is shorter than Count, as ArrayList.CopyTo does.
            InnerList.CopyTo(vectors);
        }

    }
}
