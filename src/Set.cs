using System;
using System.Collections.Generic;
using System.Xml;

namespace Agilent.B1500.Transport
{
  /// <summary>
  /// Set of data or setting (Element, Collection, or Set).
  /// </summary>
  public class Set : ICollectionItemable, IElement, ISetReader, ISetWriter
  {
    /// <summary>
    /// Create empty Set.
    /// </summary>
    public Set()
    {
      // All three fields stay null, so neither reading nor writing works until Navigator is
      // assigned.
      name = null;
      list = null;
      navigator = null;
    }

    /// <summary>
    /// Create Set for writing.
    /// </summary>
    /// <param name="name">Name of Set.</param>
    /// <exception cref="System.ArgumentNullException">
    ///    Thrown if name is null.
    /// </exception>
    public Set(string name)
    {
      if (name == null) {
        throw new ArgumentNullException("name");
      }
      this.name = name;
      // Only this constructor creates the list, so only a Set built by name can hand out writers.
      list = new List<IElement>();
      navigator = null;
    }

    /// <summary>
    /// Create Set for reading.
    /// </summary>
    /// <param name="navigator">Navigator for data in XML document.</param>
    /// <exception cref="System.ArgumentNullException">
    ///    Thrown if navigator is null.
    /// </exception>
    public Set(PackageNavigator navigator)
    {
      if (navigator == null) {
        throw new ArgumentNullException("navigator");
      }
      name = null;
      list = null;
      // A Set built for reading keeps a null name, so Name returns null; GetXmlElement writes
      // the element the navigator is on.
      this.navigator = navigator;
    }

    /// <summary>
    /// Name of Set.
    /// </summary>
    public string Name
    {
      get { return name; }
    }

    /// <summary>
    /// Always null in this class.
    /// </summary>
    public string Text
    {
      get { return null; }
    }

    /// <summary>
    /// Navigator to read data in device document.
    /// If null reading always fails.
    /// </summary>
    public PackageNavigator Navigator
    {
      set { navigator = value; }
    }

    /// <summary>
    /// Get reader that can read the single value Element in this set or its sibling sets.
    /// Related values are set in "text" and "value".
    /// </summary>
    /// <param name="name">Name of requested Element.</param>
    /// <param name="reader">In which the reader is returned.</param>
    /// <exception cref="System.ArgumentNullException">
    ///    Thrown if name is null.
    /// </exception>
    public void Get<T>(string name, ref IElementReader<T> reader)
    {
      if (name == null) {
        throw new ArgumentNullException("name");
      }
      // The reading members (the parameterless or navigator constructors) leave the list null, so
      // calling a write overload on them fails; the write overloads need the name constructor.
      PackageNavigator navigator = this.navigator.GetElement(name);
      if (navigator != null) {
        // The element is rebuilt from the document text on every call, so a second call yields a
        // separate reader.
        Element<T> elem = new Element<T>(name);
        elem.Text = navigator.Value;
        // When the element is absent, reader is left as the caller passed it.
        reader = elem;
      }
    }

    /// <summary>
    /// Get reader that can read the Collection in this set or its sibling sets.
    /// </summary>
    /// <param name="name">Name of requested Collection.</param>
    /// <param name="reader">In which the reader is returned.</param>
    /// <exception cref="System.ArgumentNullException">
    ///    Thrown if name is null.
    /// </exception>
    public void Get(string name, ref ICollectionReader reader)
    {
      if (name == null) {
        throw new ArgumentNullException("name");
      }
      PackageNavigator navigator = this.navigator.GetCollection(name);
      if (navigator != null) {
        Collection coll = new Collection(name);
        coll.Navigator = navigator;
        reader = coll;
      }
    }

    /// <summary>
    /// Get reader that can read the Set in this set or its sibling sets.
    /// </summary>
    /// <param name="name">Name of requested Set.</param>
    /// <param name="set">In which the reader is returned.</param>
    /// <exception cref="System.ArgumentNullException">
    ///    Thrown if name is null.
    /// </exception>
    public void Get(string name, ref ISetReader set)
    {
      if (name == null) {
        throw new ArgumentNullException("name");
      }
      // Only the Set overload checks for a null navigator; the Element and Collection overloads
      // dereference it directly.
      if (this.navigator == null) {
        return;
      }
      // When the named Set is absent, set keeps the value the caller passed in, so callers should
      // pre-set it to null to detect a miss.
      PackageNavigator navigator = this.navigator.GetSet(name);
      if (navigator != null) {
        // The nested Set is read-only as well: it gets the child navigator and no list.
        Set inset = new Set(navigator);
        set = inset;
      }
    }

    /// <summary>
    /// Get writer that can write single value Element in Set.
    /// </summary>
    /// <param name="name">Name of requested Element.</param>
    /// <param name="writer">In which the writer is returned.</param>
    /// <exception cref="System.ArgumentNullException">
    ///    Thrown if name is null.
    /// </exception>
    public void Get<T>(string name, ref IElementWriter<T> writer)
    {
      if (name == null) {
        throw new ArgumentNullException("name");
      }
      // A duplicate name is not rejected; each call appends another element with that name, and
      // all of them are written out.
      Element<T> elem = new Element<T>(name);
      writer = elem;
      // The writer is added to the list before the caller fills it, so values written later still
      // appear in GetXmlElement.
      list.Add(elem);
    }

    /// <summary>
    /// Get writer that can write Collection in Set.
    /// </summary>
    /// <param name="name">Name of requested Collection.</param>
    /// <param name="writer">In which the writer is returned.</param>
    /// <exception cref="System.ArgumentNullException">
    ///    Thrown if name is null.
    /// </exception>
    public void Get(string name, ref ICollectionWriter writer)
    {
      if (name == null) {
        throw new ArgumentNullException("name");
      }
      Collection coll = new Collection(name);
      writer = coll;
      list.Add(coll);
    }

    /// <summary>
    /// Get writer that can write inset Set.
    /// </summary>
    /// <param name="name">Name of requested Set.</param>
    /// <param name="writer">In which the writer is returned.</param>
    /// <exception cref="System.ArgumentNullException">
    ///    Thrown if name is null.
    /// </exception>
    public void Get(string name, ref ISetWriter writer)
    {
      if (name == null) {
        throw new ArgumentNullException("name");
      }
      // Goes through Add, which rejects null; the set is never null here, so the path matches the
      // other writers.
      Set set = new Set(name);
      Add(set);
      writer = set;
    }

    /// <summary>
    /// Returns the element having specified name.
    /// </summary>
    /// <param name="name">Name of the element.</param>
    /// <returns>The IElement interface of requested element.</returns>
    /// <exception cref="System.ArgumentNullException">
    ///    Thrown if name is null.
    /// </exception>
    private IElement GetParameterByName(string name)
    {
      if (name == null) {
        throw new ArgumentNullException("name");
      }
      // Returns the first match by ordinal string equality; later duplicates are never found.
      foreach (IElement element in list) {
        if (element.Name == name) {
          return element;
        }
      }
      return null;
    }

    /// <summary>
    /// Convert the object to XML element.
    /// </summary>
    /// <param name="document">Document where the XML element created.</param>
    /// <returns>The created XML element.</returns>
    /// <exception cref="System.ArgumentNullException">
    ///    Thrown if document is null.
    /// </exception>
    public XmlElement GetXmlElement(XmlDocument document)
    {
      if (document == null) {
        throw new ArgumentNullException("document");
      }
      // A Set that was read has no list: it writes the element it was read from.
      if (list == null) {
        return (XmlElement)document.ReadNode(navigator.XPathNavigator.ReadSubtree());
      }
      XmlElement element = document.CreateElement("sta",
                                                  "Set",
                                                  PrefixAndNamespaceUri.NsUriF);
      // Children are written in the order their writers were requested.
      element.SetAttribute("name", Name);
      foreach (IElement elem in list) {
        element.AppendChild(elem.GetXmlElement(document));
      }
      return element;
    }

    /// <summary>
    /// Add item.
    /// </summary>
    /// <param name="element">Item.</param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if element is null.
    /// </exception>
    private void Add(IElement element)
    {
      if (element == null) {
        throw new ArgumentNullException("element");
      }
      list.Add(element);
    }

    #region Private fields

    private string name;
    private List<IElement> list;
    private PackageNavigator navigator;

    #endregion Private fields
  }
}
