using Agilent.B1500.Transport.ServiceInterface;
using Agilent.B1500.InterOpModels;
using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Transport
{
	/// <summary>
	/// TestDefinition class
	/// </summary>
	public class TestDefinition
	{
		/// <summary>
		/// Serialized form; only the scalar fields are kept here, and the list fields are rebuilt
		/// from the collections on every Form read.
		/// </summary>
		private TestDefinitionForm				testdefForm;

		private TestCategoryCollection			categoryCollection;
		private ParameterCollection				propertyCollection;
		private ParameterDefinitionCollection	tparmdefCollection;
		private ParameterDefinitionCollection	dparmdefCollection;
		private AnalysisSetup					analysisSetup;
		private ProgramProcedure				procedure;

		/// <summary>
		/// Snapshots created lazily by the public getters and cleared by the matching reset method
		/// whenever the underlying collection changes.
		/// </summary>
		private TestCategoryReadOnlyCollection	categoryROCollection;
		private ParameterReadOnlyCollection		propertyROCollection;
		private ParameterDefinitionReadOnlyCollection
												tparmdefROCollection;
		private ParameterDefinitionReadOnlyCollection
												dparmdefROCollection;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">The test name</param>
		public TestDefinition(string name) : this(name, null)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">The test name</param>
		/// <param name="description">The description of the TestDefintion</param>
		public TestDefinition(string name, string description)
		{
			// initForm must run first because the property setters write into testdefForm.
			initForm();
			// Throws ArgumentNullException for a null or empty name.
			Name					= name;
			// This overload sets no protection: both Password and ReadOnly are empty.
			Password				= string.Empty;
			ReadOnly				= string.Empty;
			Description				= description;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">The test name</param>
		/// <param name="description">The description of the TestDefintion</param>
		/// <param name="password">The password-checking key to protect from unauthorized revision</param>
		/// <param name="readOnly">The read-only solution to protect from any unauthorized revision</param>
		public TestDefinition(string name, string description, string password, string readOnly)
		{
			initForm();
			Name					= name;
			Password				= password;
			ReadOnly				= readOnly;
			Description				= description;
		}

		private void	initForm()
		{
			testdefForm						= new TestDefinitionForm();
			testdefForm.Name				= string.Empty;
			testdefForm.Password			= string.Empty;
			testdefForm.ReadOnly			= string.Empty;
			testdefForm.Description			= null;
			testdefForm.CategoryList		= null;
			testdefForm.PropertyList		= null;
			testdefForm.TestParameterDefinitionList
											= null;
			testdefForm.DutParameterDefinitionList
											= null;
			testdefForm.AnalysisSetup		= null;
			testdefForm.Procedure			= null;

			categoryCollection				= new TestCategoryCollection();
			propertyCollection				= new ParameterCollection();
			tparmdefCollection				= new ParameterDefinitionCollection();
			dparmdefCollection				= new ParameterDefinitionCollection();
			procedure						= null;

			categoryROCollection			= null;
			propertyROCollection			= null;
			tparmdefROCollection			= null;
			dparmdefROCollection			= null;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="navigator">PackageNavigator</param>
		/// <remarks><para>The TransportFunctionException (or a derived exception) is thrown from the
		/// PackageNavigator methods (e.g. Select()) called in this constructor.</para>
		/// </remarks>
		public TestDefinition(PackageNavigator navigator)
		{
			// Any System exception thrown while reading is rethrown as
			// PackageDataIncorrectException; TransportFunctionException passes through unchanged.
			if (navigator != null)
			{
				initForm();

				try {
					// A missing Name attribute yields null and then fails in setName.
					Name					= getNameFromXml(navigator);
					Password				= getPasswordFromXml(navigator);
					ReadOnly				= getReadOnlyFromXml(navigator);
					Description				= getDescriptionFromXml(navigator);
					categoryCollection		= createCategoryCollection(navigator);
					propertyCollection		= createPropertyCollection(navigator);
					tparmdefCollection		= createTestParameterDefinitionCollection(navigator);
					dparmdefCollection		= createDutParameterDefinitionCollection(navigator);
					AnalysisSetup			= createAnalysisSetup(navigator);
					// A definition without a TestProcedure element has no procedure.
					procedure				= createProcedure(navigator);
				}
				catch (System.SystemException ex)
				{
					throw new PackageDataIncorrectException(ex);
				}
			}
			else
				throw new ArgumentNullException();
		}

		private string	getNameFromXml(PackageNavigator navigator)
		{
			return getTextFromXml(navigator, TestDefinitionForm.NamePath);
		}

		private string	getPasswordFromXml(PackageNavigator navigator)
		{
			return getTextFromXml(navigator, TestDefinitionForm.PasswordPath);
		}

		private string	getReadOnlyFromXml(PackageNavigator navigator)
		{
			return getTextFromXml(navigator, TestDefinitionForm.ReadOnlyPath);
		}

		private string	getDescriptionFromXml(PackageNavigator navigator)
		{
			return getTextFromXml(navigator, TestDefinitionForm.DescriptionQName);
		}

		/// <summary>
		/// Returns null when the location does not exist, rather than throwing.
		/// </summary>
		private string	getTextFromXml(PackageNavigator navigator, string location)
		{
			string		text				= null;

			PackageNavigator	childNavigator	= navigator.Select(location);

			if (childNavigator != null)
				text						= childNavigator.Value;

			return text;
		}

		private AnalysisSetup	createAnalysisSetup(PackageNavigator navigator)
		{
			AnalysisSetup	setup			= null;

			PackageNavigator	asetupNavigator
										= navigator.Select("sta:AnalysisSetup");
			if (asetupNavigator != null)
			{
				setup						= new AnalysisSetup(asetupNavigator);
			}

			return setup;
		}

		private ProgramProcedure	createProcedure(PackageNavigator navigator)
		{
			ProgramProcedure			procedure
										= null;

			PackageNavigator	procNavigator
										= navigator.Select("sta:TestProcedure");
			if (procNavigator != null)
			{
				procedure				= new ProgramProcedure(procNavigator);
			}

			return procedure;
		}

		/// <summary>
		/// Gets the TestDefinitionForm
		/// </summary>
		public TestDefinitionForm	Form
		{
			get { return getForm(); }
		}

		/// <summary>
		/// Every read of Form rebuilds the list fields, so the returned object reflects the current
		/// collections.
		/// </summary>
		private TestDefinitionForm	getForm()
		{
			buildForm();
			return testdefForm;
		}

		private void		buildForm()
		{
			testdefForm.CategoryList		= createTestCategoryFormArray(categoryCollection);
			testdefForm.PropertyList		= createParameterFormArray(propertyCollection);
			testdefForm.TestParameterDefinitionList
											= createParameterDefinitionFormArray(tparmdefCollection);
			testdefForm.DutParameterDefinitionList
											= createParameterDefinitionFormArray(dparmdefCollection);

			// Null AnalysisSetup or Procedure is written as null, so the serializer omits the
			// element.
			AnalysisSetupForm			setupForm
										= null;
			if (analysisSetup != null)
			{
				setupForm					= analysisSetup.Form;
			}

			ProgramProcedureForm		procForm
										= null;
			if (procedure != null)
			{
				procForm					= procedure.Form;
			}

			testdefForm.AnalysisSetup		= setupForm;
			testdefForm.Procedure			= procForm;
		}

		/// <summary>
		/// Gets or sets the name of the test
		/// </summary>
		public string Name
		{
			get { return testdefForm.Name; }
			set { setName(value); }
		}

		/// <summary>
		/// Name is mandatory: both null and the empty string are refused.
		/// </summary>
		private void	setName(string name)
		{
			if ((name != null) && (name.Length > 0))
			{
				testdefForm.Name			= name;
			}
			else
				throw new ArgumentNullException();
		}

		/// <summary>
		/// Gets or sets the description of the TestDefinition
		/// </summary>
		public string Description
		{
			get { return testdefForm.Description; }
			set { testdefForm.Description = value; }
		}

		/// <summary>
		/// Gets or sets the password-checking key to protect from unauthorized revision
		/// </summary>
		public string Password
		{
			get { return testdefForm.Password; }
			set { testdefForm.Password = value; }
		}

		/// <summary>
		/// Gets or sets the read-only solution to protect from any unauthorized revision
		/// </summary>
		public string ReadOnly
		{
			get { return testdefForm.ReadOnly; }
			set { testdefForm.ReadOnly = value; }
		}

		/// <summary>
		/// Gets the TestCategoryReadOnlyCollection
		/// </summary>
		public TestCategoryReadOnlyCollection	Categories
		{
			get {
				return (categoryROCollection == null ?
							categoryROCollection		= new TestCategoryReadOnlyCollection(categories) :
							categoryROCollection);
			}
		}

		private TestCategoryCollection	categories
		{
			get { return categoryCollection; }
		}

		private void	resetCategories()
		{
			categoryROCollection			= null;
		}

		/// <summary>
		/// Gets the ParameterReadOnlyCollection
		/// </summary>
		public ParameterReadOnlyCollection Properties
		{
			get {
				return (propertyROCollection == null ?
							propertyROCollection	= new ParameterReadOnlyCollection(properties) :
							propertyROCollection);
			}
		}

		private ParameterCollection	properties
		{
			get { return propertyCollection; }
		}

		private void	resetProperties()
		{
			propertyROCollection			= null;
		}

		/// <summary>
		/// Gets the TestParameterDefinition ReadOnlyCollection
		/// </summary>
		public ParameterDefinitionReadOnlyCollection TestParameterDefinitions
		{
			get {
				return (tparmdefROCollection == null ?
							tparmdefROCollection = new ParameterDefinitionReadOnlyCollection(testParameterDefinitions) :
							tparmdefROCollection);
			}
		}

		private ParameterDefinitionCollection	testParameterDefinitions
		{
			get { return tparmdefCollection; }
		}

		private void	resetTestParameterDefinitions()
		{
			tparmdefROCollection			= null;
		}

		/// <summary>
		/// Gets the DUT ParameterDefinition ReadOnlyCollection
		/// </summary>
		public ParameterDefinitionReadOnlyCollection DutParameterDefinitions
		{
			get {
				return (dparmdefROCollection == null ?
							dparmdefROCollection = new ParameterDefinitionReadOnlyCollection(dutParameterDefinitions) :
							dparmdefROCollection);
			}
		}

		private ParameterDefinitionCollection	dutParameterDefinitions
		{
			get { return dparmdefCollection; }
		}

		private void	resetDutParameterDefinitions()
		{
			dparmdefROCollection			= null;
		}

		/// <summary>
		/// Gets or sets the AnalysisSetup
		/// </summary>
		public AnalysisSetup AnalysisSetup
		{
			get { return analysisSetup; }
			set { analysisSetup = value; }
		}

		/// <summary>
		/// Gets or sets the ProgramProcedure
		/// </summary>
		public ProgramProcedure  Procedure
		{
			get { return procedure; }
			set { setProcedure(value); }
		}

		/// <summary>
		/// Null is refused, so once a procedure is set it cannot be cleared through this property.
		/// </summary>
		private void	setProcedure(ProgramProcedure procedure)
		{
			if (procedure != null)
			{
				this.procedure			= procedure;
			}
			else
				throw new ArgumentNullException();
		}

		/// <summary>
		/// Adds the TestCategory
		/// </summary>
		/// <param name="cat">The TestCategory to add</param>
		/// <returns>The TestCategory</returns>
		public TestCategory	AddCategory(TestCategory cat)
		{
			categories.Add(cat);
			resetCategories();
			return cat;
		}

		/// <summary>
		/// Creates and adds the TestCategory
		/// </summary>
		/// <param name="name">The name of the TestCategory</param>
		/// <returns>The created TestCategory</returns>
		public TestCategory AddCategory(string name)
		{
			return AddCategory(name, null);
		}

		/// <summary>
		/// Creates and adds the TestCategory
		/// </summary>
		/// <param name="name">The name of the TestCategory</param>
		/// <param name="description">The description of the TestCategory</param>
		/// <returns>The created TestCategory</returns>
		public TestCategory AddCategory(string name, string description)
		{
			TestCategory	cat			= new TestCategory(name, description);
			return AddCategory(cat);
		}

		/// <summary>
		/// Adds the Property
		/// </summary>
		/// <param name="parm">The Property to add</param>
		/// <returns>The Property</returns>
		public Parameter	AddProperty(Parameter parm)
		{
			properties.Add(parm);
			resetProperties();
			return parm;
		}

		/// <summary>
		/// Creates and adds the Property of integer type
		/// </summary>
		/// <param name="name">The name of the Property</param>
		/// <param name="index">The index of the Property</param>
		/// <param name="val">The value of the Property</param>
		/// <returns>The created Property</returns>
		public Parameter AddProperty(string name, int index, int val)
		{
			Parameter	parm		= new Parameter(name, index, val);
			return AddProperty(parm);
		}

		/// <summary>
		/// Creates and adds the Property of double precision number
		/// </summary>
		/// <param name="name">The name of the Property</param>
		/// <param name="index">The index of the Property</param>
		/// <param name="val">The value of the Property</param>
		/// <returns>The created Property</returns>
		public Parameter AddProperty(string name, int index, double val)
		{
			Parameter	parm		= new Parameter(name, index, val);
			return AddProperty(parm);
		}

		/// <summary>
		/// Creates and adds the Property of String type
		/// </summary>
		/// <param name="name">The name of the Property</param>
		/// <param name="index">The index of the Property</param>
		/// <param name="val">The value of the Property</param>
		/// <returns>The created Property</returns>
		public Parameter AddProperty(string name, int index, string val)
		{
			Parameter	parm		= new Parameter(name, index, val);
			return AddProperty(parm);
		}

		/// <summary>
		/// Creates and adds the Property of Boolean type
		/// </summary>
		/// <param name="name">The name of the Property</param>
		/// <param name="index">The index of the Property</param>
		/// <param name="val">The value of the Property</param>
		/// <returns>The created Property</returns>
		public Parameter AddProperty(string name, int index, bool val)
		{
			Parameter	parm		= new Parameter(name, index, val);
			return AddProperty(parm);
		}

		/// <summary>
		/// Creates and adds the Property of DateTime type
		/// </summary>
		/// <param name="name">The name of the Property</param>
		/// <param name="index">The index of the Property</param>
		/// <param name="val">The value of the Property</param>
		/// <returns>The created Property</returns>
		public Parameter AddProperty(string name, int index, DateTime val)
		{
			Parameter	parm		= new Parameter(name, index, val);
			return AddProperty(parm);
		}

		/// <summary>
		/// Creates and adds the Property of byte[] type
		/// </summary>
		/// <param name="name">The name of the Property</param>
		/// <param name="index">The index of the Property</param>
		/// <param name="val">The value of the Property</param>
		/// <returns>The created Property</returns>
		public Parameter AddProperty(string name, int index, byte[] val)
		{
			Parameter	parm		= new Parameter(name, index, val);
			return AddProperty(parm);
		}

		/// <summary>
		/// Creates and adds the Property of channel type
		/// </summary>
		/// <param name="name">The name of the Property</param>
		/// <param name="index">The index of the Property</param>
		/// <param name="val">The value of the Property</param>
		/// <returns>The Property</returns>
		public Parameter AddProperty(string name, int index, Channel val)
		{
			Parameter	parm		= new Parameter(name, index, val);
			return AddProperty(parm);
		}

		/// <summary>
		/// Adds the test ParameterDefinition
		/// </summary>
		/// <param name="parmdef">The test ParameterDefinition to add</param>
		/// <returns>The test ParameterDefinition</returns>
		public ParameterDefinition	AddTestParameterDefinition(ParameterDefinition parmdef)
		{
			testParameterDefinitions.Add(parmdef);
			resetTestParameterDefinitions();
			return parmdef;
		}

		/// <summary>
		/// Creates and adds the test ParameterDefinition
		/// </summary>
		/// <param name="name">The name of the test ParameterDefinition</param>
		/// <param name="type">The type of the test ParameterDefinition (see <c>Categories</c> class)</param>
		/// <returns>The created ParameterDefinition</returns>
		public ParameterDefinition AddTestParameterDefinition(string name, string type)
		{
			return AddTestParameterDefinition(name, type, null);
		}

		/// <summary>
		/// Creates and adds the test ParameterDefinition
		/// </summary>
		/// <param name="name">The name of the test ParameterDefinition</param>
		/// <param name="type">The type of the test ParameterDefinition (see <c>Categories</c> class)</param>
		/// <param name="description">The description of the test ParameterDefinition</param>
		/// <returns>The created ParameterDefinition</returns>
		public ParameterDefinition AddTestParameterDefinition(string name, string type, string description)
		{
			ParameterDefinition	parmdef		= new ParameterDefinition(name, type, description);
			return AddTestParameterDefinition(parmdef);
		}

		/// <summary>
		/// Adds the DUT ParameterDefinition
		/// </summary>
		/// <param name="parmdef">The DUT ParameterDefinition to add</param>
		/// <returns>The DUT ParameterDefinition</returns>
		public ParameterDefinition	AddDutParameterDefinition(ParameterDefinition parmdef)
		{
			dutParameterDefinitions.Add(parmdef);
			resetDutParameterDefinitions();
			return parmdef;
		}

		/// <summary>
		/// Creates and adds the DUT ParameterDefinition
		/// </summary>
		/// <param name="name">The name of the DUT ParameterDefinition</param>
		/// <param name="type">The type of the DUT ParameterDefinition (see <c>Categories</c> class)</param>
		/// <returns>The created ParameterDefinition</returns>
		public ParameterDefinition AddDutParameterDefinition(string name, string type)
		{
			return AddDutParameterDefinition(name, type, null);
		}

		/// <summary>
		/// Creates and adds the DUT ParameterDefinition
		/// </summary>
		/// <param name="name">The name of the DUT ParameterDefinition</param>
		/// <param name="type">The type of the DUT ParameterDefinition (see <c>Categories</c> class)</param>
		/// <param name="description">The description of the DUT ParameterDefinition</param>
		/// <returns>The created ParameterDefinition</returns>
		public ParameterDefinition AddDutParameterDefinition(string name, string type, string description)
		{
			ParameterDefinition	parmdef		= new ParameterDefinition(name, type, description);
			return AddDutParameterDefinition(parmdef);
		}

		/// <summary>
		/// Creates the PropertyPack
		/// </summary>
		public IParameterPack	CreatePropertyPack()
		{
			return new PropertyPack(this);
		}

		/// <summary>
		/// Creates the TestParameterDefinitionPack
		/// </summary>
		public IParameterDefinitionPack	CreateTestParameterDefinitionPack()
		{
			return new TestParameterDefinitionPack(this);
		}

		/// <summary>
		/// Creates the DutParameterDefinitionPack
		/// </summary>
		public IParameterDefinitionPack	CreateDutParameterDefinitionPack()
		{
			return new DutParameterDefinitionPack(this);
		}

		/// <summary>
		/// These array builders return null for an empty collection so the serializer omits the
		/// empty list element.
		/// </summary>
		private	TestCategoryForm[]	createTestCategoryFormArray(TestCategoryCollection catc)
		{
			TestCategoryForm[]	catForms	= null;

			if ((catc != null) && (catc.Count > 0))
			{
				catForms			= new TestCategoryForm[catc.Count];

				for (int i = 0; i < catc.Count; i++)
					catForms[i]		= catc[i].Form;
			}

			return catForms;
		}

		/// <summary>
		/// Unlike TestData, a category that fails to load aborts the whole definition.
		/// </summary>
		private TestCategoryCollection	createCategoryCollection(PackageNavigator navigator)
		{
			TestCategoryCollection	catc	= new TestCategoryCollection();

			for (PackageNavigator	catNavigator = navigator.Select("sta:CategoryList/sta:Category");
										catNavigator != null;
									catNavigator = navigator.GetNext())
			{
				catc.Add(new TestCategory(catNavigator));
			}

			return catc;
		}

		private	ParameterForm[]	createParameterFormArray(ParameterCollection parmc)
		{
			ParameterForm[]		parmForms		= null;

			if ((parmc != null) && (parmc.Count > 0))
			{
				parmForms			= new ParameterForm[parmc.Count];

				for (int i = 0; i < parmc.Count; i++)
					parmForms[i]	= parmc[i].Form;
			}

			return parmForms;
		}

		private ParameterCollection	createPropertyCollection(PackageNavigator navigator)
		{
			ParameterCollection		parmc			= new ParameterCollection();

			for (PackageNavigator	parmNavigator = navigator.Select("sta:PropertyList/sta:Property");
										parmNavigator != null;
									parmNavigator = navigator.GetNext())
			{
				parmc.Add(new Parameter(parmNavigator));
			}

			return parmc;
		}

		private	ParameterDefinitionForm[]	createParameterDefinitionFormArray(ParameterDefinitionCollection parmdefc)
		{
			ParameterDefinitionForm[]	parmdefForms	= null;

			if ((parmdefc != null) && (parmdefc.Count > 0))
			{
				parmdefForms		= new ParameterDefinitionForm[parmdefc.Count];

				for (int i = 0; i < parmdefc.Count; i++)
					parmdefForms[i]	= parmdefc[i].Form;
			}

			return parmdefForms;
		}

		private ParameterDefinitionCollection	createTestParameterDefinitionCollection(PackageNavigator navigator)
		{
			return createParameterDefinitionCollection(navigator, "sta:TestParameterDefinitionList/sta:ParameterDefinition");
		}

		private ParameterDefinitionCollection	createDutParameterDefinitionCollection(PackageNavigator navigator)
		{
			return createParameterDefinitionCollection(navigator, "sta:DutParameterDefinitionList/sta:ParameterDefinition");
		}

		private ParameterDefinitionCollection	createParameterDefinitionCollection(PackageNavigator navigator, string location)
		{
			ParameterDefinitionCollection	parmdec		= new ParameterDefinitionCollection();

			for (PackageNavigator	parmdefNavigator = navigator.Select(location);
										parmdefNavigator != null;
									parmdefNavigator = navigator.GetNext())
			{
				parmdec.Add(new ParameterDefinition(parmdefNavigator));
			}

			return parmdec;
		}

		/// <summary>
		/// Exposes the Properties collection through IParameterPack; every call goes through
		/// TestDefinition so its snapshot is reset.
		/// </summary>
		private class PropertyPack : IParameterPack
		{
			private TestDefinition			testDefinition;

			public PropertyPack(TestDefinition testdef)
			{
				if (testdef != null)
					testDefinition			= testdef;
				else
					throw new ArgumentNullException();
			}

			ParameterReadOnlyCollection IParameterPack.Parameters
			{
				get { return testDefinition.Properties; }
			}

			Parameter IParameterPack.AddParameter(Parameter parm)
			{
				return testDefinition.AddProperty(parm);
			}

			Parameter IParameterPack.AddParameter(string name, int index, int val)
			{
				return testDefinition.AddProperty(name, index, val);
			}

			Parameter IParameterPack.AddParameter(string name, int index, double val)
			{
				return testDefinition.AddProperty(name, index, val);
			}

			Parameter IParameterPack.AddParameter(string name, int index, string val)
			{
				return testDefinition.AddProperty(name, index, val);
			}

			Parameter IParameterPack.AddParameter(string name, int index, bool val)
			{
				return testDefinition.AddProperty(name, index, val);
			}

			Parameter IParameterPack.AddParameter(string name, int index, DateTime val)
			{
				return testDefinition.AddProperty(name, index, val);
			}

			Parameter IParameterPack.AddParameter(string name, int index, byte[] val)
			{
				return testDefinition.AddProperty(name, index, val);
			}

			Parameter IParameterPack.AddParameter(string name, int index, Channel val)
			{
				return testDefinition.AddProperty(name, index, val);
			}
		}

		/// <summary>
		/// Routes IParameterDefinitionPack calls to the test parameter definitions.
		/// </summary>
		private class TestParameterDefinitionPack : IParameterDefinitionPack
		{
			private TestDefinition			testDefinition;

			public TestParameterDefinitionPack(TestDefinition testdef)
			{
				if (testdef != null)
					testDefinition			= testdef;
				else
					throw new ArgumentNullException();
			}

			ParameterDefinitionReadOnlyCollection IParameterDefinitionPack.ParameterDefinitions
			{
				get { return testDefinition.TestParameterDefinitions; }
			}

			ParameterDefinition IParameterDefinitionPack.AddParameterDefinition(ParameterDefinition parmdef)
			{
				return testDefinition.AddTestParameterDefinition(parmdef);
			}

			ParameterDefinition IParameterDefinitionPack.AddParameterDefinition(string name, string type)
			{
				return testDefinition.AddTestParameterDefinition(name, type);
			}

			ParameterDefinition IParameterDefinitionPack.AddParameterDefinition(string name, string type, string description)
			{
				return testDefinition.AddTestParameterDefinition(name, type, description);
			}
		}

		/// <summary>
		/// Routes IParameterDefinitionPack calls to the DUT parameter definitions.
		/// </summary>
		private class DutParameterDefinitionPack : IParameterDefinitionPack
		{
			private TestDefinition			testDefinition;

			public DutParameterDefinitionPack(TestDefinition testdef)
			{
				if (testdef != null)
					testDefinition			= testdef;
				else
					throw new ArgumentNullException();
			}

			ParameterDefinitionReadOnlyCollection IParameterDefinitionPack.ParameterDefinitions
			{
				get { return testDefinition.DutParameterDefinitions; }
			}

			ParameterDefinition IParameterDefinitionPack.AddParameterDefinition(ParameterDefinition parmdef)
			{
				return testDefinition.AddDutParameterDefinition(parmdef);
			}

			ParameterDefinition IParameterDefinitionPack.AddParameterDefinition(string name, string type)
			{
				return testDefinition.AddDutParameterDefinition(name, type);
			}

			ParameterDefinition IParameterDefinitionPack.AddParameterDefinition(string name, string type, string description)
			{
				return testDefinition.AddDutParameterDefinition(name, type, description);
			}
		}
	}
}
