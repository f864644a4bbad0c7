/*
 * Holds a single TestSetup and moves it in and out of package XML. Loading locates the TestSetup
 * element, first directly under the /sta:SdaData root and otherwise at any depth beneath it, and
 * builds the TestSetup from that node. Export places the setup's form in a MainForm and serializes
 * it to memory for a PackageTransporter or to a file.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Transport
{
	public class TestSetupPackage
	{
		private MainForm mainForm;

		/// <summary>
		/// Null after the parameterless constructor; an export then writes a MainForm whose Item is
		/// null.
		/// </summary>
		private TestSetup testSetup;

		public TestSetupPackage()
		{
			initMainForm();
		}

		public TestSetupPackage(TestSetup setup)
		{
			initMainForm();

			TestSetup = setup;
		}

		/// <summary>
		/// Errors opening or searching the image become PackageDataIncorrectException; no TestSetup
		/// element found becomes PackageNotFoundException.
		/// </summary>
		public TestSetupPackage(PackageTransporter transporter)
		{
			if ( transporter == null ){ throw new ArgumentNullException(); }

			PackageNavigator navigator = null;

			try
			{
				navigator = createTestSetupPackageNavigator(transporter.CreateImageStream());
			}
			catch( SystemException e )
				{ throw new PackageDataIncorrectException(e); }
			
			if ( navigator == null )
				{ throw new PackageNotFoundException(); }

			initMainForm(navigator);
		}

		private PackageNavigator createTestSetupPackageNavigator(Stream stream)
		{
			PackageNavigator nav;

			nav = new PackageNavigator(stream);

			PackageNavigator testSetup = nav.Select("/sta:SdaData/sta:TestSetup");

			if ( testSetup != null )
				return testSetup;

			// Fallback search at any depth below SdaData; null when this also finds nothing.
			return nav.Select("sta:SdaData//sta:TestSetup");
		}

		public TestSetupPackage(PackageNavigator navigator)
		{
			if ( navigator == null ){ throw new ArgumentNullException(); }

			initMainForm(navigator);
		}

		private void initMainForm()
		{
			MainForm main = new MainForm();

			main.Item = null;

			this.mainForm = main;
		}

		/// <summary>
		/// Any SystemException raised while reading the setup becomes
		/// PackageDataIncorrectException.
		/// </summary>
		private void initMainForm(PackageNavigator navigator)
		{
			initMainForm();

			try
			{
				testSetup = new TestSetup(navigator);
			}
			catch( SystemException e )
				{ throw new PackageDataIncorrectException(e); }
		}

		public TestSetup TestSetup
		{
			get { return testSetup; }
			set { setTestSetup(value); }
		}

		/// <summary>
		/// Null is rejected, so once set the property cannot be cleared.
		/// </summary>
		private void setTestSetup(TestSetup setup)
		{
			if ( setup != null ){ testSetup = setup; }
			else { throw new ArgumentNullException(); }
		}

		/// <summary>
		/// Same sequence as SaveTo but into a rewound memory stream; the transporter is created
		/// before the stream is disposed.
		/// </summary>
		public PackageTransporter CreateTransporter()
		{
			PackageTransporter transporter = null;

			using( MemoryStream stream = new MemoryStream() )
			{

				buildMainForm();

				XmlImageGenerator generator = new XmlImageGenerator(stream, mainForm);

				generator.Generate();
				
				stream.Position = 0;
				
				transporter = new PackageTransporter(stream);
			}

			return transporter;

		}

		public void SaveTo(string fileName)
		{
			buildMainForm();

			XmlFileGenerator generator = new XmlFileGenerator(fileName, mainForm);

			generator.Generate();
		}

		/// <summary>
		/// Reading testSetup.Form rebuilds the setup's nested form, so this runs right before each
		/// serialization.
		/// </summary>
		private void buildMainForm()
		{
			TestSetupForm setupForm = null;

			if ( testSetup != null )
			{
				setupForm = testSetup.Form;
			}

			mainForm.Item = setupForm;
		}
	}
}
