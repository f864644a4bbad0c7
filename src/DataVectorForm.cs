/*
 * XML-serializable shape of a DataVector: Name, Dimension1, Dimension2 and PhysicalUnit as
 * attributes, plus a DataList of Data items. It also holds the constants used to read that shape
 * back.
 */
using System.Xml.Serialization;

namespace Agilent.B1500.Transport
{
    [XmlType(Namespace = MainForm.Namespace)]
    public class DataVectorForm
    {
        public const string VectorName = "Name";
        public const string Dimension1Name = "Dimension1";
        public const string Dimension2Name = "Dimension2";
        public const string PhysicalUnitName = "PhysicalUnit";
        public const string DataListName = "DataList";
        public const string DataName = "Data";

        public const string DataListQName = "sta:DataList";
        public const string DataQName = "sta:Data";

        /// <summary>
        /// Attribute paths relative to the DataVector element, used by the PackageNavigator
        /// constructor.
        /// </summary>
        public const string NamePath = "@Name";
        public const string Dimension1Path = "@Dimension1";
        public const string Dimension2Path = "@Dimension2";
        public const string PhysicalUnitPath = "@PhysicalUnit";
        public const string DataListPath = DataListQName;
        /// <summary>
        /// Combines the list and item names into sta:DataList/sta:Data, which is selected from a
        /// DataVector element.
        /// </summary>
        public const string DataPath = DataListQName + "/" + DataQName;


        [XmlAttribute(VectorName)]
        public string Name;

        [XmlAttribute(Dimension1Name)]
        public int Dimension1;

        [XmlAttribute(Dimension2Name)]
        public int Dimension2;

        [XmlAttribute(PhysicalUnitName)]
        public string PhysicalUnit;

        /// <summary>
        /// Null when the vector has no entries, because DataVector.createDataFormArray never
        /// returns an empty array.
        /// </summary>
        [XmlArray(DataListName), XmlArrayItem(DataName)]
        public DataForm[] DataList;
    }
}
