using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Transport
{
  /// <summary>
  /// XML serializable terminal definition.
  /// </summary>
  [XmlTypeAttribute(Namespace = PrefixAndNamespaceUri.NsUriF)]
  public class TerminalForm
  {
    #region Constants

    /// <summary>
    /// String of "Name".
    /// </summary>
    public const string TerminalName = "Name";
    /// <summary>
    /// String of "PortList".
    /// </summary>
    public const string PortListName = "PortList";
    /// <summary>
    /// String of "Port".
    /// </summary>
    public const string PortName = "Port";
    /// <summary>
    /// Qualified name of "PortList"
    /// </summary>
    public const string PortListQName = 
      PrefixAndNamespaceUri.StaPref + 
      PrefixAndNamespaceUri.Colon + PortListName;
    /// <summary>
    /// Qualified name of "Port"
    /// </summary>
    public const string PortQName =
      PrefixAndNamespaceUri.StaPref +
      PrefixAndNamespaceUri.Colon + PortName;
    /// <summary>
    /// Path of terminal name.
    /// </summary>
    public const string NamePath = 
      PrefixAndNamespaceUri.At + TerminalName;
    /// <summary>
    /// Path of port list.
    /// </summary>
    public const string PortListPath = 
      PrefixAndNamespaceUri.StaPref + 
      PrefixAndNamespaceUri.Colon + PortListName;
    /// <summary>
    /// Path of port name.
    /// </summary>
    public const string PortPath =
      PrefixAndNamespaceUri.StaPref +
      PrefixAndNamespaceUri.Colon + PortListName + 
      PrefixAndNamespaceUri.Slash +
      PrefixAndNamespaceUri.StaPref +
      PrefixAndNamespaceUri.Colon + PortName;
    #endregion

    /// <summary>
    /// Terminal name.
    /// </summary>
    [XmlAttribute(TerminalName)]
    public string Name;
    /// <summary>
    /// Port list.
    /// </summary>
    [XmlArray(PortListName)]
    [XmlArrayItem(PortName)]
    public string[] PortList;
  }
}
