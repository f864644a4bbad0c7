/*
 * Saves one package of each of four kinds to a file and checks that PackageFinder, given that
 * file, exposes the matching package and leaves the other kinds null.
 */
using System;
using System.IO;
using Agilent.B1500.Transport;
using Xunit;

public class PackageFinderTests
{
	/// <summary>
	/// The file is deleted as soon as the finder is built, so the assertions only pass if the
	/// finder reads everything it needs in its constructor.
	/// </summary>
	static PackageFinder SaveAndFind(Action<string> save)
	{
		string file = Path.GetTempFileName();
		try
		{
			save(file);
			return new PackageFinder(file);
		}
		finally
		{
			File.Delete(file);
		}
	}

	[Fact]
	public void FindsTheKindOfPackageSaved()
	{
		DutParameterSetPackage dut = new DutParameterSetPackage("Lot7");
		dut.AddParameter("Count", 0, 1);
		TestDataSetPackage data = new TestDataSetPackage();
		data.AddPrimitiveTestData(new MeasurementData(new MetaData()), new PrimitiveTestSetup("IdVg"), "Sweep");
		OnHandSetupListPackage list = new OnHandSetupListPackage();
		list.AddPrimitiveTestSetup(new PrimitiveTestSetup("IdVg"), "Sweep", "F1", "Lab");
		TestDefinitionSetPackage definitions = new TestDefinitionSetPackage();
		definitions.AddDefinition("Vth");

		PackageFinder dutFinder = SaveAndFind(dut.SaveTo);
		PackageFinder dataFinder = SaveAndFind(data.SaveTo);
		PackageFinder listFinder = SaveAndFind(list.SaveTo);
		PackageFinder definitionFinder = SaveAndFind(definitions.SaveTo);

		// Version is taken from the saved file and must equal the form version that the packages
		// write.
		Assert.Equal(MainForm.FormVersion, dutFinder.Version);
		Assert.Equal("Lot7", dutFinder.DutParameterSetPackage.Name);
		Assert.Null(dutFinder.TestDataSetPackage);
		Assert.Null(dutFinder.OnHandSetupListPackage);
		Assert.Null(dutFinder.TestDefinitionSetPackage);
		Assert.Equal("Sweep", dataFinder.TestDataSetPackage.TestData[0].TestSetup.Title);
		Assert.Null(dataFinder.DutParameterSetPackage);
		Assert.Equal("Lab", listFinder.OnHandSetupListPackage.Groups[0].Name);
		Assert.Equal("Vth", definitionFinder.TestDefinitionSetPackage.TestDefinitions[0].Name);
	}
}
