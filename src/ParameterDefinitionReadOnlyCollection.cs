/*
 * Offers a fixed, read-only view of ParameterDefinition objects, copying the references from a
 * collection or array once at construction. Later changes to the source are not reflected, though
 * the definitions themselves are shared. Lookup is by position, identity or first matching Name,
 * mirroring ParameterDefinitionCollection without its setters.
 */
using System;
using System.Collections;

#pragma warning disable 1591 // 公開されているメンバに関する XML コメントが不足しています

namespace Agilent.B1500.Transport
{
    public class ParameterDefinitionReadOnlyCollection : ReadOnlyCollectionBase
    {
        #region コンストラクタを宣言する
        /// <summary>
        /// A null source throws ArgumentNullException; an empty one gives an empty view.
        /// </summary>
        public ParameterDefinitionReadOnlyCollection(
                   ParameterDefinitionCollection parmdefs)
        {
            if (parmdefs != null) {
                addRange(parmdefs);
            }
            else {
                throw new ArgumentNullException();
            }
        }

        public ParameterDefinitionReadOnlyCollection(ParameterDefinition[] parmdefs)
        {
            if (parmdefs != null) {
                addRange(parmdefs);
            }
            else {
                throw new ArgumentNullException();
            }
        }

        private void addRange(ParameterDefinitionCollection parmdefs)
        {
            // Copies references in source order.
            InnerList.AddRange(parmdefs);
        }

        private void addRange(ParameterDefinition[] parmdefs)
        {
            InnerList.AddRange(parmdefs);
        }
        #endregion

        #region CollectionBase で公開されているメソッドを再定義する
        public bool Contains(ParameterDefinition parmdef)
        {
            // Compares by identity, because ParameterDefinition does not override Equals.
            return InnerList.Contains(parmdef);
        }

        public int IndexOf(ParameterDefinition parmdef)
        {
            return InnerList.IndexOf(parmdef);
        }

        public ParameterDefinition this[int index] { get { return (ParameterDefinition)(InnerList[index]); } }
        #endregion

        #region インデクサを宣言する
        /// <summary>
        /// Returns the first definition whose Name equals the key, or null when none does.
        /// </summary>
        public ParameterDefinition this[string name] { get { return getParameterDefinition(name); } }

        private ParameterDefinition getParameterDefinition(string name)
        {
            int idx = indexOf(name);
            if (idx < 0) { return null; }
            return this[idx];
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
