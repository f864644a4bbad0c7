/*
 * Describes the XML shape of an application test setup in the sta namespace. Affiliation, Library
 * and Name are attributes, and three list elements hold Parameter or Terminal items. For each
 * name, the Name constant is the local name, QName is the sta-prefixed name, and Path is the XPath
 * relative to the setup element; paths starting with @ select attributes. ApplicationTestSetup
 * reads through the Path constants and writes by filling these fields.
 */
namespace Agilent.B1500.Transport
{
    using System.Xml.Serialization;

    [XmlType(Namespace="http://agilent.com/sta")]
    public class ApplicationTestSetupForm
    {
        public const string AffiliationName = "Affiliation";
        public const string AffiliationPath = "@Affiliation";
        public const string DutParameterListName = "DutParameterList";
        public const string DutParameterListPath = "sta:DutParameterList";
        public const string DutParameterListQName = "sta:DutParameterList";
        /// <summary>
        /// Test and DUT parameter items share the local name Parameter; only the enclosing list
        /// path tells them apart when reading.
        /// </summary>
        public const string DutParameterName = "Parameter";
        public const string DutParameterPath = "sta:DutParameterList/sta:Parameter";
        public const string DutParameterQName = "sta:Parameter";
        public const string LibraryName = "Library";
        public const string LibraryPath = "@Library";
        public const string NamePath = "@Name";
        public const string TerminalListName = "TerminalList";
        public const string TerminalListPath = "sta:TerminalList";
        public const string TerminalListQName = "sta:TerminalList";
        public const string TerminalName = "Terminal";
        public const string TerminalPath = "sta:TerminalList/sta:Terminal";
        public const string TerminalQName = "sta:Terminal";
        /// <summary>
        /// Local name of the Name attribute; NamePath is its XPath form.
        /// </summary>
        public const string TestName = "Name";
        public const string TestParameterListName = "TestParameterList";
        public const string TestParameterListPath = "sta:TestParameterList";
        public const string TestParameterListQName = "sta:TestParameterList";
        public const string TestParameterName = "Parameter";
        public const string TestParameterPath = "sta:TestParameterList/sta:Parameter";
        public const string TestParameterQName = "sta:Parameter";
        [XmlAttribute("Affiliation")]
        public Affiliation Affiliation;
        [XmlAttribute("Library")]
        public string Library;
        [XmlAttribute("Name")]
        public string Name;
        /// <summary>
        /// A null array, which ApplicationTestSetup produces for an empty list, makes XmlSerializer
        /// omit the list element.
        /// </summary>
        [XmlArray("DutParameterList"), XmlArrayItem("Parameter")]
        public ParameterForm[] DutParameterList;
        [XmlArray("TerminalList"), XmlArrayItem("Terminal")]
        public TerminalForm[] TerminalList;
        [XmlArrayItem("Parameter"), XmlArray("TestParameterList")]
        public ParameterForm[] TestParameterList;
    }
}
