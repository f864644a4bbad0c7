/*
 * Defines the XML shape of one parameter for XmlSerializer: Name and Index as attributes, and a
 * single value child whose element name records the value's type. The name constants and XPath
 * paths match the element names that Parameter switches on when reading.
 */
using System;
using System.Xml.Serialization;

#pragma warning disable 1591 // 公開されているメンバに関する XML コメントが不足しています

namespace Agilent.B1500.Transport
{
    [XmlTypeAttribute(Namespace="http://agilent.com/sta")]
    public class ParameterForm
    {
        public const string ParameterName   = "Name";
        public const string IndexName       = "Index";
        public const string NumberValueName = "Number";
        public const string DoubleValueName = "Double";
        public const string StringValueName = "String";
        public const string BooleanValueName= "Boolean";
        public const string DateTimeValueName="DateTime";
        public const string BinaryValueName ="Binary";
        public const string ChannelValueName="Channel";

        public const string NumberValueQName = "sta:" + NumberValueName;
        public const string DoubleValueQName = "sta:" + DoubleValueName;
        public const string StringValueQName = "sta:" + StringValueName;
        public const string BooleanValueQName= "sta:" + BooleanValueName;
        public const string DateTimeValueQName="sta:" + DateTimeValueName;
        public const string BinaryValueQName = "sta:" + BinaryValueName;
        public const string ChannelValueQName= "sta:" + ChannelValueName;

        public const string NamePath         = "@" + ParameterName;
        public const string IndexPath        = "@" + IndexName;
        public const string NumberValuePath  = "sta:" + NumberValueName;
        public const string DoubleValuePath  = "sta:" + DoubleValueName;
        public const string StringValuePath  = "sta:" + StringValueName;
        public const string BooleanValuePath = "sta:" + BooleanValueName;
        public const string DateTimeValuePath= "sta:" + DateTimeValueName;
        public const string BinaryValuePath  = "sta:" + BinaryValueName;
        public const string ChannelValuePath = "sta:" + ChannelValueName;

        [XmlAttribute(ParameterName)]
        public string Name;

        /// <summary>
        /// Because Index is an int, it is always written, and 0 is a valid value.
        /// </summary>
        [XmlAttribute(IndexName)]
        public int Index;

        /// <summary>
        /// The runtime type of Value picks the element. For example, a boxed 2.5 is written as
        /// &lt;Double&gt;2.5&lt;/Double&gt; and a byte array as base64 text inside &lt;Binary&gt;;
        /// on reading, the element name picks the type back. Channel is mapped to ChannelForm
        /// rather than Channel, so Parameter swaps in the Channel's form before serializing. A type
        /// not listed here cannot be serialized.
        /// </summary>
        [XmlElementAttribute(BooleanValueName, typeof(bool))]
        [XmlElementAttribute(StringValueName,  typeof(string))]
        [XmlElementAttribute(NumberValueName,  typeof(int))]
        [XmlElementAttribute(DateTimeValueName,typeof(DateTime))]
        [XmlElementAttribute(BinaryValueName,  typeof(byte[]), DataType="base64Binary")]
        [XmlElementAttribute(DoubleValueName,  typeof(double))]
        [XmlElementAttribute(ChannelValueName, typeof(ChannelForm))]
        public object Value;
    }
}
