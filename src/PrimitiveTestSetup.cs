using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Transport
{
	/// <summary>
	/// Provides methods for primitive test setup class.
	/// </summary>
	public class PrimitiveTestSetup
	{
		/// <summary>
		/// Prepare primitivetsForm,tparmCollection,tparmROCollection.
		/// </summary>
		private PrimitiveTestSetupForm	primitivetsForm;
		/// <summary>
		/// Always non-null after initForm, so the public add methods never need to create it.
		/// </summary>
		private ParameterCollection		tparmCollection;
		/// <summary>
		/// Lazily built read-only snapshot; it is cleared on every add so the next read sees the
		/// new parameter.
		/// </summary>
		private ParameterReadOnlyCollection	tparmROCollection;

		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="name">name</param>
		public PrimitiveTestSetup( string name )
		{
			// The form must exist before Name is assigned, because setName writes into it.
			initForm();
			Name = name;
		}

		/// <summary>
		/// Initialize form.
		/// </summary>
		private void	initForm()
		{
			PrimitiveTestSetupForm	form = new PrimitiveTestSetupForm();

			form.Name = string.Empty;
			form.TestParameterList = null;

			primitivetsForm = form;
			tparmCollection = new ParameterCollection();
			tparmROCollection = null;
		}
		
		/// <summary>
		/// Constructor with package.
		/// </summary>
		/// <param name="navigator">package</param>
		public PrimitiveTestSetup( PackageNavigator navigator )
		{
			if ( navigator == null )
				throw new ArgumentNullException();

			initForm();
            
			// Failures while reading, including a missing or empty Name, are rethrown as
			// PackageDataIncorrectException.
			try
			{
				Name = getNameFromXml( navigator );

				tparmCollection = createParameterCollection( navigator );
			}
			catch ( System.SystemException e )
			{
				throw new ServiceInterface.PackageDataIncorrectException( e );
			}
		}
		
		/// <summary>
		/// Get name from package.
		/// </summary>
		/// <param name="navigator">package</param>
		/// <returns>name</returns>
		private string	getNameFromXml( PackageNavigator navigator )
		{
			return getTextFromXml( navigator , PrimitiveTestSetupForm.NamePath );
		}

		/// <summary>
		/// Get text from package.
		/// </summary>
		/// <param name="navigator">package</param>
		/// <param name="location">XPath</param>
		/// <returns>text</returns>
		private string	getTextFromXml( PackageNavigator navigator , string location )
		{
			string	text = null;
			PackageNavigator	node = navigator.Select( location );

			if ( node != null )
			{
				text = node.Value;
			}

			return text;
		}
		
        /// <summary>
        /// Get the form prepared for serializing.
        /// </summary>
        public PrimitiveTestSetupForm Form
        {
            get { return getForm(); }
        }

        /// <summary>
        /// Return the form prepared for serializing.
        /// </summary>
        /// <returns>PrimitiveTestSetupForm</returns>
		private PrimitiveTestSetupForm	getForm()
		{
			buildForm();

			return primitivetsForm;
		}

		/// <summary>
		/// Merge properites of primitive test setup class to form.
		/// </summary> 
		private void	buildForm()
		{
			// Rebuilt on every Form read; an empty parameter collection yields a null array, so
			// XmlSerializer omits the list element.
			primitivetsForm.TestParameterList = createParameterFormArray( tparmCollection );
		}

		public string Name 
		{ 
			get { return primitivetsForm.Name; }
			set { setName( value ); }
		}
		
		/// <summary>
		/// Set name.
		/// </summary>
		/// <param name="name">name</param>
		private void	setName( string name )
		{
			// An empty name is rejected the same way as null.
			if ( name == null || name.Length == 0 )
				throw new ArgumentNullException();
			
			primitivetsForm.Name = name;
		}
		
		/// <summary>
		/// Get read-only test parameters.
		/// </summary>
		public ParameterReadOnlyCollection TestParameters
		{
			get
			{
				// The snapshot copies the collection when it is built, so it is cached only until
				// the next add calls resetTestParameters.
				return tparmROCollection == null ?
					tparmROCollection = new ParameterReadOnlyCollection( testParameters ) :
					tparmROCollection;
			}
		}

		/// <summary>
		/// Get test parameters.
		/// </summary>
		private ParameterCollection	testParameters
		{
			get { return tparmCollection; }
		}

		/// <summary>
		/// Reset test parameters to null.
		/// </summary>
		private void	resetTestParameters()
		{
			tparmROCollection = null;
		}
        
		/// <summary>
		/// Add test parameter class.
		/// </summary>
		/// <param name="parm">parameter class</param>
		/// <returns>parameter class</returns>
		public Parameter	AddTestParameter( Parameter parm )
		{
			testParameters.Add( parm );
			// Drops the cached snapshot so TestParameters picks up this parameter on its next
			// read.
			resetTestParameters();
			return parm;
		}

		/// <summary>
		/// Add test parameter class.
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="index">index</param>
		/// <param name="val">value(int type)</param>
		/// <returns>parameter class</returns>
		public Parameter	AddTestParameter( string name , int index , int val )
		{
			Parameter	parm = new Parameter( name , index , val );
			return AddTestParameter( parm );
		}
		
		/// <summary>
		/// Add test parameter class.
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="index">index</param>
		/// <param name="val">value(double type)</param>
		/// <returns>parameter class</returns>
		public Parameter	AddTestParameter( string name , int index , double val )
		{
			Parameter	parm = new Parameter( name , index , val );
			return AddTestParameter( parm );
		}
		
		/// <summary>
		/// Add test parameter class.
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="index">index</param>
		/// <param name="val">value(string type)</param>
		/// <returns>parameter class</returns>
		public Parameter	AddTestParameter( string name , int index , string val )
		{
			Parameter	parm = new Parameter( name , index , val );
			return AddTestParameter( parm );
		}
		
		/// <summary>
		/// Add test parameter class.
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="index">index</param>
		/// <param name="val">value(bool type)</param>
		/// <returns>parameter class</returns>
		public Parameter	AddTestParameter( string name , int index , bool val )
		{
			Parameter	parm = new Parameter( name , index , val );
			return AddTestParameter( parm );
		}
		
		/// <summary>
		/// Add test parameter class.
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="index">index</param>
		/// <param name="val">value(DateTime type)</param>
		/// <returns>parameter class</returns>
		public Parameter	AddTestParameter( string name , int index , DateTime val )
		{
			Parameter	parm = new Parameter( name , index , val );
			return AddTestParameter( parm );
		}
		
		/// <summary>
		/// Add test parameter class.
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="index">index</param>
		/// <param name="val">value(unsigned byte[] type)</param>
		/// <returns>parameter class</returns>
		public Parameter	AddTestParameter( string name , int index , byte[] val )
		{
			Parameter	parm = new Parameter( name , index , val );
			return AddTestParameter( parm );
		}

		/// <summary>
		/// Add test parameter class.
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="index">index</param>
		/// <param name="val">value(Channel class instance)</param>
		/// <returns>parameter class</returns>
		public Parameter	AddTestParameter( string name , int index , Channel val )
		{
			Parameter	parm = new Parameter( name , index , val );
			return AddTestParameter( parm );
		}
		
		/// <summary>
		/// Create test parameter pack interface.
		/// </summary>
		/// <returns>parameter pack class</returns>
		public IParameterPack CreateTestParameterPack()
		{
			// The pack adds through this setup, so anything added by the pack lands here and
			// clears the snapshot.
			return new TestParameterPack( this );
		}

		/// <summary>
		/// Create ParameterForm array from ParameterCollection.
		/// </summary>
		/// <param name="parmc">ParameterCollection</param>
		/// <returns>ParameterForm array</returns>
		private ParameterForm[]	createParameterFormArray( ParameterCollection parmc )
		{
			ParameterForm[]	parmfs = null;
			// Null and empty input both give a null array rather than a zero-length one.
			if ( parmc != null && parmc.Count > 0 )
			{
				parmfs = new ParameterForm[ parmc.Count ];
				for ( int i = 0 ; i < parmc.Count ; i++ )
				{
					parmfs[i] = parmc[i].Form;
				}
			}
			return parmfs;
		}
		
		/// <summary>
		/// Create ParameterCollection from package.
		/// </summary>
		/// <param name="navigator">package</param>
		/// <returns>ParameterCollection</returns>
		private ParameterCollection		createParameterCollection( PackageNavigator navigator )
		{
			ParameterCollection	parmc = new ParameterCollection();
			
			// The first node comes from Select, and later ones come from GetNext on the same
			// navigator, which steps through that selection.
			for ( PackageNavigator parm = navigator.Select( PrimitiveTestSetupForm.ParameterPath );
				parm != null;
				parm = navigator.GetNext() )
			{
				try
				{
					// A parameter that fails to parse is skipped without error, so the setup loads
					// with the parameters it can read.
					parmc.Add( new Parameter( parm ) );
				}
				catch ( ServiceInterface.TransportFunctionException )
				{
					//Parameter's parse failure is valid ... for future compatibility
				}
			}

			return parmc;
		}

		/// <summary>
		/// Provides methods for test parameter pack for static class interface.
		/// </summary>
		private class TestParameterPack : IParameterPack
		{
			/// <summary>
			/// Prepare Setup.
			/// </summary>
			private PrimitiveTestSetup	setup;

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="setup">PrimitiveTestSetup</param>
			public TestParameterPack( PrimitiveTestSetup setup )
			{
				if ( setup == null )
					throw new ArgumentNullException();

				this.setup = setup;
			}

			/// <summary>
			/// Get parameters.
			/// </summary>
			ParameterReadOnlyCollection IParameterPack.Parameters
			{
				get { return setup.TestParameters; }
			}

			/// <summary>
			/// Add parameter class.
			/// </summary>
			/// <param name="parm">parameter</param>
			/// <returns>parameter class</returns>
			Parameter IParameterPack.AddParameter( Parameter parm )
			{
				return setup.AddTestParameter( parm );
			}

			/// <summary>
			/// Add parameter class.
			/// </summary>
			/// <param name="name">name</param>
			/// <param name="index">index</param>
			/// <param name="val">value(int type)</param>
			/// <returns>parameter class</returns>
			Parameter IParameterPack.AddParameter( string name , int index , int val )
			{
				return setup.AddTestParameter( name , index , val );
			}

			/// <summary>
			/// Add parameter class.
			/// </summary>
			/// <param name="name">name</param>
			/// <param name="index">index</param>
			/// <param name="val">value(double type)</param>
			/// <returns>parameter class</returns>
			Parameter IParameterPack.AddParameter( string name , int index , double val )
			{
				return setup.AddTestParameter( name , index , val );
			}

			/// <summary>
			/// Add parameter class.
			/// </summary>
			/// <param name="name">name</param>
			/// <param name="index">index</param>
			/// <param name="val">value(string type)</param>
			/// <returns>parameter class</returns>
			Parameter IParameterPack.AddParameter( string name , int index , string val )
			{
				return setup.AddTestParameter( name , index , val );
			}

			/// <summary>
			/// Add parameter class.
			/// </summary>
			/// <param name="name">name</param>
			/// <param name="index">index</param>
			/// <param name="val">value(bool type)</param>
			/// <returns>parameter class</returns>
			Parameter IParameterPack.AddParameter( string name , int index , bool val )
			{
				return setup.AddTestParameter( name , index , val );
			}

			/// <summary>
			/// Add parameter class.
			/// </summary>
			/// <param name="name">name</param>
			/// <param name="index">index</param>
			/// <param name="val">value(DateTime type)</param>
			/// <returns>parameter class</returns>
			Parameter IParameterPack.AddParameter( string name , int index , DateTime val )
			{
				return setup.AddTestParameter( name , index , val );
			}

			/// <summary>
			/// Add parameter class.
			/// </summary>
			/// <param name="name">name</param>
			/// <param name="index">index</param>
			/// <param name="val">value(unsigned byte[] type)</param>
			/// <returns>parameter class</returns>
			Parameter IParameterPack.AddParameter( string name , int index , byte[] val )
			{
				return setup.AddTestParameter( name , index , val );
			}

			/// <summary>
			/// Add parameter class.
			/// </summary>
			/// <param name="name">name</param>
			/// <param name="index">index</param>
			/// <param name="val">value(Channel class instance)</param>
			/// <returns>parameter class</returns>
			Parameter IParameterPack.AddParameter( string name , int index , Channel val )
			{
				return setup.AddTestParameter( name , index , val );
			}
		}
	}

	/// <summary>
	/// Provides form for primitive test setup class.
	/// </summary>
	[XmlType( Namespace = "http://agilent.com/sta" )]
	public class PrimitiveTestSetupForm
	{
		public const string TestName = "Name";
		public const string ParameterListName = "TestParameterList";
		public const string ParameterName = "Parameter";
		public const string ParameterListQName = "sta:TestParameterList";
		public const string ParameterQName = "sta:Parameter";
		public const string NamePath = "@Name";
		public const string ParameterListPath = "sta:TestParameterList";
		public const string ParameterPath = "sta:TestParameterList/sta:Parameter";
		
		/// <summary>
		/// Name of primitive test setup class.
		/// </summary>
		[XmlAttribute( TestName )]
		public string	Name;

		/// <summary>
		/// Parameter list of primitive test setup class.
		/// </summary>
		[XmlArray(ParameterListName)]
		[XmlArrayItem(ParameterName)]
		public ParameterForm[]	TestParameterList;
	}
}
