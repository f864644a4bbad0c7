/*
 * Offers a fixed, read-only view of Parameter objects, copying the references from a
 * ParameterCollection or array once when built. Later changes to the source are not seen, although
 * the Parameter objects are shared and their values can still change. Lookups mirror
 * ParameterCollection: by position, by identity, every index with a given Name, first match by
 * Name, or Name and Index together.
 */
using System;
using System.Collections;

#pragma warning disable 1591 // 公開されているメンバに関する XML コメントが不足しています

namespace Agilent.B1500.Transport
{
    public class ParameterReadOnlyCollection : ReadOnlyCollectionBase
    {
        #region コンストラクタを宣言する
        /// <summary>
        /// A null source throws ArgumentNullException; an empty source gives an empty view.
        /// </summary>
        public ParameterReadOnlyCollection(ParameterCollection parms)
        {
            if (parms != null) {
                addRange(parms);
            }
            else {
                throw new ArgumentNullException();
            }
        }

        public ParameterReadOnlyCollection(Parameter[] parms)
        {
            if (parms != null) {
                addRange(parms);
            }
            else {
                throw new ArgumentNullException();
            }
        }

        private void addRange(ParameterCollection parms)
        {
            InnerList.AddRange(parms);
        }

        private void addRange(Parameter[] parms)
        {
            InnerList.AddRange(parms);
        }
        #endregion

        #region CollectionBase で公開されているメソッドを再定義する
        public bool Contains(Parameter parm)
        {
            return InnerList.Contains(parm);
        }

        public int IndexOf(Parameter parm)
        {
            return InnerList.IndexOf(parm);
        }

        /// <summary>
        /// Returns every matching position in ascending order. For example, names A, B, A give {0,
        /// 2}, and no match gives an empty array, never null.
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

        public Parameter this[int index] { get { return (Parameter)(InnerList[index]); } }
        #endregion

        #region インデクサを宣言する
        public Parameter this[string name] { get { return getParameter(name); } }

        public Parameter this[string name, int idx] { get { return getParameter(name, idx); } }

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
        /// Stops at the first match, so later parameters that share the Name are reachable only
        /// through the two-key indexer or IndicesOf.
        /// </summary>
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
        public void CopyTo(Parameter[] parms)
        {
            // The target array must hold at least Count items and is filled from its start.
            InnerList.CopyTo(parms);
        }
        #endregion
    }
}
