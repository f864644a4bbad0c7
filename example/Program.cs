/*
 * Builds a test data set package in memory holding one primitive test setup and one three-point
 * measurement vector. It writes the package to testdata.xml inside the folder named by the single
 * argument. It then reopens that file through PackageFinder and prints the form version, the setup
 * title and name, and the vector's name, unit and values.
 */
using System;
using System.IO;
using Agilent.B1500.Transport;

/// <summary>
/// Saves a small test data set package in the given folder and reads it back.
/// </summary>
class Program
{
	static int Main(string[] args)
	{
		if ( args.Length != 1 )
		{
			Console.WriteLine("usage: dotnet run --project example -- <folder>");
			return 1;
		}

		PrimitiveTestSetup setup = new PrimitiveTestSetup("IdVg");
		setup.AddTestParameter("Vstart", 0, 0.0);
		MetaData meta = new MetaData();
		meta.AddParameter("Operator", 0, "kim");
		MeasurementData data = new MeasurementData(meta);
		DataVector vector = data.AddDataVector("Id", 3, 1, "A");
		vector.AddData(1.0e-6);
		vector.AddData(2.5e-6);
		vector.AddData(4.0e-6);

		TestDataSetPackage package = new TestDataSetPackage();
		package.AddPrimitiveTestData(data, setup, "Id-Vg sweep");
		string file = Path.Combine(args[0], "testdata.xml");
		package.SaveTo(file);

		PackageFinder finder = new PackageFinder(file);
		TestData read = finder.TestDataSetPackage.TestData[0];
		PrimitiveTestSetup readSetup = null;
		// readSetup is passed by ref so that GetSetup can assign the setup it holds; it is read
		// only after this call.
		read.TestSetup.GetSetup(ref readSetup);
		DataVector readVector = read.MeasurementData.DataVectors[0];

		Console.WriteLine("{0}: version {1}", file, finder.Version);
		Console.WriteLine("setup: {0} ({1})", read.TestSetup.Title, readSetup.Name);
		Console.Write("vector: {0} [{1}]:", readVector.Name, readVector.PhysicalUnit);
		foreach ( Data value in readVector.Data )
			{ Console.Write(" {0}", value.Value); }
		Console.WriteLine();
		return 0;
	}
}
