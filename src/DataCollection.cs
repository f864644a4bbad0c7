/*
 * Typed list of Data objects built on CollectionBase. DataVector uses it as the editable store
 * behind its read-only snapshot.
 */
using System;
using System.Collections;

namespace Agilent.B1500.Transport
{
    public class DataCollection : CollectionBase
    {
        public DataCollection()
            : base()
        { }

        public int Add(Data val)
        {
            return (List.Add(val));
        }

        public void AddRange(DataCollection vals)
        {
            // Writes to InnerList directly, which bypasses the duplicate checks that Insert and
            // the indexer perform.
            InnerList.AddRange(vals);
        }

        public void AddRange(Data[] vals)
        {
            InnerList.AddRange(vals);
        }

        public bool Contains(Data val)
        {
            return (List.Contains(val));
        }

        public int IndexOf(Data val)
        {
            return (List.IndexOf(val));
        }

        public void Insert(int index, Data val)
        {
            // Data does not override Equals, so the presence test is by reference. An object that
            // is already listed is silently not inserted.
            if (!Contains(val))
            {
                List.Insert(index, val);
            }
        }

        public void Remove(Data val)
        {
            if (Contains(val))
            {
                List.Remove(val);
            }
        }

        public Data this[int index]
        {
            get
            {
                return ((Data)(List[index]));
            }
            set
            {
                // Assigning an object that is already anywhere in the list, even to its own slot,
                // does nothing.
                if (!Contains(value))
                {
                    List[index] = value;
                }
            }
        }

        public void CopyTo(Data[] vals)
        {
            InnerList.CopyTo(vals);
        }

    }
}
