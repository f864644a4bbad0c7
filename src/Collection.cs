/*
 * Models a named collection element that is either written or read, with separate state for each
 * direction. Writing appends Set writers and textized Items to an in-memory list, which
 * GetXmlElement emits as an sta:Collection element with name and count attributes. Reading works
 * through the assigned Navigator: items come from the first Item node and its Item siblings, sets
 * are looked up by position or name, and ItemCount comes from the count attribute. No method reads
 * the written list through the navigator or the navigator's data through the list, so items added
 * by Write are not seen by Read.
 */
namespace Agilent.B1500.Transport
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.XPath;

    public class Collection : IElement, ICollectionReader, ICollectionWriter
    {
        /// <summary>
        /// Initial capacity of the write list, not a limit.
        /// </summary>
        private const int DEFAULT_NUM_ITEMS = 50;
        private string name;
        /// <summary>
        /// Source for all reads. It is null until Navigator is set, and while null, Get&lt;T&gt;
        /// throws and the other reads return defaults.
        /// </summary>
        private PackageNavigator navigator;
        /// <summary>
        /// Children to write, kept in the order they were added.
        /// </summary>
        private List<ICollectionItemable> list;

        public Collection(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            this.name = name;
            this.list = new List<ICollectionItemable>(DEFAULT_NUM_ITEMS);
            this.navigator = null;
        }

        /// <summary>
        /// Fills list with the text of the first Item and of each Item that follows it. If the
        /// navigator yields no item, list keeps the value passed in, which is null when called from
        /// Read.
        /// </summary>
        private void Get<T>(ref List<Item<T>> list)
        {
            if (this.navigator == null)
            {
                throw new InvalidOperationException("PackageNavigator has not been assigned to this object.");
            }
            PackageNavigator navigator = this.navigator.GetItem();
            if (navigator != null)
            {
                list = new List<Item<T>>();
                Item<T> item = new Item<T>();
                item.Text = navigator.Value;
                list.Add(item);
                XPathNavigator xPathNavigator = navigator.XPathNavigator;
                if (xPathNavigator != null)
                {
                    // Walks the following Item siblings only, so sets between or after the items
                    // are skipped.
                    while (xPathNavigator.MoveToNext("Item", MainForm.Namespace))
                    {
                        Item<T> sibling = new Item<T>();
                        sibling.Text = xPathNavigator.Value;
                        list.Add(sibling);
                    }
                }
            }
        }

        /// <summary>
        /// Gives 0 when there is no navigator, no XPathNavigator, or a missing or empty count
        /// attribute; non-numeric text throws from int.Parse. GetXmlElement writes count as the
        /// number of all children, sets and items together.
        /// </summary>
        private int GetItemCount()
        {
            int result = 0;
            if (this.navigator != null)
            {
                XPathNavigator xPathNavigator = this.navigator.XPathNavigator;
                if (xPathNavigator != null)
                {
                    string attribute = xPathNavigator.GetAttribute("count", "");
                    if (!string.IsNullOrEmpty(attribute))
                    {
                        result = int.Parse(attribute);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Index is zero-based here and passed to GetSet as index + 1, so index 0 asks for set 1.
        /// Without a navigator or a matching set, reader keeps whatever the caller passed in.
        /// </summary>
        public void Get(int index, ref ISetReader reader)
        {
            if (index < 0)
            {
                throw new ArgumentException(string.Format("wrong index value: {0} (must be positive value or zero)", index));
            }
            if (this.navigator != null)
            {
                PackageNavigator navigator = this.navigator.GetSet(index + 1);
                if (navigator != null)
                {
                    reader = new Set(navigator);
                }
            }
        }

        /// <summary>
        /// Unlike the index lookup, this builds the Set by name and then attaches the navigator.
        /// reader is left unchanged when no set matches.
        /// </summary>
        public void Get(string name, ref ISetReader reader)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (this.navigator != null)
            {
                PackageNavigator navigator = this.navigator.GetSet(name);
                if (navigator != null)
                {
                    Set set = new Set(name);
                    set.Navigator = navigator;
                    reader = set;
                }
            }
        }

        /// <summary>
        /// Each call appends a new Set, so asking twice with the same name writes two sets of that
        /// name. A null name throws ArgumentException.
        /// </summary>
        public void Get(string name, ref ISetWriter writer)
        {
            if (name == null)
            {
                throw new ArgumentException();
            }
            Set set = new Set(name);
            this.list.Add(set);
            writer = set;
        }

        /// <summary>
        /// Each child is cast to IElement by the foreach, so an entry that is not an IElement
        /// throws InvalidCastException.
        /// </summary>
        public XmlElement GetXmlElement(XmlDocument document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }
            XmlElement element = document.CreateElement("sta", "Collection", MainForm.Namespace);
            element.SetAttribute("name", this.Name);
            element.SetAttribute("count", this.list.Count.ToString());
            foreach (IElement elem in this.list)
            {
                element.AppendChild(elem.GetXmlElement(document));
            }
            return element;
        }

        /// <summary>
        /// array is replaced only when at least one item exists; otherwise the caller's array is
        /// kept. For items "1", "2", "3" and an int parser, the result has three elements in
        /// document order. Requires Navigator, through Get&lt;T&gt;.
        /// </summary>
        public void Read<T>(IParser<T> parser, ref T[] array)
        {
            if (parser == null)
            {
                throw new ArgumentNullException("parser");
            }
            List<Item<T>> list = null;
            this.Get<T>(ref list);
            if (list != null)
            {
                int count = list.Count;
                if (count > 0)
                {
                    array = new T[count];
                    int index = 0;
                    foreach (Item<T> item in list)
                    {
                        if (item != null)
                        {
                            array[index++] = item.Parse(parser);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each value becomes one Item appended after whatever is already in the list, so repeated
        /// calls accumulate and an empty array adds nothing.
        /// </summary>
        public void Write<T>(ITextizer<T> textizer, T[] array)
        {
            if (textizer == null)
            {
                throw new ArgumentNullException("textizer");
            }
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }
            foreach (T value in array)
            {
                Item<T> item = new Item<T>();
                item.Text = textizer.Textize(value);
                this.list.Add(item);
            }
        }

        public int ItemCount
        {
            get
            {
                return this.GetItemCount();
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public PackageNavigator Navigator
        {
            set
            {
                this.navigator = value;
            }
        }

        /// <summary>
        /// Returns null; a collection carries no text of its own.
        /// </summary>
        public string Text
        {
            get
            {
                return null;
            }
        }
    }
}
