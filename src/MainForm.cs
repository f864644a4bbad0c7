/*
 * Describes the root SdaData element for XmlSerializer: a Version attribute plus one payload
 * element held in Item. It also defines the name, qualified-name and path constants that
 * navigators use to find each part. Nested form classes give the shapes of the test data, on-hand
 * setup list, DUT parameter set and test definition set payloads. On serialization, the runtime
 * type of Item chooses the payload element name. On deserialization, the element name chooses the
 * type.
 */
using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Transport
{
	[XmlRoot(MainForm.FormName, Namespace = "http://agilent.com/sta")]
	public class MainForm
	{
		/// <summary>
		/// Written as the Version attribute of every newly created form, since it is the field's
		/// initial value.
		/// </summary>
		public const String FormVersion = "1.0";

		public const String Namespace = "http://agilent.com/sta";
		public const String NamespacePrefix = "sta";
		public const String VersionName = "Version";

		public const String FormName = "SdaData";
		public const String TestDataSetName = "TestDataSet";
		public const String OnHandSetupListName = "OnHandSetupList";
		public const String DutParameterSetName = "DutParameterSet";
		public const String TestDefinitionSetName = "TestDefinitionSet";
		public const String TestSetupName = "TestSetup";
		public const String OnHandSetupName = "OnHandSetup";

		public const String FormQName = "sta:" + FormName;
		public const String TestDataSetQName = "sta:" + TestDataSetName;
		public const String OnHandSetupListQName = "sta:" + OnHandSetupListName;
		public const String DutParameterSetQName = "sta:" + DutParameterSetName;
		public const String TestDefinitionSetQName = "sta:" + TestDefinitionSetName;
		public const String TestSetupQName = "sta:" + TestSetupName;
		public const String OnHandSetupQName = "sta:" + OnHandSetupName;

		/// <summary>
		/// Path constants have no leading slash and begin at the root element name, e.g.
		/// TestSetupPath is "sta:SdaData/sta:TestSetup".
		/// </summary>
		public const String VersionPath = "@" + VersionName;
		public const String FormPath = FormQName;
		public const String TestDataSetPath = FormQName + "/" + TestDataSetQName;
		public const String OnHandSetupListPath = FormQName + "/" + OnHandSetupListQName;
		public const String DutParameterSetPath = FormQName + "/" + DutParameterSetQName;
		public const String TestDefinitionSetPath = FormQName + "/" + TestDefinitionSetQName;
		public const String TestSetupPath = FormQName + "/" + TestSetupQName;
		public const String OnHandSetupPath = FormQName + "/" + OnHandSetupQName;
                                               	
		public const String FormFPath = "/" + FormQName;
		public const String VersionFPath = FormFPath + "/" + VersionPath;
		public const String TestDataSetFPath = FormFPath + "/" + TestDataSetQName;
		public const String OnHandSetupListFPath = FormFPath + "/" + OnHandSetupListQName;
		public const String DutParameterSetFPath = FormFPath + "/" + DutParameterSetQName;
		public const String TestDefinitionSetFPath = FormFPath + "/" + TestDefinitionSetQName;
		public const String TestSetupFPath = FormFPath + "/" + TestSetupQName;
		public const String OnHandSetupFPath = FormFPath + "/" + OnHandSetupQName;

		[XmlAttribute(VersionName)]
		public String Version = FormVersion;

		/// <summary>
		/// Item must be one of the six listed types, because the serializer maps each type to its
		/// element name and cannot write an object of any other type.
		/// </summary>
		[XmlElement(OnHandSetupListName, typeof(OnHandSetupListForm))]
		[XmlElement(DutParameterSetName, typeof(DutParameterSetForm))]
		[XmlElement(TestSetupName, typeof(TestSetupForm))]
		[XmlElement(TestDataSetName, typeof(TestDataSetForm))]
		[XmlElement(TestDefinitionSetName, typeof(TestDefinitionSetForm))]
		[XmlElement(OnHandSetupName, typeof(OnHandSetupForm))]
		public Object Item;

		/// <summary>
		/// Paths in the nested classes are relative to their own payload element, e.g. TestDataPath
		/// is "sta:TestDataList/sta:TestData".
		/// </summary>
		[XmlType(Namespace = "http://agilent.com/sta")]
		public class TestDataSetForm {
			public const String TestDataListName = "TestDataList";
			public const String TestDataName = "TestData";

			public const String TestDataListQName = "sta:" + TestDataListName;
			public const String TestDataQName = "sta:" + TestDataName;

			public const String TestDataListPath = TestDataListQName;
			public const String TestDataPath = TestDataListQName + "/" + TestDataQName;

			[XmlArray(TestDataListName)]
			[XmlArrayItem(TestDataName)]
			public TestDataForm[] TestDataList;
		}
		
		[XmlType(Namespace = "http://agilent.com/sta")]
		public class OnHandSetupListForm {
			public const String GroupListName = "GroupList";
			/// <summary>
			/// Items are OnHandSetupGroup elements inside GroupList, so GroupPath is
			/// "sta:GroupList/sta:OnHandSetupGroup".
			/// </summary>
			public const String GroupName = "OnHandSetupGroup";

			public const String GroupListQName = "sta:" + GroupListName;
			public const String GroupQName = "sta:" + GroupName;

			public const String GroupListPath = GroupListQName;
			public const String GroupPath = GroupListQName + "/" + GroupQName;

			[XmlArray(GroupListName)]
			[XmlArrayItem(GroupName)]
			public OnHandSetupGroupForm[] GroupList;
		}
		
		[XmlType(Namespace = "http://agilent.com/sta")]
		public class DutParameterSetForm {
			public const String ParameterSetName = "Name";
			public const String ParameterListName = "DutParameterList";
			public const String ParameterName = "Parameter";

			public const String ParameterListQName = "sta:" + ParameterListName;
			public const String ParameterQName = "sta:" + ParameterName;

			public const String NamePath = "@" + ParameterSetName;
			public const String ParameterListPath = ParameterListQName;
			public const String ParameterPath = ParameterListQName + "/" + ParameterQName;

			[XmlAttribute(ParameterSetName)]
			public String Name;

			[XmlArray(ParameterListName)]
			[XmlArrayItem(ParameterName)]
			public ParameterForm[] DutParameterList;
		}

		/// <summary>
		/// TestDefinitionPath expands to "sta:TestDefinitionList/sta:TestDefinition".
		/// </summary>
		[XmlType(Namespace = "http://agilent.com/sta")]		
		public class TestDefinitionSetForm {
			public const String TestDefinitionListName = "TestDefinitionList";
			public const String TestDefinitionName = "TestDefinition";

			public const String TestDefinitionListQName = "sta:" + TestDefinitionListName;
			public const String TestDefinitionQName = "sta:" + TestDefinitionName;

			public const String TestDefinitionListPath = TestDefinitionListQName;
			public const String TestDefinitionPath = TestDefinitionListQName + "/" + TestDefinitionQName;

			[XmlArray(TestDefinitionListName)]
			[XmlArrayItem(TestDefinitionName)]
			public TestDefinitionForm[] TestDefinitionList;
		}
	}
}
