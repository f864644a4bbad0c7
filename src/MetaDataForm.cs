/*
 * Defines the XML shape of metadata: a ParameterList element of Parameter items. ParameterPath,
 * "sta:ParameterList/sta:Parameter", is relative to the MetaData element and is used for navigator
 * lookups.
 */
using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Transport
{
	[XmlType(Namespace = "http://agilent.com/sta")]
	public class MetaDataForm
	{
		public const String ParameterListName = "ParameterList";
		public const String ParameterName = "Parameter";

		public const String ParameterListQName = "sta:" + ParameterListName;
		public const String ParameterQName = "sta:" + ParameterName;

		public const String ParameterListPath = ParameterListQName;
		public const String ParameterPath = ParameterListQName + "/" + ParameterQName;

		[XmlArray(ParameterListName)]
		[XmlArrayItem(ParameterName)]
		public ParameterForm[] ParameterList;
	}
}
