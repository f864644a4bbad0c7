/*
 * Represents an on-hand setup list package: a MainForm whose item is an OnHandSetupListForm, plus
 * the groups that fill it. A package starts empty, or is read from a transporter image, or from a
 * navigator already on the OnHandSetupList element. Reading drops groups that fail to parse and
 * rejects a list left with none. Setups are added by group name, and the group is created on first
 * use. CreateTransporter and SaveTo both copy the groups into the form's GroupList just before
 * generating XML.
 */
using System;
using System.IO;
using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Transport
{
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
					// The image is parsed whole and positioned on
					// /sta:SdaData/sta:OnHandSetupList. Parse errors become
					// PackageDataIncorrectException, and a missing element surfaces below as
					// PackageNotFoundException.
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
			// Creates the empty MainForm and list form first; the parsed groups then replace the
			// empty collection.
			initMainForm();

			try
			{
				ohsgroupCollection  = createOnHandSetupGroupCollection( navigator );
			}
			catch( SystemException exception )
			{
				throw new PackageDataIncorrectException( exception );
			}

			// Groups that failed to parse were skipped, so a list with no usable group ends here
			// with PackageDataInsufficientException.
			if( !verifyPackage() )
			{
				throw new PackageDataInsufficientException();
			}
		}

		private bool verifyPackage()
		{
			bool	flag    = true;

			// A package read from XML must hold at least one group. A package built with the
			// parameterless constructor is not checked here.
			if( ohsgroupCollection.Count == 0 )
			{
				flag    = false;
			}

			return flag;
		}

		public OnHandSetupGroupReadOnlyCollection Groups
		{
			get
			{
                if (ohsgroupROCollection == null)
                {
                    // The read-only view is a copy built on first read and kept until AddGroup
                    // clears it, so reads between additions share one object.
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

		public OnHandSetupGroup AddGroup( OnHandSetupGroup group )
		{
			// groups.Add ignores a group object that is already in the list, but the cached view
			// is cleared either way.
			groups.Add( group );

			resetGroups();

			return group;
		}

		public OnHandSetupGroup AddGroup( string name )
		{
			OnHandSetupGroup	group   = new OnHandSetupGroup( name );

			return AddGroup( group );
		}

		private OnHandSetupGroup openGroup( string name )
		{
			// Looks the group up through the cached read-only view. A missing name creates and
			// adds a new group, and that throws ArgumentNullException for a null or empty name.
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
            using( MemoryStream stream = new MemoryStream() )
            {
                // Building first makes GroupList reflect every group added so far.
                buildMainForm();

                XmlImageGenerator			generator   = new XmlImageGenerator( stream, mainForm );
                                            generator.Generate();

                // Rewinds so that the transporter, created while the stream is still open, reads
                // the generated image from its start.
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

		private void buildMainForm()
		{
			// Each group's Form rebuilds its own SetupList, so the whole tree is refreshed on
			// every build.
			ohslistForm.GroupList   = createOnHandSetupGroupFormArray( ohsgroupCollection );
		}

		private OnHandSetupGroupForm[] createOnHandSetupGroupFormArray( OnHandSetupGroupCollection groupc )
		{
			OnHandSetupGroupForm[]  forms   = null;

			// With no groups, GroupList stays null rather than an empty array.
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
}
