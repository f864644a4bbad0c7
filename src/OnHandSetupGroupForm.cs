/*
 * Describes the XML form of an on-hand setup group: Name, Password and ReadOnly attributes plus a
 * SetupList element that wraps OnHandSetup items. The Path constants are XPath expressions
 * relative to the group element. SetupPath, sta:SetupList/sta:OnHandSetup, matches exactly the
 * elements that the XmlArray and XmlArrayItem attributes below produce.
 */
namespace Agilent.B1500.Transport
{
	[System.Xml.Serialization.XmlType( Namespace="http://agilent.com/sta" )]
	public class OnHandSetupGroupForm
	{
		public const string GroupName		= "Name";
		public const string GroupPassword	= "Password";
		public const string GroupReadOnly	= "ReadOnly";

		public const string SetupListName   = "SetupList";
		public const string SetupName		= "OnHandSetup";

		public const string SetupListQName  = "sta" + @":" + SetupListName;
		public const string SetupQName		= "sta" + @":" + SetupName;

		public const string NamePath		= "@" + GroupName;
		public const string PasswordPath	= "@" + GroupPassword;
		public const string ReadOnlyPath	= "@" + GroupReadOnly;
		public const string SetupListPath	= SetupListQName;
		public const string SetupPath		= SetupListQName + @"/" + SetupQName;

		[System.Xml.Serialization.XmlAttribute( GroupName )]
		public string						Name;
		[System.Xml.Serialization.XmlAttribute( GroupPassword )]
		public string						Password;
		[System.Xml.Serialization.XmlAttribute( GroupReadOnly )]
		public bool							ReadOnly;

		[System.Xml.Serialization.XmlArray( SetupListName )]
		[System.Xml.Serialization.XmlArrayItem( SetupName )]
		public OnHandSetupForm[]		SetupList;
	}
}
