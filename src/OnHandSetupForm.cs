/*
 * Declares the XML shape of one on-hand setup entry in the sta namespace: three attributes and a
 * nested TestSetup element. Name and path constants let readers find the same nodes with XPath.
 */
namespace Agilent.B1500.Transport
{
	[System.Xml.Serialization.XmlType( Namespace="http://agilent.com/sta" )]
	public class OnHandSetupForm
	{
		public const string	SoftkeyName		= "Softkey";
		public const string	SubjectedName	= "Subjected";
		public const string	RepeatName		= "RepeatCount";

		public const string	TestSetupName   = "TestSetup";

		/// <summary>
		/// The sta prefix resolves only because PackageNavigator binds it to the same namespace URI
		/// that the XmlType attribute above uses.
		/// </summary>
		public const string	TestSetupQName  = "sta" + @":" + TestSetupName;

		public const string SoftkeyPath     = "@" + SoftkeyName;
		public const string SubjectedPath   = "@" + SubjectedName;
		public const string	RepeatPath		= "@" + RepeatName;
		public const string	TestSetupPath   = TestSetupQName;

		[System.Xml.Serialization.XmlAttribute( SoftkeyName )]
		public string				Softkey;
		[System.Xml.Serialization.XmlAttribute( SubjectedName )]
		public bool					Subjected;
		[System.Xml.Serialization.XmlAttribute( RepeatName )]
		public int					Repeat;

		[System.Xml.Serialization.XmlElement( TestSetupName )]
		public TestSetupForm		TestSetup;
	}
}
