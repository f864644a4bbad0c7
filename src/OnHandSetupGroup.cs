/*
 * Holds a named group of on-hand setups, built either empty from a name or by reading a group
 * element through a PackageNavigator. Name, Password and ReadOnly live directly in a backing
 * OnHandSetupGroupForm. The setups live in a separate collection that is copied into the form's
 * SetupList only when Form is read. Setups exposes a cached read-only copy of that collection, and
 * every add method discards the cache so the next read sees the new entry.
 */
using System;
using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Transport
{
	public class OnHandSetupGroup
	{
		private OnHandSetupGroupForm	ohsgroupForm;
		private OnHandSetupCollection	ohsetupCollection;
		private OnHandSetupReadOnlyCollection   ohsetupROCollection = null;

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

		public OnHandSetupGroup( PackageNavigator navigator )
		{
			if( navigator != null )
			{
				initForm();

				// Any SystemException while reading is rethrown as PackageDataIncorrectException,
				// including the ArgumentNullException that setName raises when the Name attribute
				// is missing or empty; OnHandSetupListPackage catches that exception and skips the
				// group.
				try
				{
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
			// Select runs relative to the group element, so the locations are attribute paths such
			// as @Name; a missing node yields null rather than throwing.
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
				// Only the exact text true counts; True, 1 or an absent attribute all give false.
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
			// Rebuilding on every read keeps SetupList in step with setups added since the last
			// read.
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

		private void setName( string name )
		{
			// Null and empty names are both rejected, so a group read from XML without a Name
			// fails here.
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

		private void setPassword( string password )
		{
			// A null or empty password is stored as an empty string, so this setter never leaves
			// Password null.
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

		public OnHandSetupReadOnlyCollection Setups
		{
			get
			{
			    // The read-only collection copies the current entries, so it is cached only until
			    // AddSetup clears it through resetSetups.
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

			// An empty collection gives a null SetupList rather than an empty array.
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

			// Select leaves navigator's iterator on the first match and GetNext advances it. Each
			// OnHandSetup reads from its own child navigator, so the loop's iterator is not
			// disturbed.
			for( PackageNavigator child = navigator.Select( OnHandSetupGroupForm.SetupPath );
				 child != null;
				 child = navigator.GetNext() )
			{
				setupc.Add( new OnHandSetup( child ) );
			}

			return setupc;
		}
	}
}
