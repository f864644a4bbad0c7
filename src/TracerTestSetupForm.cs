/*
 * Serializable shape of a tracer setup in the sta namespace: Name as an attribute and the
 * parameter XML as a SetupData element.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Agilent.B1500.Transport
{
	[XmlType(Namespace="http://agilent.com/sta")]
	public class TracerTestSetupForm
	{
		public const string TestName      = "Name";
		public const string SetupDataName = "SetupData";
		public const string ParameterSetName = "Parameters";

		public const string SetupDataQName = "sta:SetupData";

		public const string NamePath      = "@Name";
		public const string SetupDataPath = "sta:SetupData";

		[XmlAttribute(TestName)]
		public string Name;

		[XmlElement(SetupDataName)]
		public XmlNode ExportedNode;

		public TracerTestSetupForm()
		{
			Name = null;
			ExportedNode = null;
		}

		/// <summary>
		/// Replaces rather than appends; TracerTestSetup calls it on each Form read.
		/// </summary>
		public void AddNode(XmlNode element)
			{ ExportedNode = element; }

	}

}
