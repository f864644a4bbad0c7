/*
 * Describes how a test definition is laid out as XML and gives the names and query paths used to
 * read it back. Name, Password and ReadOnly are written as attributes. Description, AnalysisSetup
 * and Procedure are written as child elements, and the four arrays are written as wrapped lists.
 * TestDefinition fills these fields through buildForm before the form is serialized, and it reads
 * a saved definition back by selecting the Path and QName constants relative to the TestDefinition
 * element.
 */
namespace Agilent.B1500.Transport
{
	using Agilent.B1500.Transport.ServiceInterface;
	using System.ComponentModel;
	using System.Xml;
	using System.Xml.Serialization;

	/// <summary>
	/// Qualifies the XML names of this type with this namespace.
	/// </summary>
	[XmlType(Namespace="http://agilent.com/sta")]
	public class TestDefinitionForm
	{
		public const string TestName			= "Name";
		public const string DescriptionName		= "Description";
		public const string PasswordName		= "Password";
		public const string ReadOnlyName		= "ReadOnly";
		public const string CategoryListName	= "CategoryList";
		public const string CategoryName		= "Category";
		public const string PropertyListName	= "PropertyList";
		public const string PropertyName		= "Property";
		public const string TestParameterDefinitionListName
												= "TestParameterDefinitionList";
		/// <summary>
		/// Test and DUT definitions share the item name "ParameterDefinition", so only the
		/// enclosing list element tells them apart. Their paths must therefore include the list
		/// name.
		/// </summary>
		public const string TestParameterDefinitionName
												= "ParameterDefinition";
		public const string DutParameterDefinitionListName
												= "DutParameterDefinitionList";
		public const string DutParameterDefinitionName
												= "ParameterDefinition";
		public const string AnalysisSetupName	= "AnalysisSetup";
		public const string ProcedureName		= "TestProcedure";

		/// <summary>
		/// These are the local names with the "sta:" prefix used in navigator queries, for example
		/// DescriptionQName is "sta:Description".
		/// </summary>
		public const string DescriptionQName	= "sta:" + DescriptionName;
		public const string CategoryListQName	= "sta:" + CategoryListName;
		public const string CategoryQName		= "sta:" + CategoryName;
		public const string PropertyListQName	= "sta:" + PropertyListName;
		public const string PropertyQName		= "sta:" + PropertyName;
		public const string TestParameterDefinitionListQName
												= "sta:" + TestParameterDefinitionListName;
		public const string TestParameterDefinitionQName
												= "sta:" + TestParameterDefinitionName;
		public const string DutParameterDefinitionListQName
												= "sta:" + DutParameterDefinitionListName;
		public const string DutParameterDefinitionQName
												= "sta:" + DutParameterDefinitionName;
		public const string AnalysisSetupQName	= "sta:" + AnalysisSetupName;
		public const string ProcedureQName		= "sta:" + ProcedureName;

		public const string NamePath			= "@" + TestName;
		public const string PasswordPath		= "@" + PasswordName;
		public const string ReadOnlyPath		= "@" + ReadOnlyName;
		public const string DescriptionPath		= DescriptionQName;
		public const string CategoryListPath	= CategoryListQName;
		/// <summary>
		/// TestDefinition writes these same list paths out as string literals, so a renamed element
		/// must be changed in both places.
		/// </summary>
		public const string CategoryPath		= CategoryListQName + "/" + CategoryQName;
		public const string PropertyListPath	= PropertyListQName;
		public const string PropertyPath		= PropertyListQName + "/" + PropertyQName;
		public const string TestParameterDefinitionListPath
												= TestParameterDefinitionListQName;
		public const string TestParameterDefinitionPath
												= TestParameterDefinitionListQName
												+ "/" + TestParameterDefinitionQName;
		public const string DutParameterDefinitionListPath
												= DutParameterDefinitionListQName;
		public const string DutParameterDefinitionPath
												= DutParameterDefinitionListQName
												+ "/" + DutParameterDefinitionQName;
		public const string AnalysisSetupPath	= AnalysisSetupQName;
		public const string ProcedurePath		= ProcedureQName;

		[XmlAttribute(TestName)]
		public string					Name;

		[XmlAttribute(PasswordName)]
		public string					Password;

		[XmlAttribute(ReadOnlyName)]
		public string					ReadOnly;

		[XmlElement(DescriptionName)]
		public string					Description;

		/// <summary>
		/// A null array leaves out the whole list element. buildForm sets null whenever a
		/// collection is empty.
		/// </summary>
		[XmlArray(CategoryListName)]
		[XmlArrayItem(CategoryName)]
		public TestCategoryForm[]		CategoryList;

		[XmlArray(PropertyListName)]
		[XmlArrayItem(PropertyName)]
		public ParameterForm[]			PropertyList;

		[XmlArray(TestParameterDefinitionListName)]
		[XmlArrayItem(TestParameterDefinitionName)]
		public ParameterDefinitionForm[]
										TestParameterDefinitionList;

		[XmlArray(DutParameterDefinitionListName)]
		[XmlArrayItem(DutParameterDefinitionName)]
		public ParameterDefinitionForm[]
										DutParameterDefinitionList;

		[XmlElement(AnalysisSetupName)]
		public AnalysisSetupForm		AnalysisSetup;

		[XmlElement(ProcedureName)]
		public ProgramProcedureForm		Procedure;
		
		/// <summary>
		/// XmlSerializer needs this public parameterless constructor. Every field starts as null.
		/// </summary>
		public TestDefinitionForm()
		{
		}
	}
}
