/*
 * XML-serializable shape of one Data entry: a Value element and an optional ParameterList of
 * Parameter items. It also holds the name and path constants used to read that shape back.
 */
using System.Xml.Serialization;

namespace Agilent.B1500.Transport
{
    [XmlType(Namespace = MainForm.Namespace)]
    public class DataForm
    {
        public const string ValueName = "Value";
        public const string ParameterListName = "ParameterList";
        public const string ParameterName = "Parameter";

        /// <summary>
        /// Prefixed names are for path selection and depend on the "sta" prefix being bound to
        /// MainForm.Namespace.
        /// </summary>
        public const string ValueQName = "sta:Value";
        public const string ParameterListQName = "sta:ParameterList";
        public const string ParameterQName = "sta:Parameter";

        public const string ValuePath = ValueQName;
        public const string ParameterListPath = ParameterListQName;
        /// <summary>
        /// Relative path selected from a Data element, which combines to
        /// sta:ParameterList/sta:Parameter.
        /// </summary>
        public const string ParameterPath = ParameterListQName + "/" + ParameterQName;


        [XmlElement(ValueName)]
        public double Value;

        /// <summary>
        /// Null when there are no parameters, because Data.buildForm never stores an empty array.
        /// </summary>
        [XmlArray(ParameterListName), XmlArrayItem(ParameterName)]
        public ParameterForm[] ParameterList;
    }
}
