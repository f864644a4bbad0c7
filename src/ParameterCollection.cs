/*
 * Keeps an ordered, typed list of Parameter objects on CollectionBase and adds lookups by Name and
 * by Name plus Index. Add and AddRange accept duplicates, while Insert and the integer indexer
 * setter ignore a Parameter already in the list.
 */
using System;
using System.Collections;

namespace Agilent.B1500.Transport
{
    public class ParameterCollection : CollectionBase
    {
        #region コンストラクタを宣言する
        public ParameterCollection()
        {
        }
        #endregion

        #region ListBase で公開されているメソッドを再定義する
        public int Add(Parameter parm)
        {
            // Goes through List, so CollectionBase rejects a null entry with
            // ArgumentNullException.
            return List.Add(parm);
        }

        public void AddRange(ParameterCollection parms)
        {
            // Writes to InnerList, which skips the CollectionBase validation hooks, so entries are
            // added exactly as given.
            InnerList.AddRange(parms);
        }

        public void AddRange(Parameter[] parms)
        {
            InnerList.AddRange(parms);
        }

        public bool Contains(Parameter parm)
        {
            // Membership is by reference, because Parameter does not override Equals; two
            // parameters with equal contents count as distinct.
            return List.Contains(parm);
        }

        public int IndexOf(Parameter parm)
        {
            return List.IndexOf(parm);
        }

        /// <summary>
        /// Collects every position whose Name matches, in ascending order. For example, names A, B,
        /// A give {0, 2}, and no match gives an empty array.
        /// </summary>
        public int[] IndicesOf(string name)
        {
            ArrayList indexArray = new ArrayList();
            for (int i = 0; i < Count; i++) {
                if (this[i].Name == name) {
                    indexArray.Add(i);
                }
            }

            int[] indices = new int[indexArray.Count];
            indexArray.CopyTo(indices);
            return indices;
        }

        public void Insert(int index, Parameter parm)
        {
            if (!Contains(parm)) {
                List.Insert(index, parm);
            }
        }

        public void Remove(Parameter parm)
        {
            if (Contains(parm)) {
                List.Remove(parm);
            }
        }

        public Parameter this[int index]
        {
            get { return (Parameter)(List[index]); }
            // Replacement is skipped when the value already sits anywhere in the list, so this
            // setter cannot create a duplicate.
            set { if (!Contains(value)) { List[index] = value; } }
        }
        #endregion

        #region インデクサを宣言する
        public Parameter this[string name]
        {
            get { return getParameter(name); }
            set { setParameter(name, value); }
        }

        public Parameter this[string name, int idx]
        {
            get { return getParameter(name, idx); }
            set { setParameter(name, idx, value); }
        }

        private Parameter getParameter(string name)
        {
            int idx = indexOf(name);
            if (idx < 0) { return null; }
            return this[idx];
        }

        private Parameter getParameter(string name, int idx)
        {
            int index = indexOf(name, idx);
            if (index < 0) { return null; }
            return this[index];
        }

        /// <summary>
        /// Replaces only the first Parameter with that name; an unknown name adds nothing and
        /// raises no error.
        /// </summary>
        private void setParameter(string name, Parameter parm)
        {
            int index = indexOf(name);
            if (index >= 0) { this[index] = parm; }
        }

        private void setParameter(string name, int idx, Parameter parm)
        {
            int index = indexOf(name, idx);
            if (index >= 0) { this[index] = parm; }
        }

        private int indexOf(string name)
        {
            int index = -1;
            for (int i = 0; i < Count; i++) {
                if (this[i].Name == name) {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Both Name and Index must match; for example, a lookup for ("V", 1) skips a V whose index
        /// is 0.
        /// </summary>
        private int indexOf(string name, int idx)
        {
            int index = -1;
            for (int i = 0; i < Count; i++) {
                if ((this[i].Name == name) &&
                    (this[i].Index == idx)) {
                    index = i;
                    break;
                }
            }
            return index;
        }
        #endregion

        #region 配列変換メソッドを宣言する
        /// <summary>
        /// The target array must hold at least Count items and is filled from its start.
        /// </summary>
        public void CopyTo(Parameter[] parms)
        {
            InnerList.CopyTo(parms);
        }
        #endregion
    }
}
