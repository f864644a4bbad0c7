/*
 * Serializable shape of a test setup in the sta namespace: a Title element plus one setup element
 * whose name, PrimitiveTest, ApplicationTest or TracerTest, is chosen by the runtime type of
 * Setup.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Agilent.B1500.Transport
{
	[XmlType(Namespace="http://agilent.com/sta")]
	public class TestSetupForm
	{
		/// <summary>
		/// Local names used by the XmlElement attributes below.
		/// </summary>
		public const string TitleName              = "Title";
		public const string PrimitiveTestName      = "PrimitiveTest";
		public const string ApplicationTestName    = "ApplicationTest";
		public const string TracerTestName         = "TracerTest";
	
		/// <summary>
		/// Names carrying the sta prefix; the Path constants hold the same strings for use as
		/// relative selection paths.
		/// </summary>
		public const string TitleQName             = "sta:Title";
		public const string PrimitiveTestQName     = "sta:PrimitiveTest";
		public const string ApplicationTestQName   = "sta:ApplicationTest";
		public const string TracerTestQName        = "sta:TracerTest";
	
		public const string TitlePath              = "sta:Title";
		public const string PrimitiveTestPath      = "sta:PrimitiveTest";
		public const string ApplicationTestPath    = "sta:ApplicationTest";
		public const string TracerTestPath         = "sta:TracerTest";

		[XmlElement(TitleName)]
		public string Title;
	
		/// <summary>
		/// XmlSerializer picks the element name from the runtime type of the value stored here.
		/// </summary>
		[XmlElement(PrimitiveTestName, typeof(PrimitiveTestSetupForm))]
		[XmlElement(ApplicationTestName, typeof(ApplicationTestSetupForm))]
		[XmlElement(TracerTestName, typeof(TracerTestSetupForm))]
		public object Setup;

	}

}
