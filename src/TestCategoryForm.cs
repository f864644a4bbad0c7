using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Transport
{
  /// <summary>
  /// Serializable property category definition of "TestCategory".
  /// </summary>
  [XmlTypeAttribute(Namespace = PrefixAndNamespaceUri.NsUriF)]
  public class TestCategoryForm
  {
    #region Constants

    /// <summary>
    /// String of "Name".
    /// </summary>
    public const string CategoryName = "Name";
    /// <summary>
    /// String of "Description".
    /// </summary>
    public const string DescriptionName = "Description";
    /// <summary>
    /// String of "PropertyList".
    /// </summary>
    public const string PropertyListName = "PropertyList";
    /// <summary>
    /// String of "Property".
    /// </summary>
    public const string PropertyName = "Property";
    /// <summary>
    /// Qualified name of "Description".
    /// </summary>
    public const string DescriptionQName = 
      PrefixAndNamespaceUri.StaPref + 
      PrefixAndNamespaceUri.Colon + DescriptionName;
    /// <summary>
    /// Qualified name of "PropertyList".
    /// </summary>
    public const string PropertyListQName = 
      PrefixAndNamespaceUri.StaPref +
      PrefixAndNamespaceUri.Colon + PropertyListName;
    /// <summary>
    /// Qualified name of "Property".
    /// </summary>
    public const string PropertyQName = 
      PrefixAndNamespaceUri.StaPref +
      PrefixAndNamespaceUri.Colon + PropertyName;
    /// <summary>
    /// Path of PropertyCategory name.
    /// </summary>
    public const string NamePath = 
      PrefixAndNamespaceUri.At + CategoryName;
    /// <summary>
    /// Path of PropertyCategory description.
    /// </summary>
    public const string DescriptionPath = DescriptionQName;
    /// <summary>
    /// Path of property list.
    /// </summary>
    public const string PropertyListPath = PropertyListQName;
    /// <summary>
    /// Path of property in the list.
    /// </summary>
    public const string PropertyPath =
      PropertyListQName + 
      PrefixAndNamespaceUri.Slash + PropertyQName;
    #endregion

    /// <summary>
    /// PropertyCategory name.
    /// </summary>
    [XmlAttribute(CategoryName)]
    public string Name;
    /// <summary>
    /// PropertyCategory description.
    /// </summary>
    [XmlElement(DescriptionName)]
    public string Description;
    /// <summary>
    /// List of properties in the category.
    /// </summary>
    [XmlArray(PropertyListName)]
    [XmlArrayItem(PropertyName)]
    public ParameterForm[] PropertyList;
  }
}
