/*
 * Defines the XML shape of a measurement for XmlSerializer: optional MetaData and AnalysisSetup
 * elements and a DataVectorSet list of DataVector items.
 */
using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Transport
{
	[XmlType(Namespace = "http://agilent.com/sta")]
	public class MeasurementDataForm
	{
		/// <summary>
		/// The plain names are compared with LocalName by the streaming reader, while the QName and
		/// Path forms serve prefixed path selection, e.g. DataVectorPath is
		/// "sta:DataVectorSet/sta:DataVector".
		/// </summary>
		public const String MetaDataName = "MetaData";
		public const String AnalysisSetupName = "AnalysisSetup";
		public const String DataVectorSetName = "DataVectorSet";
		public const String DataVectorName = "DataVector";

		public const String MetaDataQName = "sta:" + MetaDataName;
		public const String AnalysisSetupQName = "sta:" + AnalysisSetupName;
		public const String DataVectorSetQName = "sta:" + DataVectorSetName;
		public const String DataVectorQName = "sta:" + DataVectorName;

		public const String MetaDataPath = MetaDataQName;
		public const String AnalysisSetupPath = AnalysisSetupQName;
		public const String DataVectorSetPath = DataVectorSetQName;
		public const String DataVectorPath = DataVectorSetQName + "/" + DataVectorQName;

		[XmlElement(MetaDataName)]
		public MetaDataForm MetaData;

		[XmlElement(AnalysisSetupName)]
		public AnalysisSetupForm AnalysisSetup;

		[XmlArray(DataVectorSetName)]
		[XmlArrayItem(DataVectorName)]
		public DataVectorForm[] DataVectorSet;
	}
}
