/*
 * Keeps an ordered list of ParameterDefinition objects on CollectionBase with a lookup by Name.
 * Unlike ParameterCollection, Add does not store an instance that is already present and returns
 * its existing position instead. AddRange still copies its input as given. Name lookups use the
 * first match, and a blockade's null Name can match a null key.
 */
using System;
using System.Collections;

#pragma warning disable 1591 // 公開されているメンバに関する XML コメントが不足しています

namespace Agilent.B1500.Transport
{
    public class ParameterDefinitionCollection : CollectionBase
    {
        #region コンストラクタを宣言する
        public ParameterDefinitionCollection()
        {
        }
        #endregion

        #region ListBase で公開されているメソッドを再定義する
        /// <summary>
        /// The identity check comes first. For example, adding the same definition twice returns 0
        /// both times when it was first stored at position 0, and Count stays 1.
        /// </summary>
        public int Add(ParameterDefinition parmdef)
        {
            int index = IndexOf(parmdef);
            if (index < 0) {
                index = List.Add(parmdef);
            }
            return index;
        }

        public void AddRange(ParameterDefinitionCollection parmdefs)
        {
            // Writes straight to InnerList, so neither the duplicate check nor the CollectionBase
            // null check applies.
            InnerList.AddRange(parmdefs);
        }

        public void AddRange(ParameterDefinition[] parmdefs)
        {
            InnerList.AddRange(parmdefs);
        }

        public bool Contains(ParameterDefinition parmdef)
        {
            return List.Contains(parmdef);
        }

        public int IndexOf(ParameterDefinition parmdef)
        {
            return List.IndexOf(parmdef);
        }

        public void Insert(int index, ParameterDefinition parmdef)
        {
            if (!Contains(parmdef)) {
                List.Insert(index, parmdef);
            }
        }

        public void Remove(ParameterDefinition parmdef)
        {
            if (Contains(parmdef)) {
                List.Remove(parmdef);
            }
        }

        public ParameterDefinition this[int index]
        {
            get { return (ParameterDefinition)(List[index]); }
            // Ignored when the value is already in the list, so assignment cannot introduce a
            // duplicate.
            set { if (!Contains(value)) { List[index] = value; } }
        }
        #endregion

        #region インデクサを宣言する
        public ParameterDefinition this[string name]
        {
            get { return getParameterDefinition(name); }
            set { setParameterDefinition(name, value); }
        }

        private ParameterDefinition getParameterDefinition(string name)
        {
            int idx = indexOf(name);
            if (idx < 0) { return null; }
            return this[idx];
        }

        /// <summary>
        /// Replaces only the first match by Name; an unknown name changes nothing.
        /// </summary>
        private void setParameterDefinition(string name, ParameterDefinition parmdef)
        {
            int index = indexOf(name);
            if (index >= 0) { this[index] = parmdef; }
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
        #endregion

        #region 配列変換メソッドを宣言する
        public void CopyTo(ParameterDefinition[] parmdefs)
        {
            // The target array must hold at least Count items.
            InnerList.CopyTo(parmdefs);
        }
        #endregion
    }
}
