using Agilent.B1500.Transport.ServiceInterface;
using Agilent.B1500.InterOpModels;
using System;
using System.IO;

namespace Agilent.B1500.Transport
{
	/// <summary>
	/// TestDataSetPackage class
	/// </summary>
	public class TestDataSetPackage
	{
		/// <summary>
		/// The serialized root; its TestDataSetForm item is filled from the collection only when
		/// saving.
		/// </summary>
		private MainForm				mainForm;
		private MainForm.TestDataSetForm	tdatasetForm;

		private TestDataCollection		tdataCollection;
		private TestDataReadOnlyCollection	tdataROCollection;

		/// <summary>
		/// Set only when built with build=false; EnumerateTestData reads from it, and it is null in
		/// every other case.
		/// </summary>
		private PackageStreamNavigator		streamNavigator;

		/// <summary>
		/// Constructor
		/// </summary>
		public TestDataSetPackage()
		{
			initMainForm();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="transporter">A PackageTransporter</param>
		/// <remarks><para>The TransportFunctionException (or a derived exception) is thrown from
		/// the PackageTransporter methods (e.g. createImageStream()) called in this method.</para>
		/// </remarks>
		public TestDataSetPackage(PackageTransporter transporter, bool build = true)
		{
			if (transporter != null)
			{
				// Cleared before the image stream is opened so a failed construction leaves no
				// navigator behind.
				streamNavigator = null;

				PackageStreamNavigator navigator = null;
				try {
					navigator = createPackageStreamNavigator(transporter.CreateImageStream());
				}
				catch (System.SystemException ex)
				{
					throw new PackageDataIncorrectException(ex);
				}

				// A null navigator means no TestDataSet element was found in the stream.
				if (navigator != null)
				{
					// With build=false nothing is read now: the collection stays empty and entries
					// are later streamed one at a time through EnumerateTestData.
					if (build)
						initMainForm(navigator);
					else
					{
						// initMainForm clears streamNavigator, so it must run before the navigator
						// is stored.
						initMainForm();
						streamNavigator = navigator;
					}
				}
				else
					throw new PackageNotFoundException();
			}
			else
				throw new ArgumentNullException();
		}

		private PackageNavigator createTestDataSetPackageNavigator(Stream stream)
		{
			PackageNavigator navigator = new PackageNavigator(stream);
			// Positions the navigator on the TestDataSet element under the SdaData root; the
			// result may be null if no such element exists.
			navigator = navigator.Select("/sta:SdaData/sta:TestDataSet");
			return navigator;
		}

		private PackageStreamNavigator createPackageStreamNavigator(Stream stream)
		{
			PackageStreamNavigator navigator = new PackageStreamNavigator(stream);
			// Returns null instead of a navigator that is not on a TestDataSet element, which the
			// constructor reports as PackageNotFoundException.
			return (navigator.MoveToElement("TestDataSet") ? navigator : null);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="navigator">PackageNavigator</param>
		/// <remarks><para>The TransportFunctionException (or a derived exception) is thrown from
		/// the PackageNavigator methods (e.g. Select()) called in this constructor.</para>
		/// </remarks>
		public TestDataSetPackage(PackageNavigator navigator)
		{
			if (navigator != null)
				initMainForm(navigator);
			else
				throw new ArgumentNullException();
		}

		/// <summary>
		/// Resets every field to an empty state; the other initMainForm overloads call it first and
		/// then fill the collection.
		/// </summary>
		private void initMainForm()
		{
			tdatasetForm								= new MainForm.TestDataSetForm();
			tdatasetForm.TestDataList					= null;

			mainForm									= new MainForm();
			mainForm.Item								= tdatasetForm;

			tdataCollection								= new TestDataCollection();
			tdataROCollection							= null;

			streamNavigator								= null;
		}

		private void initMainForm(PackageNavigator navigator)
		{
			initMainForm();

			try {
				// Replaces the empty collection created by initMainForm().
				tdataCollection							= createTestDataCollection(navigator);
			}
			catch (System.SystemException ex)
			{
				throw new PackageDataIncorrectException(ex);
			}

			// A package that yields no readable TestData entry is rejected, including one whose
			// entries were all skipped as unreadable.
			if (!verifyPackage())
				throw new PackageDataInsufficientException();
		}

		private void initMainForm(PackageStreamNavigator navigator)
		{
			initMainForm();

			try {
				tdataCollection							= createTestDataCollection(navigator);
			}
			catch (System.SystemException ex)
			{
				throw new PackageDataIncorrectException(ex);
			}

			// Same rule as the navigator overload: zero readable entries throws
			// PackageDataInsufficientException.
			if (!verifyPackage())
				throw new PackageDataInsufficientException();
		}

		private bool verifyPackage()
		{
			bool result			= true;

			if (tdataCollection.Count == 0)
				result			= false;

			return result;
		}

		/// <summary>
		/// Gets the TestDataReadOnlyCollection
		/// </summary>
		public TestDataReadOnlyCollection	TestData
		{
			// The read-only view is a snapshot built on first access; each mutating method nulls
			// it so the next access rebuilds it.
			get {
				return (tdataROCollection == null ?
							tdataROCollection	= new TestDataReadOnlyCollection(testData) :
							tdataROCollection);
			}
		}

		private TestDataCollection		testData
		{
			get { return tdataCollection; }
		}

		/// <summary>
		/// Call after every change to tdataCollection, or TestData keeps returning the old
		/// snapshot.
		/// </summary>
		private void	resetTestData()
		{
			tdataROCollection				= null;
		}

		/// <summary>
		/// Inserts the TestData at the specified index
		/// </summary>
		/// <param name="index">The zero-based index where the TestCondition is inserted</param>
		/// <param name="tData">The TestData to insert</param>
		/// <returns>The TestData</returns>
		public TestData	InsertTestData(int index, TestData tData)
		{
			testData.Insert(index, tData);
			resetTestData();
			return tData;
		}

		/// <summary>
		/// Adds the TestData
		/// </summary>
		/// <param name="tData">The TestData to add</param>
		/// <returns>The TestData</returns>
		public TestData	AddTestData(TestData tData)
		{
			testData.Add(tData);
			resetTestData();
			return tData;
		}

		/// <summary>
		/// Adds the TestData
		/// </summary>
		/// <param name="data">The MeasurementData associated with the TestSetup</param>
		/// <param name="setup">The TestSetup</param>
		/// <returns>The TestData</returns>
		public TestData	AddTestData(MeasurementData data, TestSetup setup)
		{
			TestData	tData		= new TestData(setup, data);
			return AddTestData(tData);
		}

		/// <summary>
		/// Adds the TestData
		/// </summary>
		/// <param name="data">The MeasurementData associated with the PrimitiveTestSetup</param>
		/// <param name="setup">The PrimitiveTestSetup</param>
		/// <param name="title">The title of the PrimitiveTestSetup to create the TestSetup</param>
		/// <returns>The TestData</returns>
		public TestData	AddPrimitiveTestData(MeasurementData data, PrimitiveTestSetup setup, string title)
		{
			TestSetup	tSetup		= new TestSetup(title, setup);
			return AddTestData(data, tSetup);
		}

		/// <summary>
		/// Adds the TestData
		/// </summary>
		/// <param name="data">The MeasurementData associated with the ApplicationTestSetup</param>
		/// <param name="setup">The ApplicationTestSetup</param>
		/// <param name="title">The title of the ApplicationTestSetup to create the TestSetup</param>
		/// <returns>The TestData</returns>
		public TestData	AddApplicationTestData(MeasurementData data, ApplicationTestSetup setup, string title)
		{
			TestSetup	tSetup		= new TestSetup(title, setup);
			return AddTestData(data, tSetup);
		}

		/// <summary>
		/// Creates the PackageTransporter
		/// </summary>
		/// <returns>The PackageTransporter</returns>
		/// <remarks><para>The mainForm data are saved as the XML image to the file.
		/// Then the transporter is created from the file.</para>
		/// <para>No exception is thrown so far.</para>
		/// </remarks>
		public PackageTransporter	CreateTransporter()
		{
			PackageTransporter	transporter	= null;

			// A temporary file receives the XML image, then is reopened read-only to feed the
			// transporter.
			using (AutoFileStream stream = new AutoFileStream(Path.GetTempFileName(), FileMode.Open, FileAccess.ReadWrite))
			{
				// TestDataList is filled from the collection only here and in SaveTo, so edits are
				// picked up only at save time.
				buildMainForm();
				XmlImageGenerator	gen		= new XmlImageGenerator(stream, mainForm);
				gen.Generate();
				// Rewinds so the transporter reads the image from the start.
				stream.Position				= 0;
				transporter					= new PackageTransporter(stream.Renew(FileMode.Open, FileAccess.Read));
			}

			return transporter;
		}

		/// <summary>
		/// Saves the Package to the file
		/// </summary>
		/// <param name="fileName">The output file name</param>
		/// <remarks><para>The mainForm data are saved as the XML image to the file.</para>
		/// <para>No exception is thrown so far.</para>
		/// </remarks>
		public void	SaveTo(string fileName)
		{
			buildMainForm();
			XmlFileGenerator	gen		= new XmlFileGenerator(fileName, mainForm);
			gen.Generate();
		}

		private void	buildMainForm()
		{
			tdatasetForm.TestDataList				= createTestDataFormArray(tdataCollection);
		}

		/// <summary>
		/// Returns null, not an empty array, for a null or empty collection, so the serializer
		/// writes no TestDataList element.
		/// </summary>
		private TestDataForm[]	createTestDataFormArray(TestDataCollection datac)
		{
			TestDataForm[]		tdataForms			= null;

			if ((datac != null) && (datac.Count > 0))
			{
				tdataForms	= new TestDataForm[datac.Count];

				for (int i = 0; i < datac.Count; i++)
					tdataForms[i]				= datac[i].Form;
			}

			return tdataForms;
		}

		private TestDataCollection	createTestDataCollection(PackageNavigator navigator)
		{
			TestDataCollection	tdatac			= new TestDataCollection();

			// Select returns the first match and GetNext advances on the parent navigator; the
			// loop stops when either returns null.
			for (PackageNavigator tdataNavigator = navigator.Select("sta:TestDataList/sta:TestData");
										tdataNavigator != null;
									tdataNavigator = navigator.GetNext())
			{
				// An entry that throws TransportFunctionException is skipped and the rest are
				// still read.
				try {
					tdatac.Add(new TestData(tdataNavigator));
				}
				catch (TransportFunctionException)
				{
					// Nothing to do
				}
			}

			return tdatac;
		}

		private TestDataCollection	createTestDataCollection(PackageStreamNavigator navigator)
		{
			TestDataCollection	tdatac			= new TestDataCollection();

			// Walks child elements of TestDataList and keeps only those named TestData.
			while (navigator.MoveToNextInnerElement("TestDataList"))
			{
				if (navigator.LocalName == "TestData")
				{
					try {
						tdatac.Add(new TestData(navigator));
					}
					catch (TransportFunctionException)
					{
						// Nothing to do
					}
				}
			}

			return tdatac;
		}

		/// <summary>
		/// Receives each TestData as it is read from the stream during EnumerateTestData.
		/// </summary>
		public delegate void	TestDataCallbackDelegate(TestData td);

		/// <summary>
		/// Enumerates TestData contained in the TestDataSetPackage
		/// </summary>
		/// <param name="callback">The callback function</param>
		public void EnumerateTestData(TestDataCallbackDelegate callback)
		{
			// Does nothing unless the package was built with build=false; the stream is consumed
			// as it is read, so a second call yields no further entries.
			if (streamNavigator == null)
				return;

			if (callback == null)
				return;

			while (streamNavigator.MoveToNextInnerElement("TestDataList"))
			{
				// Child elements with other names are skipped.
				if (streamNavigator.LocalName == "TestData")
				{
					try
					{
						TestData	td = new TestData(streamNavigator);
						// An exception from the callback is also swallowed here if it is a
						// TransportFunctionException, and enumeration continues.
						callback(td);
					}
					catch (TransportFunctionException)
					{
						// Nothing to do
					}
				}
			}
		}
	}
}
