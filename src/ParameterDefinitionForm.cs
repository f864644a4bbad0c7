/*
 * Defines the XML shape of a parameter definition for XmlSerializer. It also supplies the element
 * and attribute names and the relative XPath expressions that ParameterDefinition uses to read the
 * same shape. Blockade, Name and Type are attributes, Description is a child element, and
 * properties sit as Property items inside a PropertyList wrapper.
 */
using System;
using System.Xml.Serialization;

#pragma warning disable 1591 // 公開されているメンバに関する XML コメントが不足しています

namespace Agilent.B1500.Transport
{
    [XmlTypeAttribute(Namespace="http://agilent.com/sta")]
    public class ParameterDefinitionForm
    {
        public const string BlockadeName    = "Blockade";
        public const string ParameterDefName= "Name";
        public const string TypeName        = "Type";
        public const string DescriptionName = "Description";
        public const string PropertyListName= "PropertyList";
        public const string PropertyName    = "Property";

        public const string DescriptionQName = "sta:" + DescriptionName;
        public const string PropertyListQName= "sta:" + PropertyListName;
        public const string PropertyQName    = "sta:" + PropertyName;

        public const string BlockadePath    = "@" + BlockadeName;
        public const string NamePath        = "@" + ParameterDefName;
        public const string TypePath        = "@" + TypeName;
        /// <summary>
        /// Prefixed paths resolve only where the sta prefix is bound to the type's namespace. For
        /// example, PropertyPath is sta:PropertyList/sta:Property, which selects the items of
        /// PropertyList.
        /// </summary>
        public const string DescriptionPath = "sta:" + DescriptionName;
        public const string PropertyListPath= "sta:" + PropertyListName;
        public const string PropertyPath    = "sta:" + PropertyListName + "/" +
                                              "sta:" + PropertyName;

        [XmlAttribute(BlockadeName)]
        public string Blockade;

        [XmlAttribute(ParameterDefName)]
        public string Name;

        [XmlAttribute(TypeName)]
        public string Type;

        [XmlElementAttribute(DescriptionName)]
        public string Description;

        /// <summary>
        /// Each item uses the ParameterForm layout.
        /// </summary>
        [XmlArrayAttribute(PropertyListName)]
        [XmlArrayItemAttribute(PropertyName)]
        public ParameterForm[] PropertyList;
    }
}
