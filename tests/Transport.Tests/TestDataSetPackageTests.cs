/*
 * Round-trips a set of two test data entries, each with a setup, metadata, an analysis setup and
 * one data vector, and reads the set back both whole and one entry at a time. CreateTestData and
 * AssertTestData are a matched pair keyed by name and first value, so the two entries can be told
 * apart.
 */
using System.Collections.Generic;
using Agilent.B1500.Transport;
using Agilent.B1500.Transport.ServiceInterface;
using Xunit;

public class TestDataSetPackageTests
{
	static TestData CreateTestData(string name, double first)
	{
		PrimitiveTestSetup setup = new PrimitiveTestSetup(name);
		setup.AddTestParameter("Vstart", 0, first);
		MetaData meta = new MetaData();
		meta.AddParameter("Operator", 0, "kim");
		AnalysisSetup analysis = new AnalysisSetup();
		analysis.AddParameter("Fit", 0, name);
		MeasurementData data = new MeasurementData(meta, analysis);
		DataVector vector = data.AddDataVector("Id", 2, 1, "A");
		vector.AddData(first);
		// AddData returns the new data point, so only the second point gets a parameter and the
		// first has none.
		vector.AddData(first * 2).AddParameter("Vg", 0, 1.5);
		return new TestData(new TestSetup(name + " title", setup), data);
	}

	static void AssertTestData(TestData read, string name, double first)
	{
		Assert.Equal(name + " title", read.TestSetup.Title);
		PrimitiveTestSetup setup = null;
		read.TestSetup.GetSetup(ref setup);
		Assert.Equal(name, setup.Name);
		Assert.Equal(first, setup.TestParameters[0].GetValue());
		Assert.Equal("kim", read.MeasurementData.MetaData.Parameters[0].GetValue());
		Assert.Equal(name, read.MeasurementData.AnalysisSetup.Parameters[0].GetValue());
		DataVector vector = read.MeasurementData.DataVectors[0];
		Assert.Equal("Id", vector.Name);
		Assert.Equal(2, vector.Dimension1);
		Assert.Equal("A", vector.PhysicalUnit);
		Assert.Equal(2, vector.Data.Count);
		// Values are compared exactly, so stored doubles must round-trip without loss.
		Assert.Equal(first, vector.Data[0].Value);
		Assert.Equal(first * 2, vector.Data[1].Value);
		Assert.Equal(1.5, vector.Data[1].Parameters[0].GetValue());
	}

	static PackageTransporter CreateTransporter()
	{
		TestDataSetPackage package = new TestDataSetPackage();
		package.AddTestData(CreateTestData("IdVg", 0.001));
		package.AddTestData(CreateTestData("IdVd", 0.002));
		return package.CreateTransporter();
	}

	[Fact]
	public void ReadsBackWhole()
	{
		TestDataSetPackage read = new TestDataSetPackage(CreateTransporter());

		Assert.Equal(2, read.TestData.Count);
		AssertTestData(read.TestData[0], "IdVg", 0.001);
		AssertTestData(read.TestData[1], "IdVd", 0.002);
	}

	[Fact]
	public void StreamsEachTestData()
	{
		// With false, the constructor leaves TestData empty, and EnumerateTestData instead hands
		// each entry to the callback in order.
		TestDataSetPackage read = new TestDataSetPackage(CreateTransporter(), false);
		List<TestData> seen = new List<TestData>();

		read.EnumerateTestData(seen.Add);

		Assert.Equal(2, seen.Count);
		AssertTestData(seen[0], "IdVg", 0.001);
		AssertTestData(seen[1], "IdVd", 0.002);
		// Enumerating does not fill the TestData list either.
		Assert.Empty(read.TestData);
	}
}
