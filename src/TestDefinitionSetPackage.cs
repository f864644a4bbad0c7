/*
 * Keeps a list of test definitions that can be loaded from a package and written back out as XML.
 * Loading reads each sta:TestDefinitionList/sta:TestDefinition node under the TestDefinitionSet
 * element into a TestDefinition, skipping nodes whose construction throws
 * TransportFunctionException, and rejects a set that ends up empty. Export first copies each
 * definition's form into the TestDefinitionSetForm held by the MainForm, then serializes the
 * MainForm either into memory for a PackageTransporter or into a file. A read-only view of the
 * list is built lazily and dropped whenever a definition is added.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Transport
{
	public class TestDefinitionSetPackage
	{
		/// <summary>
		/// Root object handed to the XML generators; its Item is testdefsetForm, linked in
		/// initMainForm.
		/// </summary>
		private MainForm mainForm;

		/// <summary>
		/// Same object as mainForm.Item; buildMainForm refreshes its TestDefinitionList before each
		/// export.
		/// </summary>
		private MainForm.TestDefinitionSetForm testdefsetForm;

		private TestDefinitionCollection testdefCollection;

		/// <summary>
		/// Cached read-only view; null means it is rebuilt on the next read of TestDefinitions.
		/// </summary>
		private TestDefinitionReadOnlyCollection testdefROCollection;
		#region Constructor
		/// <summary>
		/// Starts with an empty list; an export then leaves TestDefinitionList null.
		/// </summary>
		public TestDefinitionSetPackage()
		{
			initMainForm();
		}
		public TestDefinitionSetPackage( PackageTransporter transporter )
		{
			if ( transporter == null ){ throw new ArgumentNullException(); }

			PackageNavigator navigator = null;
			// A SystemException while opening the image or selecting the node becomes
			// PackageDataIncorrectException; a null navigator from a selection that found nothing
			// is reported as PackageNotFoundException below.
			try
			{
				navigator = createTestDefinitionSetPackageNavigator(transporter.CreateImageStream());
			}
			catch( SystemException e )
				{ throw new PackageDataIncorrectException(e); }
			
			if ( navigator == null )
				{ throw new PackageNotFoundException(); }

			initMainForm(navigator);
		}

		private PackageNavigator createTestDefinitionSetPackageNavigator(Stream stream)
		{
			PackageNavigator nav = new PackageNavigator(stream);

			// Absolute path from the document root; the result of Select is returned as is, and
			// the caller treats null as not found.
			nav = nav.Select("/sta:SdaData/sta:TestDefinitionSet");

			return nav;
		}

		public TestDefinitionSetPackage( PackageNavigator navigator )
		{
			if ( navigator == null ){ throw new ArgumentNullException(); }

			initMainForm(navigator);
		}

		/// <summary>
		/// Resets every field to an empty state; both loading paths call it before filling the
		/// collection.
		/// </summary>
		private void initMainForm()
		{
			MainForm.TestDefinitionSetForm testDefSetForm = new MainForm.TestDefinitionSetForm();

			testDefSetForm.TestDefinitionList = null;

			MainForm main = new MainForm();

			main.Item = testDefSetForm;

			this.mainForm = main;

			this.testdefsetForm = testDefSetForm;

			this.testdefCollection = new TestDefinitionCollection();

			this.testdefROCollection = null;
		}

		/// <summary>
		/// A SystemException while building definitions becomes PackageDataIncorrectException, and
		/// an empty result becomes PackageDataInsufficientException, so a package loaded from XML
		/// holds at least one definition.
		/// </summary>
		private void initMainForm(PackageNavigator navigator)
		{
			initMainForm();

			try
			{
				testdefCollection = createTestDefinitionCollection(navigator);
			}
			catch( SystemException e )
				{ throw new PackageDataIncorrectException(e); }

			if ( !verifyPackage() )
				{ throw new PackageDataInsufficientException(); }
			
		}

		/// <summary>
		/// True only when at least one definition was read.
		/// </summary>
		private bool verifyPackage()
		{
			bool res = true;

			if ( testdefCollection.Count == 0 )
				{ res = false; }			

			return res;
		}
#endregion
#region Test Definition Methods
		/// <summary>
		/// The first read after construction or after AddDefinition creates a new view of the
		/// current collection; later reads return the same view.
		/// </summary>
		public TestDefinitionReadOnlyCollection TestDefinitions
		{
			get
			{
				if ( testdefROCollection == null )
					{ return testdefROCollection = new TestDefinitionReadOnlyCollection(testDefinitions); }

				return testdefROCollection;
			}
		}

		private TestDefinitionCollection testDefinitions
		{
			get { return testdefCollection; }
		}

		private void resetTestDefinitions()
		{
			this.testdefROCollection = null;
		}

		/// <summary>
		/// Adds with no null or duplicate check here, then drops the cached view so the next
		/// TestDefinitions read builds a fresh one.
		/// </summary>
		public TestDefinition AddDefinition(TestDefinition testdef)
		{
			testDefinitions.Add(testdef);

			resetTestDefinitions();

			return testdef;
		}

		/// <summary>
		/// Passes a null description.
		/// </summary>
		public TestDefinition AddDefinition(string name)
		{	return AddDefinition(name, null); }

		public TestDefinition AddDefinition(string name, string description)
		{
			TestDefinition testdef = new TestDefinition(name, description);

			return AddDefinition(testdef);
		}
#endregion
#region Export/Import methods
		/// <summary>
		/// Serializes into a memory stream, rewinds it to position 0 so reading starts at the
		/// beginning, and creates the transporter while the stream is still open, before the using
		/// block disposes it.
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

		/// <summary>
		/// FileMode.Create in XmlFileGenerator replaces an existing file with the same XML that
		/// CreateTransporter produces.
		/// </summary>
		public void SaveTo(string fileName)
		{
			buildMainForm();

			XmlFileGenerator generator = new XmlFileGenerator(fileName, mainForm);

			generator.Generate();
		}

		/// <summary>
		/// Runs before each export so the serialized form reflects the current definitions.
		/// </summary>
		private void buildMainForm()
		{
			testdefsetForm.TestDefinitionList = createTestDefinitionFormArray(testdefCollection);
		}
		/// <summary>
		/// Returns null for a null or empty collection; otherwise one form per definition in
		/// collection order, e.g. three definitions give a three-element array.
		/// </summary>
		private TestDefinitionForm[] createTestDefinitionFormArray(TestDefinitionCollection testdefc)
		{
			TestDefinitionForm[] testdeffArray = null;

			if ( testdefc != null && testdefc.Count > 0 )
			{
				testdeffArray = new TestDefinitionForm[testdefc.Count];

				for( int index=0 ; index<testdefc.Count ; index++ )
				{
					testdeffArray[index] = testdefc[index].Form;
				}
			}

			return testdeffArray;
		}
		private TestDefinitionCollection createTestDefinitionCollection(PackageNavigator navigator)
		{
			TestDefinitionCollection testdefCollection;

			testdefCollection = new TestDefinitionCollection();

			// Starts from the first selected node and advances through GetNext on the parent
			// navigator until it returns null.
			for(
				PackageNavigator node = navigator.Select("sta:TestDefinitionList/sta:TestDefinition");
				node != null;
				node = navigator.GetNext()
			)
			{
				// A definition that fails with TransportFunctionException is dropped and the rest
				// still load; other exceptions propagate to initMainForm.
				try
				{
					testdefCollection.Add(new TestDefinition(node));
				}
				catch( TransportFunctionException )
					{   /* do nothing */   }
			}

			return testdefCollection;
		}
#endregion
	}

}
