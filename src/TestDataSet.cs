using System;
using System.IO;
using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Transport
{
	public class OnHandSetupGroup
	{
		private OnHandSetupGroupForm	ohsgroupForm;
		private OnHandSetupCollection	ohsetupCollection;
		private OnHandSetupReadOnlyCollection   ohsetupROCollection = null;

		/// <summary>
		/// A null or empty name throws ArgumentNullException.
		/// </summary>
		public OnHandSetupGroup( string name )
		{
			initForm();

			Name = name;
		}

		private void initForm()
		{
			OnHandSetupGroupForm	form = new OnHandSetupGroupForm();

			form.Name		= string.Empty;
			form.Password	= string.Empty;
			form.ReadOnly	= false;
			form.SetupList	= null;

			ohsgroupForm		= form;

		    ohsetupCollection   = new OnHandSetupCollection();
		    ohsetupROCollection = null;
		} 

		/// <summary>
		/// Any runtime failure while reading attributes or setups is rethrown as
		/// PackageDataIncorrectException. The list loader catches that and skips this group.
		/// </summary>
		public OnHandSetupGroup( PackageNavigator navigator )
		{
			if( navigator != null )
			{
				initForm();

				try
				{
					// A missing or empty Name attribute makes setName throw ArgumentNullException,
					// which becomes PackageDataIncorrectException.
					Name        = getNameFromXml( navigator );
					Password    = getPasswordFromXml( navigator );
					ReadOnly    = getReadOnlyFromXml( navigator );

					ohsetupCollection = createOnHandSetupCollection( navigator );
				}
				catch( SystemException exception )
				{
					throw new PackageDataIncorrectException( exception );
				}
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		private string getNameFromXml( PackageNavigator navigator )
		{
			return getTextFromXml( navigator, OnHandSetupGroupForm.NamePath );
		}

		private string getPasswordFromXml( PackageNavigator navigator )
		{
			return getTextFromXml( navigator, OnHandSetupGroupForm.PasswordPath );
		}

		private bool getReadOnlyFromXml( PackageNavigator navigator )
		{
			return getBooleanFromXml( navigator, OnHandSetupGroupForm.ReadOnlyPath );
		}

		private string getTextFromXml( PackageNavigator navigator, string location )
		{
			string				text      = null;
			PackageNavigator    child       = navigator.Select( location );
			if( child != null )
			{
				text = child.Value;
			}

			return text;
		}

		private bool getBooleanFromXml( PackageNavigator navigator, string location )
		{
			bool				flag        = false;
			PackageNavigator    child       = navigator.Select( location );

			if( child != null )
			{
				// Only the exact text "true" counts as set. "True", "1" and a missing attribute
				// all give false.
				flag    = child.Value == "true";
			}

			return flag;
		}

		public OnHandSetupGroupForm Form
		{
			get
			{
				return getForm();
			}
		}

		private OnHandSetupGroupForm getForm()
		{
			buildForm();

			return ohsgroupForm;
		}

		private void buildForm()
		{
			ohsgroupForm.SetupList  = createOnHandSetupFormArray( ohsetupCollection );
		}
		
		public string Name
		{
			get
			{
				return ohsgroupForm.Name;
			}
			set
			{
				setName( value );
			}
		}

		/// <summary>
		/// Names must be non-empty because lookups by name in the collections compare on it.
		/// </summary>
		private void setName( string name )
		{
			if( name != null && name.Length > 0 )
			{
				ohsgroupForm.Name   = name;
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		public string Password
		{
			get
			{
				return ohsgroupForm.Password;
			}
			set
			{
				setPassword( value );
			}
		}

		/// <summary>
		/// Null and empty both store the empty string, so Password is never null after
		/// construction.
		/// </summary>
		private void setPassword( string password )
		{
			if( password != null && password.Length > 0 )
			{
				ohsgroupForm.Password   = password;
			}
			else
			{
				ohsgroupForm.Password   = string.Empty;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return ohsgroupForm.ReadOnly;
			}
			set
			{
				setReadOnly( value );
			}
		}

		private void setReadOnly( bool readOnly )
		{
			ohsgroupForm.ReadOnly   = readOnly;
		}

		/// <summary>
		/// This is a cached snapshot that AddSetup rebuilds. Earlier references do not see new
		/// setups.
		/// </summary>
		public OnHandSetupReadOnlyCollection Setups
		{
			get
			{
			    if (ohsetupROCollection == null)
			    {
			        return ohsetupROCollection = new OnHandSetupReadOnlyCollection(setups);
			    }
			    return ohsetupROCollection;
			}
		}

		private OnHandSetupCollection setups
		{
			get
			{
				return ohsetupCollection;
			}
		}

		private void resetSetups()
		{
			ohsetupROCollection = null;
		}

		public OnHandSetup AddSetup( OnHandSetup ohSetup )
		{
			setups.Add( ohSetup );

			resetSetups();

			return ohSetup;
		}

		public OnHandSetup AddSetup( TestSetup setup )
		{
			return AddSetup( setup, null );
		}

		public OnHandSetup AddSetup( TestSetup setup, string softkey )
		{
		    OnHandSetup	ohSetup = new OnHandSetup( setup, softkey );
		    return AddSetup(ohSetup);
		}

		public OnHandSetup AddPrimitiveTestSetup( PrimitiveTestSetup setup, string title, string softkey )
		{
			TestSetup	testsetup   = new TestSetup( title, setup );

			return AddSetup( testsetup, softkey );
		}

		public OnHandSetup AddApplicationTestSetup( ApplicationTestSetup setup, string title, string softkey )
		{
			TestSetup	testsetup   = new TestSetup( title, setup );

			return AddSetup( testsetup, softkey );
		}

		private OnHandSetupForm[] createOnHandSetupFormArray( OnHandSetupCollection setupc )
		{
			OnHandSetupForm[]	forms   = null;

			if( setupc != null && setupc.Count > 0 )
			{
				forms   = new OnHandSetupForm[setupc.Count];
				for( int i = 0; i < setupc.Count; i++ )
				{
					forms[i]    = setupc[i].Form;
				}
			}

			return forms;
		}

		private OnHandSetupCollection createOnHandSetupCollection( PackageNavigator navigator )
		{
			OnHandSetupCollection	setupc  = new OnHandSetupCollection();

			// Later setups come from navigator.GetNext, which walks the iterator that Select left
			// on the group navigator. The loop ends when that iterator runs out. Running another
			// Select on the group navigator inside this loop would cut the list short.
			for( PackageNavigator child = navigator.Select( OnHandSetupGroupForm.SetupPath );
				 child != null;
				 child = navigator.GetNext() )
			{
				setupc.Add( new OnHandSetup( child ) );
			}

			return setupc;
		}
	}

	/// <summary>
	/// Add, Insert and the int indexer ignore an instance already present, so one group never
	/// appears twice. AddRange goes straight to the inner list and skips that check.
	/// </summary>
	public class OnHandSetupGroupCollection :
		System.Collections.CollectionBase
	{
		public OnHandSetupGroupCollection()
		{
		}

		/// <summary>
		/// This returns the existing index when the group is already present, otherwise the new
		/// index.
		/// </summary>
		public int Add( OnHandSetupGroup group )
		{
			int	index   = IndexOf( group );

			if( index < 0 )
			{
				index   = List.Add( group );
			}

			return index;
		}

		public void AddRange( OnHandSetupGroupCollection groups )
		{
			InnerList.AddRange( groups );
		}

		public void AddRange( OnHandSetupGroup[] groups )
		{
			InnerList.AddRange( groups );
		}

		public bool Contains( OnHandSetupGroup group )
		{
			return List.Contains( group );
		}

		public int IndexOf( OnHandSetupGroup group )
		{
			return List.IndexOf( group );
		}

		public void Insert( int index, OnHandSetupGroup group )
		{
			if( !Contains( group ) )
			{
				List.Insert( index, group );
			}
		}

		public void Remove( OnHandSetupGroup group )
		{
			if( Contains( group ) )
			{
				List.Remove( group );
			}
		}

		public OnHandSetupGroup this[int index]
		{
			get
			{
				return( OnHandSetupGroup )List[index];
			}
			set
			{
				// Assigning a group already in the list is a silent no-op, even at its own index.
				if( !Contains( value ) )
				{
					List[index] = value;
				}
			}
		}

		public OnHandSetupGroup this[string name]
		{
			get
			{
				return getOnHandSetupGroup( name );
			}
			set
			{
				setOnHandSetupGroup( name, value );
			}
		}

		private OnHandSetupGroup getOnHandSetupGroup( string name )
		{
			int	index   = indexOf( name );
			if( index < 0 )
			{
				return null;
			}

			return this[index];
		}

		/// <summary>
		/// Setting an unknown name does nothing. It does not add the group.
		/// </summary>
		private void setOnHandSetupGroup( string name, OnHandSetupGroup ohsGroup )
		{
			int index   = indexOf( name );
			if( index >= 0 )
			{
				this[index] = ohsGroup;
			}
		}

		/// <summary>
		/// This is an ordinal, case-sensitive match on the first group with that name. It returns
		/// -1 when none match.
		/// </summary>
		private int indexOf( string name )
		{
			int index       = -1;
			for( int i = 0; i < Count; i++ )
			{
				if( this[i].Name == name )
				{
					index   = i;
					break;
				}
			}

			return index;
		}

		public void	CopyTo( OnHandSetupGroup[] groups )
		{
			InnerList.CopyTo( groups );
		}
	}

	/// <summary>
	/// This is a fixed copy of the group list taken at construction. Later changes to the source
	/// are not seen.
	/// </summary>
	public class OnHandSetupGroupReadOnlyCollection :
		System.Collections.ReadOnlyCollectionBase
	{
		public OnHandSetupGroupReadOnlyCollection( OnHandSetupGroupCollection groups )
		{
			if( groups != null )
			{
				addRange( groups );
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		public OnHandSetupGroupReadOnlyCollection( OnHandSetupGroup[] groups )
		{
			if( groups != null )
			{
				addRange( groups );
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		private void addRange( OnHandSetupGroupCollection groups )
		{
			InnerList.AddRange( groups );
		}

		private void addRange( OnHandSetupGroup[] groups )
		{
			InnerList.AddRange( groups );
		}

		public bool Contains( OnHandSetupGroup group )
		{
			return InnerList.Contains( group );
		}

		public int IndexOf( OnHandSetupGroup group )
		{
			return InnerList.IndexOf( group );
		}

		public OnHandSetupGroup this[int index]
		{
			get
			{
				return( OnHandSetupGroup )InnerList[index];
			}
		}

		public OnHandSetupGroup this[string name]
		{
			get
			{
				return getOnHandSetupGroup( name );
			}
		}

		private OnHandSetupGroup getOnHandSetupGroup( string name )
		{
			int	index   = indexOf( name );
			if( index < 0 )
			{
				return null;
			}

			return this[index];
		}

		private int indexOf( string name )
		{
			int index   = -1;
			for( int i = 0; i < Count; i++ )
			{
				if( this[i].Name == name )
				{
					index   = i;
					break;
				}
			}

			return index;
		}

		public void	CopyTo( OnHandSetupGroup[] groups )
		{
			InnerList.CopyTo( groups );
		}
	}

	public class OnHandSetupListPackage
	{
		private MainForm							mainForm;
		private MainForm.OnHandSetupListForm ohslistForm;

		private OnHandSetupGroupCollection			ohsgroupCollection;
		private OnHandSetupGroupReadOnlyCollection  ohsgroupROCollection;

		public OnHandSetupListPackage()
		{
			initMainForm();
		}

		public OnHandSetupListPackage( PackageTransporter transporter )
		{
			if( transporter != null )
			{
				PackageNavigator	navigator   = null;

				try
				{
					// The transporter's stream is consumed and disposed by PackageNavigator.
					navigator   = createOnHandSetupListPackageNavigator( transporter.CreateImageStream() );
				}
				catch( SystemException exception )
				{
					throw new PackageDataIncorrectException( exception );
				}

				if( navigator != null )
				{
					initMainForm( navigator );
				}
				else
				{
					throw new PackageNotFoundException();
				}
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		private PackageNavigator createOnHandSetupListPackageNavigator( Stream stream )
		{
			PackageNavigator	navigator   = new PackageNavigator( stream );
			// Select returns null when the root element is missing. The constructor turns that
			// into PackageNotFoundException.
			navigator   = navigator.Select( "/sta:SdaData/sta:OnHandSetupList" );

			return navigator;
		}

		public OnHandSetupListPackage( PackageNavigator navigator )
		{
			if( navigator != null )
			{
				initMainForm( navigator );
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		private void initMainForm()
		{
			MainForm.OnHandSetupListForm form = new MainForm.OnHandSetupListForm();
			form.GroupList = null;

			MainForm mform = new MainForm();
			mform.Item = form;

			mainForm    = mform;
			ohslistForm   = form;

			ohsgroupCollection  = new OnHandSetupGroupCollection();
            ohsgroupROCollection = null;
		}
		
		private void initMainForm( PackageNavigator navigator )
		{
			initMainForm();

			try
			{
				ohsgroupCollection  = createOnHandSetupGroupCollection( navigator );
			}
			catch( SystemException exception )
			{
				throw new PackageDataIncorrectException( exception );
			}

			// A package whose groups were all skipped as broken, or which had none, is rejected
			// here rather than loaded empty.
			if( !verifyPackage() )
			{
				throw new PackageDataInsufficientException();
			}
		}

		private bool verifyPackage()
		{
			bool	flag    = true;

			if( ohsgroupCollection.Count == 0 )
			{
				flag    = false;
			}

			return flag;
		}

		/// <summary>
		/// The view is cached until the next AddGroup. A view fetched earlier keeps its old
		/// contents.
		/// </summary>
		public OnHandSetupGroupReadOnlyCollection Groups
		{
			get
			{
                if (ohsgroupROCollection == null)
                {
                    return ohsgroupROCollection = new OnHandSetupGroupReadOnlyCollection(groups);
                }
                return ohsgroupROCollection;
			}
		}

		private OnHandSetupGroupCollection groups
		{
			get
			{
				return ohsgroupCollection;
			}
		}

		private void resetGroups()
		{
			ohsgroupROCollection = null;
		}

		/// <summary>
		/// The read-only view is a snapshot. It is cleared here so the next Groups call sees the
		/// added group.
		/// </summary>
		public OnHandSetupGroup AddGroup( OnHandSetupGroup group )
		{
			groups.Add( group );

			resetGroups();

			return group;
		}

		public OnHandSetupGroup AddGroup( string name )
		{
			OnHandSetupGroup	group   = new OnHandSetupGroup( name );

			return AddGroup( group );
		}

		/// <summary>
		/// Looking up a missing name creates and appends a new group, so later calls with that name
		/// reuse it. An empty or null name throws from the group's constructor.
		/// </summary>
		private OnHandSetupGroup openGroup( string name )
		{
			OnHandSetupGroup	group   = Groups[name];

			if( group == null )
			{
				group   = AddGroup( name );
			}

			return group;
		}

		public OnHandSetupGroup AddPrimitiveTestSetup( PrimitiveTestSetup setup, string title, string softkey, string groupName )
		{
			OnHandSetupGroup	group   = openGroup( groupName );
			group.AddPrimitiveTestSetup( setup, title, softkey );

			return group;
		}

		public OnHandSetupGroup AddApplicationTestSetup( ApplicationTestSetup setup, string title, string softkey, string groupName )
		{
			OnHandSetupGroup	group   = openGroup( groupName );
			group.AddApplicationTestSetup( setup, title, softkey );

			return group;
		}

		public PackageTransporter CreateTransporter()
		{
		    PackageTransporter transporter;
            // XmlImageGenerator writes into the stream. Position is rewound so the transporter
            // reads from the start. The transporter is built before the using block disposes the
            // stream.
            using( MemoryStream stream = new MemoryStream() )
            {
                buildMainForm();

                XmlImageGenerator			generator   = new XmlImageGenerator( stream, mainForm );
                                            generator.Generate();

                stream.Position = 0;
                transporter = new PackageTransporter(stream);
            }

            return transporter;
		}

		public void SaveTo( string fileName )
		{
			buildMainForm();

			XmlFileGenerator	generator   = new XmlFileGenerator( fileName, mainForm );
			                    generator.Generate();
		}

		/// <summary>
		/// GroupList is rebuilt from the live collection before every save, so groups and setups
		/// added since the last save are included. An empty collection gives a null array.
		/// </summary>
		private void buildMainForm()
		{
			ohslistForm.GroupList   = createOnHandSetupGroupFormArray( ohsgroupCollection );
		}

		private OnHandSetupGroupForm[] createOnHandSetupGroupFormArray( OnHandSetupGroupCollection groupc )
		{
			OnHandSetupGroupForm[]  forms   = null;

			if( groupc != null && groupc.Count > 0 )
			{
				forms   = new OnHandSetupGroupForm[groupc.Count];
				for( int i = 0; i < groupc.Count; i++ )
				{
					forms[i]    = groupc[i].Form;
				}
			}

			return forms;
		}

		private OnHandSetupGroupCollection createOnHandSetupGroupCollection( PackageNavigator navigator )
		{
			OnHandSetupGroupCollection  groupc  = new OnHandSetupGroupCollection();

			// This follows the same pattern as the setup loop. Each group's own Select runs on
			// its child navigator, so the outer iterator stays intact.
			for( PackageNavigator child = navigator.Select( "sta:GroupList/sta:OnHandSetupGroup" );
									child != null;
									child = navigator.GetNext() )
			{
			    try
			    {
			        // A duplicate instance is not added twice, because Add checks IndexOf. Groups
			        // that share a name are all kept, but lookup by name returns only the first.
			        groupc.Add( new OnHandSetupGroup( child ) );
			    }
			    catch( TransportFunctionException )
			    {
			        //
			        //  Some OnHandSetupGroup is broken.
			        //
			        //	The XML schema doesn't guarantee
			        //	that Name, Password and ReadOnly
			        //	read from the XML is of the correct
			        //	type and format.  We have to check
			        //	the readed data.  If the readed
			        //	data is broken, just skip it and
			        //	process the next group element.
			        //
			    }
			}

			return groupc;
		}
	}

    public class OnHandSetupPackage
    {
		private MainForm							mainForm;
		private OnHandSetup						    onhandSetup;
		private TestSetup							testSetup;

		public OnHandSetupPackage()
		{
			initMainForm();
		}

		public OnHandSetupPackage( OnHandSetup setup )
		{
			initMainForm();

			OnHandTestSetup = setup;
		}

		public OnHandSetupPackage( PackageTransporter transporter )
		{
			if( transporter != null )
			{
				PackageNavigator	navigator   = null;

				try
				{
					// Each attempt asks for a fresh image stream, because the first one is
					// disposed after parsing.
					navigator   = createOnHandSetupPackageNavigator( transporter.CreateImageStream() );
				}
				catch( SystemException exception )
				{
					throw new PackageDataIncorrectException( exception );
				}

				// An OnHandSetup root takes priority over a TestSetup root.
				if( navigator != null )
				{
					initMainForm( navigator );

					return;
				}

				// This is the fallback for a bare TestSetup document, which gets wrapped in an
				// OnHandSetup so both formats load the same way.
				try
				{
					navigator   = createTestSetupPackageNavigator( transporter.CreateImageStream() );
				}
				catch( SystemException exception )
				{
					throw new PackageDataIncorrectException( exception );
				}

				if( navigator != null )
				{
					defMainForm( navigator );

					return;
				}

				throw new PackageNotFoundException();
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		private PackageNavigator createOnHandSetupPackageNavigator( Stream stream )
		{
			PackageNavigator	document    = new PackageNavigator( stream );

			return document.Select( "/sta:SdaData/sta:OnHandSetup" );
		}

		private PackageNavigator createTestSetupPackageNavigator( Stream stream )
		{
			PackageNavigator	document    = new PackageNavigator( stream );

			return document.Select( "/sta:SdaData/sta:TestSetup" );
		}

		public OnHandSetupPackage( PackageNavigator navigator )
		{
			if( navigator != null )
			{
				initMainForm( navigator );
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		private void initMainForm()
		{
			MainForm	mform   = new MainForm();
						mform.Item    = null;

			mainForm    = mform;
			testSetup   = null;
		}

		private void initMainForm( PackageNavigator navigator )
		{
			initMainForm();

			try
			{
				onhandSetup = new OnHandSetup( navigator );
			}
			catch( SystemException exception )
			{
				throw new PackageDataIncorrectException( exception );
			}
		}

		private void defMainForm( PackageNavigator navigator )
		{
			initMainForm();

			try
			{
				testSetup   = new TestSetup( navigator );
			}
			catch( SystemException exception )
			{
				throw new PackageDataIncorrectException( exception );
			}

			try
			{
				if( testSetup != null )
				{
					onhandSetup = new OnHandSetup( testSetup );
				}
			}
			catch( SystemException exception )
			{
				throw new PackageDataIncorrectException( exception );
			}
		}

		/// <summary>
		/// The setter rejects null. After a bare construction the getter returns null until a setup
		/// is assigned.
		/// </summary>
		public OnHandSetup OnHandTestSetup
		{
			get
			{
				return onhandSetup;
			}
			set
			{
				setTestSetup( value );
			}
		}

		private void setTestSetup( OnHandSetup setup )
		{
			if( setup != null )
			{
				onhandSetup = setup;
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		public PackageTransporter CreateTransporter()
		{
		    PackageTransporter transporter;
            using( MemoryStream stream = new MemoryStream() )
            {
                buildMainForm();

                XmlImageGenerator			generator   = new XmlImageGenerator( stream, mainForm );
                                            generator.Generate();

                stream.Position = 0;
                transporter = new PackageTransporter(stream);
            }

            return transporter;
		}

		public void SaveTo( string fileName )
		{
			buildMainForm();

			XmlFileGenerator	generator   = new XmlFileGenerator( fileName, mainForm );
			                    generator.Generate();
		}

		/// <summary>
		/// With no setup, Item is written as null and the saved package has no setup element.
		/// </summary>
		private void buildMainForm()
		{
			OnHandSetupForm	form   = null;

			if( onhandSetup != null )
			{
				form    = onhandSetup.Form;
			}

			mainForm.Item   = form;
		}
	}

	public class OnHandSetupReadOnlyCollection :
		System.Collections.ReadOnlyCollectionBase
	{
		public OnHandSetupReadOnlyCollection( OnHandSetupCollection setups )
		{
			if( setups != null )
			{
				addRange( setups );
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		public OnHandSetupReadOnlyCollection( OnHandSetup[] setups )
		{
			if( setups != null )
			{
				addRange( setups );
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		private void addRange( OnHandSetupCollection setups )
		{
			InnerList.AddRange( setups );
		}

		private void addRange( OnHandSetup[] setups )
		{
			InnerList.AddRange( setups );
		}

		public bool Contains( OnHandSetup setup )
		{
			return InnerList.Contains( setup );
		}

		public int IndexOf( OnHandSetup setup )
		{
			return InnerList.IndexOf( setup );
		}

		public OnHandSetup this[int index]
		{
			get
			{
				return( OnHandSetup )InnerList[index];
			}
		}

		public void	CopyTo( OnHandSetup[] setups )
		{
			InnerList.CopyTo( setups );
		}
	}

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

		/// <summary>
		/// These are relative attribute paths, evaluated against a group element's navigator.
		/// </summary>
		public const string NamePath		= "@" + GroupName;
		public const string PasswordPath	= "@" + GroupPassword;
		public const string ReadOnlyPath	= "@" + GroupReadOnly;
		public const string SetupListPath	= SetupListQName;
		/// <summary>
		/// This is relative to the group element: its SetupList child, then each OnHandSetup under
		/// it.
		/// </summary>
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

	[System.Xml.Serialization.XmlType( Namespace="http://agilent.com/sta" )]
	public class OnHandSetupForm
	{
		public const string	SoftkeyName		= "Softkey";
		public const string	SubjectedName	= "Subjected";
		public const string	RepeatName		= "RepeatCount";

		public const string	TestSetupName   = "TestSetup";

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

	public class PackageFinder
	{
		private PackageNavigator	navigator;

		public PackageFinder( string xmlFileName )
		{
			navigator   = new PackageNavigator( xmlFileName );
		}

		public string Version
		{
			get
			{
				return navigator.FormVersion;
			}
		}

		public TestDataSetPackage TestDataSetPackage
		{
			get
			{
				return createTestDataSetPackage();
			}
		}

		/// <summary>
		/// This returns null when the document has no TestDataSet root. Each property read parses
		/// anew and returns a new package.
		/// </summary>
		private TestDataSetPackage createTestDataSetPackage()
		{
			TestDataSetPackage	tdpack  = null;

			PackageNavigator	child       = navigator.Select( "/sta:SdaData/sta:TestDataSet" );
			if( child != null )
			{
				tdpack  = new TestDataSetPackage( child );
			}

			return tdpack;
		}

		public OnHandSetupListPackage OnHandSetupListPackage
		{
			get
			{
				return createOnHandSetupListPackage();
			}
		}

		private OnHandSetupListPackage createOnHandSetupListPackage()
		{
			OnHandSetupListPackage	ohslpack    = null;

			PackageNavigator	child       = navigator.Select( "/sta:SdaData/sta:OnHandSetupList" );
			if( child != null )
			{
				ohslpack    = new OnHandSetupListPackage( child );
			}

			return ohslpack;
		}

		public DutParameterSetPackage DutParameterSetPackage
		{
			get
			{
				return createDutParameterSetPackage();
			}
		}

		private DutParameterSetPackage createDutParameterSetPackage()
		{
			DutParameterSetPackage	dpspack = null;

			PackageNavigator	child       = navigator.Select( "/sta:SdaData/sta:DutParameterSet" );
			if( child != null )
			{
				dpspack = new DutParameterSetPackage( child );
			}

			return dpspack;
		}

		public TestDefinitionSetPackage TestDefinitionSetPackage
		{
			get
			{
				return createTestDefinitionSetPackage();
			}
		}

		private TestDefinitionSetPackage createTestDefinitionSetPackage()
		{
			TestDefinitionSetPackage	tdspack = null;

			PackageNavigator	child       = navigator.Select( "/sta:SdaData/sta:TestDefinitionSet" );
			if( child != null )
			{
				tdspack = new TestDefinitionSetPackage( child );
			}

			return tdspack;
		}
	}

	public class PackageNavigator
	{
		private System.Xml.XPath.XPathNavigator	navigator;
		private System.Xml.XPath.XPathNodeIterator	iterator;

		private string								formVersion;

		public PackageNavigator( string xmlFileName )
		{
			if( xmlFileName != null && xmlFileName.Length > 0 )
			{
				System.Xml.XPath.XPathDocument			document    = new System.Xml.XPath.XPathDocument( xmlFileName );
				System.Xml.XPath.XPathNavigator		navigator   = document.CreateNavigator();

				initClass( navigator );
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		/// <summary>
		/// The stream is disposed here once the document is loaded, so callers must not reuse it.
		/// </summary>
		public PackageNavigator( Stream stream )
		{
			if( stream != null )
			{
				// XPathDocument reads the whole stream in its constructor, so disposing it
				// afterwards does not affect the navigator.
				using( stream )
				{
					System.Xml.XPath.XPathDocument		document    = new System.Xml.XPath.XPathDocument( stream );
					System.Xml.XPath.XPathNavigator		navigator   = document.CreateNavigator();

					initClass( navigator );
				}
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		[Obsolete( "Use PackageNavigator( :Stream ) instead of this." )]
		public PackageNavigator( byte[] image )
		{
			if( image != null && image.Length > 0 )
			{
				using( System.IO.Stream stream  = new System.IO.MemoryStream( image, 0, image.Length, false ) )
				{
					System.Xml.XPath.XPathDocument		document    = new System.Xml.XPath.XPathDocument( stream );
					System.Xml.XPath.XPathNavigator		navigator   = document.CreateNavigator();

					initClass( navigator );
				}
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		public PackageNavigator( System.IO.TextReader reader, string formVersion )
		{
			if( reader == null )
			{
				throw new ArgumentNullException();
			}

			// This document is built without reading the version. The caller supplies it.
			this.navigator  = new System.Xml.XPath.XPathDocument( reader ).CreateNavigator();
			this.iterator   = null;

			this.formVersion    = formVersion;
		}

		[Obsolete( "Use PackageNavigator( :XPathNavigator, :string) instead" )]
		public PackageNavigator( System.Xml.XPath.XPathNavigator navigator )
		{
			if( navigator != null )
			{
				initClass( navigator );
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		public PackageNavigator( System.Xml.XPath.XPathNavigator navigator, string formVersion )
		{
			if( navigator == null )
			{
				throw new ArgumentNullException();
			}

			this.navigator = navigator;
			this.iterator   = null;

			this.formVersion    = formVersion;
		}

		private void initClass( System.Xml.XPath.XPathNavigator navigator )
		{
			this.navigator = navigator;
			this.formVersion    = getFormVersion();
			this.iterator   = null;
		}

		private string getFormVersion()
		{
			string  formVersion = null;

			// This leaves the iterator past the version node. initClass clears it afterwards, so
			// callers see a fresh state.
			select( "/sta:SdaData/@Version" );

			if( iterator.MoveNext() )
			{
				formVersion = iterator.Current.Value;
			}

			return formVersion;
		}

		public System.Xml.XPath.XPathNavigator XPathNavigator
		{
			get
			{
				return navigator;
			}
		}

		public string Name
		{
			get
			{
				return navigator.Name;
			}
		}

		public string LocalName
		{
			get
			{
				return navigator.LocalName;
			}
		}

		public string Prefix
		{
			get
			{
				return navigator.Prefix;
			}
		}

		public string Value
		{
			get
			{
				return navigator.Value;
			}
		}
		
		public string FormVersion
		{
			get
			{
				return formVersion;
			}
		}

		/// <summary>
		/// This returns the first match, or null when nothing matches. The iterator stays
		/// positioned there, so GetNext on this same object yields the second and later matches.
		/// </summary>
		public PackageNavigator Select( string xpath )
		{
			PackageNavigator    o = null;

			if( xpath != null && xpath.Length > 0 )
			{
				this.select( xpath );

				o = this.GetNext();
			}
			else
			{
				throw new ArgumentNullException();
			}

			return o;
		}

		public PackageNavigator SelectChildren()
		{
			iterator = navigator.SelectChildren( System.Xml.XPath.XPathNodeType.Element );

			return GetNext();
		}

		/// <summary>
		/// The "sta" prefix is bound on every call, so each path passed to Select can use it
		/// whatever prefixes the document itself declares.
		/// </summary>
		private void select( string xpath )
		{
			System.Xml.XmlNamespaceManager	manager = new System.Xml.XmlNamespaceManager( navigator.NameTable );
			manager.AddNamespace( "sta", "http://agilent.com/sta" );

			System.Xml.XPath.XPathExpression	expression  = navigator.Compile( xpath );
			expression.SetContext( manager );

			// This replaces the shared iterator. Any loop still walking an earlier Select on the
			// same navigator is cut off.
			iterator    = navigator.Select( expression );
		}

		public PackageNavigator GetCurrent()
		{
			PackageNavigator	o   = null;

			if( iterator != null )
			{
				// Before any MoveNext this reads iterator.Current while it is still at its start,
				// not at a match.
				o   = new PackageNavigator( iterator.Current, formVersion );
			}

			return o;
		}

		public PackageNavigator GetNext()
		{
			PackageNavigator	o   = null;

			if( iterator != null && iterator.MoveNext() )
			{
				// The child navigator inherits the version read from the root, so nested objects
				// report the same FormVersion.
				o   = new PackageNavigator( iterator.Current, formVersion );
			}

			return o;
		}

		/// <summary>
		/// Builds an XPath string literal from a value that may hold either quote. "ab" gives
		/// "\"ab\"". A value with a double quote but no single quote is wrapped in single quotes.
		/// One with both becomes concat("a", '"', "b'c"), because XPath 1.0 literals have no escape
		/// character.
		/// </summary>
		private static string toXPathLiteral( string value )
		{
			// A null name becomes the empty literal, so the predicate then only matches an empty
			// name attribute.
			string	text    = value ?? string.Empty;

			if( text.IndexOf( '"' ) < 0 )
			{
				return "\"" + text + "\"";
			}
			if( text.IndexOf( '\'' ) < 0 )
			{
				return "'" + text + "'";
			}

			// Each double quote is split out as its own single-quoted piece, and the single quotes
			// stay inside the double-quoted pieces.
			return "concat(\"" + text.Replace( "\"", "\", '\"', \"" ) + "\")";
		}

		public PackageNavigator GetSet( string name )
		{
			string	xpath   = @"sta:Set[attribute::name=" + toXPathLiteral( name ) + "]";
			
			return this.Select( xpath );
		}

		public PackageNavigator GetSet( int index )
		{
			// XPath positions start at 1, so an index of 0 or below selects nothing and this
			// returns null.
			string	xpath   = @"sta:Set[" + index.ToString() + "]";

			return this.Select( xpath );
		}

		public PackageNavigator GetElement( string name )
		{
			string	xpath   = @"sta:Element[attribute::name=" + toXPathLiteral( name ) + "]";
			
			return this.Select( xpath );
		}

		public PackageNavigator GetCollection( string name )
		{
			string	xpath   = @"sta:Collection[attribute::name=" + toXPathLiteral( name ) + "]";
			
			return Select( xpath );
		}

		public PackageNavigator GetItem()
		{
			string	xpath   = @"sta:Item";

			return Select( xpath );
		}

	}
}
