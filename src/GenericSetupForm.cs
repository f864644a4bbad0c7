/*
 * Defines the XML shape of a generic setup for XmlSerializer, along with the relative paths used
 * to read the same element back through a navigator using the sta prefix.
 */
using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Transport
{
	[XmlType(Namespace = "http://agilent.com/sta")]
	public class GenericSetupForm
	{
		public const String SetupName = "Name";
		public const String TitleName = "Title";
		public const String ParameterListName = "ParameterList";
		public const String ParameterName = "Parameter";

		public const String TitleQName = "sta:" + TitleName;
		public const String ParameterListQName = "sta:" + ParameterListName;
		public const String ParameterQName = "sta:" + ParameterName;

		public const String NamePath = "@" + SetupName;
		public const String TitlePath = TitleQName;
		public const String ParameterListPath = ParameterListQName;
		public const String ParameterPath = ParameterListQName + "/" + ParameterQName;

		[XmlAttribute(GenericSetupForm.SetupName)]
		public String Name;

		[XmlElement(TitleName)]
		public String Title;

		[XmlArray(ParameterListName)]
		[XmlArrayItem(ParameterName)]
		public ParameterForm[] ParameterList;
	}
}
