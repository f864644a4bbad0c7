/*
 * Round-trips test setups through TestSetupPackage and checks that each setup kind keeps its
 * content: primitive setups with test parameters, application setups with library, affiliation,
 * parameters and terminals, and tracer setups whose parameter set holds elements, collections and
 * a nested set. A tracer setup is also packaged again after being read, and a saved file is
 * searched with the test setup path.
 */
using System.IO;
using Agilent.B1500.Transport;
using Xunit;

public class TestSetupPackageTests
{
	/// <summary>
	/// Packages the setup, builds a transporter, reads a new package from it and returns only its
	/// test setup.
	/// </summary>
	static TestSetup RoundTrip(TestSetup setup)
	{
		return new TestSetupPackage(new TestSetupPackage(setup).CreateTransporter()).TestSetup;
	}

	[Fact]
	public void PrimitiveSetupKeepsItsTestParameters()
	{
		PrimitiveTestSetup setup = new PrimitiveTestSetup("IdVg");
		setup.AddTestParameter("Vstart", 0, -1.0);
		// The second parameter must read back as the int 101; a double would not compare equal to
		// the boxed int.
		setup.AddTestParameter("Steps", 1, 101);

		TestSetup read = RoundTrip(new TestSetup("Sweep", setup));

		PrimitiveTestSetup primitive = null;
		read.GetSetup(ref primitive);
		Assert.Equal("Sweep", read.Title);
		Assert.Equal("IdVg", primitive.Name);
		Assert.Equal(2, primitive.TestParameters.Count);
		Assert.Equal(-1.0, primitive.TestParameters[0].GetValue());
		Assert.Equal(101, primitive.TestParameters[1].GetValue());
	}

	[Fact]
	public void ApplicationSetupKeepsParametersAndTerminals()
	{
		ApplicationTestSetup setup = new ApplicationTestSetup("Vth");
		setup.Library = "Mosfet";
		setup.Affiliation = Affiliation.Local;
		setup.AddTestParameter("Idref", 0, 1e-6);
		setup.AddDutParameter("Polarity", 0, "N");
		// A terminal takes its ports as an array, and their order is checked through the second
		// port.
		setup.AddTerminal("Gate", new string[] { "SMU1", "SMU2" });

		TestSetup read = RoundTrip(new TestSetup("Threshold", setup));

		ApplicationTestSetup application = null;
		read.GetSetup(ref application);
		Assert.Equal("Vth", application.Name);
		Assert.Equal("Mosfet", application.Library);
		Assert.Equal(Affiliation.Local, application.Affiliation);
		Assert.Equal(1e-6, application.TestParameters[0].GetValue());
		Assert.Equal("N", application.DutParameters[0].GetValue());
		Assert.Equal("Gate", application.Terminals[0].Name);
		Assert.Equal(2, application.Terminals[0].Ports.Count);
		Assert.Equal("SMU2", application.Terminals[0].Ports[1]);
	}

	static TestSetup CreateTracerSetup()
	{
		TracerTestSetup tracer = new TracerTestSetup("Curve");
		// Tracer parameters are reached through writer handles that Get fills by name into a ref
		// of the requested interface; each handle then writes its value with a textizer.
		IElementWriter<double> vmax = null;
		tracer.ParameterSet.Get<double>("Vmax", ref vmax);
		vmax.Write(new DoubleTextizer(), 20.0);
		ICollectionWriter steps = null;
		tracer.ParameterSet.Get("Steps", ref steps);
		steps.Write(new IntTextizer(), new int[] { 1, 2, 5 });
		ICollectionWriter limits = null;
		tracer.ParameterSet.Get("Limits", ref limits);
		limits.Write(new DoubleTextizer(), new double[] { 0.1 });
		ISetWriter range = null;
		limits.Get("Range", ref range);
		ISetWriter sweep = null;
		// Sweep is a nested set, so it is fetched as a set writer first and then asked for its own
		// element.
		tracer.ParameterSet.Get("Sweep", ref sweep);
		IElementWriter<string> mode = null;
		sweep.Get<string>("Mode", ref mode);
		mode.Write(new StringTextizer(), "Linear");
		return new TestSetup("Tracer", tracer);
	}

	static void AssertTracerSetup(TestSetup read)
	{
		TracerTestSetup tracer = null;
		read.GetSetup(ref tracer);
		Assert.Equal("Curve", tracer.Name);
		// On the read side the same names give reader handles, and each reads with the parser that
		// matches the textizer used when writing.
		IElementReader<double> vmax = null;
		tracer.ParameterSet.Get<double>("Vmax", ref vmax);
		Assert.Equal(20.0, vmax.Read(new DoubleParser()));
		ICollectionReader steps = null;
		tracer.ParameterSet.Get("Steps", ref steps);
		int[] values = null;
		// Read fills the ref array with the stored items, here three, which agrees with ItemCount.
		steps.Read(new IntParser(), ref values);
		Assert.Equal(new int[] { 1, 2, 5 }, values);
		Assert.Equal(3, steps.ItemCount);
		ICollectionReader limits = null;
		tracer.ParameterSet.Get("Limits", ref limits);
		double[] limitValues = null;
		limits.Read(new DoubleParser(), ref limitValues);
		Assert.Equal(new double[] { 0.1 }, limitValues);
		ISetReader sweep = null;
		tracer.ParameterSet.Get("Sweep", ref sweep);
		IElementReader<string> mode = null;
		sweep.Get<string>("Mode", ref mode);
		Assert.Equal("Linear", mode.Read(new StringParser()));
	}

	[Fact]
	public void TracerSetupKeepsElementsCollectionAndNestedSet()
	{
		AssertTracerSetup(RoundTrip(CreateTracerSetup()));
	}

	[Fact]
	public void TracerSetupReadFromPackageIsWrittenAgain()
	{
		// Going round twice checks that a setup loaded from a package, and not only one built in
		// code, can be packaged again.
		AssertTracerSetup(RoundTrip(RoundTrip(CreateTracerSetup())));
	}

	[Fact]
	public void TestSetupPathFindsTheSavedSetup()
	{
		string file = Path.GetTempFileName();
		try
		{
			new TestSetupPackage(CreateTracerSetup()).SaveTo(file);

			// Select with TestSetupPath on the saved file must land on the element named
			// TestSetupName.
			PackageNavigator setup = new PackageNavigator(file).Select(MainForm.TestSetupPath);

			Assert.NotNull(setup);
			Assert.Equal(MainForm.TestSetupName, setup.LocalName);
		}
		finally
		{
			File.Delete(file);
		}
	}
}
