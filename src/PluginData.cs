using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Transport
{
	/// <summary>
	/// Provides methods for plugin data class.
	/// </summary>
	public class PluginData
	{
		/// <summary>
		/// Prepare pindataForm and pindata.
		/// </summary>
		private PluginDataForm	pindataForm;
		/// <summary>
		/// Holds only a TestSetup or GenericSetup, or null until data is set; buildForm sends any
		/// other type to the form as null.
		/// </summary>
		private object	pindata;
		
		/// <summary>Constructor.</summary>
		/// <param name="type">plugin type</param>
		protected PluginData( string type )
		{
			// The form is created before Type is assigned, because setType writes straight into
			// pindataForm.
			initForm();
			Type = type;
		}
		
		/// <summary>
		/// Initialize form.
		/// </summary>
		private void	initForm()
		{
			PluginDataForm	form = new PluginDataForm();
			
			form.Type = string.Empty;
			form.Data = null;
			
			pindataForm = form;
			pindata = null;
		}
		
		/// <summary>
		/// Constructor for building from TestSetup.
		/// </summary>
		/// <param name="type">plugin type</param>
		/// <param name="data">TestSetup data</param>
		public PluginData( string type , TestSetup data ) : this( type )
		{
			SetData( data );
		}
		
		/// <summary>
		/// Constructor for building from GenericSetup.
		/// </summary>
		/// <param name="type">plugin type</param>
		/// <param name="data">GenericSetup data</param>
		public PluginData( string type , GenericSetup data ) : this( type )
		{
			SetData( data );
		}

		/// <summary>
		/// Constructor with package.
		/// </summary>
		/// <param name="navigator">package</param>
		public PluginData( PackageNavigator navigator )
		{
			if ( navigator == null )
				throw new ArgumentNullException();

			initForm();
            
			// Any SystemException while reading the package, including a null or empty type
			// rejected by setType, is rethrown as PackageDataIncorrectException.
			try
			{
				Type = getTypeFromXml( navigator );
				
				// A package with neither a TestSetup nor a GenericSetup child yields null here,
				// and setData rejects it, so such a package fails as incorrect data.
				setData( getDataFromXml( navigator ) );
			}
			catch ( System.SystemException e )
			{
				throw new ServiceInterface.PackageDataIncorrectException( e );
			}
		}
		
		/// <summary>
		/// Get type from package.
		/// </summary>
		/// <param name="navigator">package</param>
		/// <returns>type</returns>
		private string	getTypeFromXml( PackageNavigator navigator )
		{
			return getTextFromXml( navigator , PluginDataForm.TypePath );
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
			// A missing node gives null rather than an empty string, and Type and Name setters
			// reject null.
			PackageNavigator	node = navigator.Select( location );

			if ( node != null )
			{
				text = node.Value;
			}

			return text;
		}
		
		/// <summary>
		/// Get data from package.
		/// </summary>
		/// <param name="navigator">package</param>
		/// <returns>data(TestSetup/GenericSetup)</returns>
		private object	getDataFromXml( PackageNavigator navigator )
		{
			object	data = null;
			// The union selects a TestSetup element or the first GenericSetup element; the switch
			// on LocalName then decides which wrapper to build.
			PackageNavigator	xmlData = navigator.Select( PluginDataForm.TestSetupPath + " | " + PluginDataForm.GenericSetupPath + "[1]" );

			if ( xmlData != null )
			{
				// A matched element with any other local name leaves data null.
				switch( xmlData.LocalName )
				{
					case PluginDataForm.TestSetupName:
						data = new TestSetup( xmlData );
						break;

					case PluginDataForm.GenericSetupName:
						data = new GenericSetup( xmlData );
						break;
				}
			}
			
			return data;
		}
		
		/// <summary>
		/// Get the form prepared for serializing.
		/// </summary>
		public PluginDataForm Form
		{
			get { return getForm(); }
		}

		/// <summary>
		/// Return the form prepared for serializing.
		/// </summary>
		/// <returns>PluginDataForm</returns>
		private PluginDataForm	getForm()
		{
			buildForm();

			return pindataForm;
		}

		/// <summary>
		/// Merge properites of plugirn data class to form.
		/// </summary>
		private void	buildForm()
		{
			// The nested setup's Form is rebuilt on every call, so the form always mirrors the
			// current setup state.
			object data = pindata;

			if ( data is TestSetup )
				data = ((TestSetup)data).Form;
			else if ( data is GenericSetup )
				data = ((GenericSetup)data).Form;
			else
				data = null;

			pindataForm.Data = data;
		}
		
		public string Type 
		{ 
			get { return pindataForm.Type; }
			set { setType( value ); }
		}

		/// <summary>
		/// Set plugin type.
		/// </summary>
		/// <param name="type">plugin type</param>
		private void	setType( string type )
		{
			// An empty type is rejected the same way as null, with ArgumentNullException.
			if ( type == null || type.Length == 0 )
				throw new ArgumentNullException();
			
			pindataForm.Type = type;
		}
		
		/// <summary>
		/// Get plugin data.
		/// </summary>
		/// <returns><see cref="TestSetup"/>,<see cref="GenericSetup"/></returns>
		public object	GetData()
		{
			return pindata;
		}

		/// <summary>
		/// Get TestSetup plugin data.
		/// </summary>
		/// <param name="data">TestSetup</param>
		public void		GetData( ref TestSetup data )
		{
			// The ref argument is left untouched when the stored data is of the other type, so
			// callers can detect a mismatch by its unchanged value.
			if ( GetData() is TestSetup )
				data = (TestSetup)GetData();
		}

		/// <summary>
		/// Get GenericSetup plugin data.
		/// </summary>
		/// <param name="data">GenericSetup</param>
		public void		GetData( ref GenericSetup data )
		{
			if ( GetData() is GenericSetup )
				data = (GenericSetup)GetData();
		}

		/// <summary>
		/// Set data.
		/// </summary>
		/// <param name="data">data</param>
		private void	setData( object data )
		{
			// Null is rejected, so once a constructor has finished the data is never null.
			if ( data == null )
				throw new ArgumentNullException();
			
			pindata = data;
		}

		/// <summary>
		/// Set TestSetup data.
		/// </summary>
		/// <param name="data">TestSetup</param>
		public void		SetData( TestSetup data )
		{
			setData( data );
		}

		/// <summary>
		/// set GenericSetup data.
		/// </summary>
		/// <param name="data">GenericSetup</param>
		public void		SetData( GenericSetup data )
		{
			setData( data );
		}
	}

	/// <summary>
	/// Provides form for plugin data class.
	/// </summary>
	[XmlType( Namespace = "http://agilent.com/sta" )]
	public class PluginDataForm
	{
		public const string	TypeName = "Type";
		public const string	TestSetupName = "TestSetup";
		public const string	GenericSetupName = "GenericSetup";
		public const string	TestSetupQName = "sta:TestSetup";
		public const string	GenericSetupQName = "sta:GenericSetup";
		public const string	TypePath = "@Type";
		public const string	TestSetupPath = "sta:TestSetup";
		public const string	GenericSetupPath = "sta:GenericSetup";
		
		/// <summary>
		/// Type of PluginData class.
		/// </summary>
		[XmlAttribute( TypeName )]
		public string	Type;

		/// <summary>
		/// Data of PluginData class.
		/// </summary>
		[XmlElement(TestSetupName , typeof(TestSetupForm))]
		[XmlElement(GenericSetupName , typeof(GenericSetupForm))]
		public object	Data;
	}
}
