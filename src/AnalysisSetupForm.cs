/*
 * Describes the XML shape of an analysis setup: one AnalysisParameterList element of Parameter
 * items in the sta namespace. The constants give each name three ways: as a local name, as a
 * prefixed name, and as an XPath that AnalysisSetup uses when reading.
 */
namespace Agilent.B1500.Transport
{
    using System.Xml.Serialization;

    [XmlType(Namespace="http://agilent.com/sta")]
    public class AnalysisSetupForm
    {
        public const string ParameterListName = "AnalysisParameterList";
        public const string ParameterListPath = "sta:AnalysisParameterList";
        public const string ParameterListQName = "sta:AnalysisParameterList";
        public const string ParameterName = "Parameter";
        public const string ParameterPath = "sta:AnalysisParameterList/sta:Parameter";
        public const string ParameterQName = "sta:Parameter";
        [XmlArray("AnalysisParameterList"), XmlArrayItem("Parameter")]
        public ParameterForm[] ParameterList;
    }
}
