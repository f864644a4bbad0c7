/*
 * Serializes Type as an attribute and Number as element text, so Type "A" with Number 3 gives
 * Type="A" and content 3.
 */
namespace Agilent.B1500.Transport
{
    using System;
    using System.Xml.Serialization;

    [XmlType(Namespace="http://instruments.example/sta")]
    public class ChannelForm
    {
        [XmlAttribute("Type")]
        public string Type;
        [XmlText]
        public int Number;
        public const string TypeName = "Type";
        public const string TypePath = "@Type";
    }
}
