/*
 * Read-only list of Data objects, filled once at construction from either a DataCollection or an
 * array.
 */
using System;
using System.Collections;

namespace Agilent.B1500.Transport
{
    public class DataReadOnlyCollection : ReadOnlyCollectionBase
    {
        /// <summary>	
        /// constructor
        /// </summary>
        public DataReadOnlyCollection(DataCollection vals)
            : base()
        {
            if (vals == null)
            {
                throw new ArgumentNullException();
            }
            // The items are copied into this collection's own list, so later additions to the
            // source are not visible. DataVector therefore discards its cached instance on every
            // AddData.
            addRange(vals);
        }

        /// <summary>	
        /// constructor
        /// </summary>
        public DataReadOnlyCollection(Data[] vals)
            : base()
        {
            if (vals == null)
            {
                throw new ArgumentNullException();
            }
            addRange(vals);
        }

        private void addRange(DataCollection vals)
        {
            InnerList.AddRange(vals);
        }

        private void addRange(Data[] vals)
        {
            InnerList.AddRange(vals);
        }

        public bool Contains(Data val)
        {
            return (InnerList.Contains(val));
        }

        public int IndexOf(Data val)
        {
            return (InnerList.IndexOf(val));
        }

        public Data this[int index]
        {
            get
            {
                return ((Data)(InnerList[index]));
            }
        }

        /// <summary>
        /// ArrayList.CopyTo throws when the target array is shorter than Count.
        /// </summary>
        public void CopyTo(Data[] vals)
        {
            InnerList.CopyTo(vals);
        }

    }
}
