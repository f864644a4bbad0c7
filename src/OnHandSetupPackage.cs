/*
 * Wraps a single on-hand setup in a MainForm for transport or saving. Reading from a transporter
 * accepts either an OnHandSetup root element or a bare TestSetup root, which is wrapped in a new
 * OnHandSetup. The parameterless constructor leaves the setup null until OnHandTestSetup is
 * assigned. buildMainForm copies the setup's form into MainForm.Item before every
 * CreateTransporter or SaveTo.
 */
using System;
using System.IO;
using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Transport
{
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
					// PackageNavigator disposes the stream it parses, so each attempt below asks
					// the transporter for a fresh image stream.
					navigator   = createOnHandSetupPackageNavigator( transporter.CreateImageStream() );
				}
				catch( SystemException exception )
				{
					throw new PackageDataIncorrectException( exception );
				}

				if( navigator != null )
				{
					initMainForm( navigator );

					return;
				}

				// Reached only when the image has no /sta:SdaData/sta:OnHandSetup. The TestSetup
				// root is tried next, and if neither is present the result is
				// PackageNotFoundException.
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

		/// <summary>
		/// The navigator must already be on the OnHandSetup element, because it is passed straight
		/// to OnHandSetup.
		/// </summary>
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
				// Both steps wrap a SystemException in PackageDataIncorrectException, whether the
				// test setup fails or the on-hand setup built from it does.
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
			// Null is rejected, so once assigned, the setup can be replaced through this property
			// but not cleared.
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

                // Rewinds so that the transporter, created while the stream is still open, reads
                // the image from its start.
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
			OnHandSetupForm	form   = null;

			if( onhandSetup != null )
			{
				form    = onhandSetup.Form;
			}

			// Item is null when no setup has been assigned, as after the parameterless
			// constructor.
			mainForm.Item   = form;
		}
	}
}
