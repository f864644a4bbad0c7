/*
 * Round-trips test definition sets through a transporter and checks what a definition keeps: its
 * texts, categories, properties, test and DUT parameter definitions, analysis setup, and a program
 * procedure with nested instructions and plugin data. Further tests cover a definition with no
 * procedure and vector blockades placed among parameter definitions.
 */
using Agilent.B1500.Transport;
using Xunit;

public class TestDefinitionSetPackageTests
{
	/// <summary>
	/// Rebuilds the package purely from its transporter image, so every check sees only what went
	/// through the image.
	/// </summary>
	static TestDefinitionSetPackage RoundTrip(TestDefinitionSetPackage package)
	{
		return new TestDefinitionSetPackage(package.CreateTransporter());
	}

	[Fact]
	public void DefinitionKeepsEverythingItHolds()
	{
		TestDefinitionSetPackage package = new TestDefinitionSetPackage();
		// ReadOnly is passed in and read back as the string "true", not as a bool.
		TestDefinition definition = new TestDefinition("Vth", "threshold", "key", "true");
		package.AddDefinition(definition);
		// AddCategory and AddTestParameterDefinition return the new item, so properties can be
		// chained onto it.
		definition.AddCategory("Mosfet", "field effect").AddProperty("Order", 0, 2);
		definition.AddProperty("Author", 0, "kim");
		definition.AddTestParameterDefinition("Idref", "Double", "reference current").AddProperty("Unit", 0, "A");
		definition.AddDutParameterDefinition("Width", "Double");
		definition.AnalysisSetup = new AnalysisSetup();
		definition.AnalysisSetup.AddParameter("Fit", 0, true);
		definition.Procedure = new ProgramProcedure();
		// Instructions can hold instructions: the loop gets a child Run instruction, and it is
		// commented out to check that this flag survives.
		ProgramInstruction loop = definition.Procedure.AddInstruction("Loop", "For");
		loop.CommentOut = true;
		loop.AddProperty("Count", 0, 3);
		loop.AddVariableDefinition("i", "Integer");
		PrimitiveTestSetup primitive = new PrimitiveTestSetup("IdVg");
		primitive.AddTestParameter("Vstart", 0, 0.5);
		// Plugin data that wraps a whole TestSetup is read back by GetData into a ref of that
		// type, then unwrapped again with GetSetup.
		loop.AddInstruction("Run").PluginData = new PluginData("Test", new TestSetup("Sweep", primitive));
		GenericSetup generic = new GenericSetup("Bias", "bias title");
		generic.AddParameter("Vdd", 0, 3.3);
		// A second plugin carries a GenericSetup, so both kinds of plugin payload are covered.
		definition.Procedure.AddInstruction("Plugin").PluginData = new PluginData("Generic", generic);

		TestDefinition read = RoundTrip(package).TestDefinitions[0];

		Assert.Equal("Vth", read.Name);
		Assert.Equal("threshold", read.Description);
		Assert.Equal("key", read.Password);
		Assert.Equal("true", read.ReadOnly);
		Assert.Equal("field effect", read.Categories[0].Description);
		Assert.Equal(2, read.Categories[0].Properties[0].GetValue());
		Assert.Equal("kim", read.Properties[0].GetValue());
		Assert.Equal("reference current", read.TestParameterDefinitions[0].Description);
		Assert.Equal("A", read.TestParameterDefinitions[0].Properties[0].GetValue());
		Assert.Equal("Width", read.DutParameterDefinitions[0].Name);
		Assert.Equal(true, read.AnalysisSetup.Parameters[0].GetValue());
		Assert.Equal(2, read.Procedure.Instructions.Count);
		ProgramInstruction readLoop = read.Procedure.Instructions[0];
		Assert.Equal("For", readLoop.Subtype);
		Assert.True(readLoop.CommentOut);
		Assert.Equal(3, readLoop.Properties[0].GetValue());
		Assert.Equal("Integer", readLoop.Variables[0].Type);
		TestSetup setup = null;
		readLoop.Instructions[0].PluginData.GetData(ref setup);
		PrimitiveTestSetup readPrimitive = null;
		setup.GetSetup(ref readPrimitive);
		Assert.Equal(0.5, readPrimitive.TestParameters[0].GetValue());
		GenericSetup readGeneric = null;
		read.Procedure.Instructions[1].PluginData.GetData(ref readGeneric);
		Assert.Equal("Generic", read.Procedure.Instructions[1].PluginData.Type);
		Assert.Equal("bias title", readGeneric.Title);
		Assert.Equal(3.3, readGeneric.Parameters[0].GetValue());
	}

	[Fact]
	public void DefinitionWithoutProcedureIsRead()
	{
		TestDefinitionSetPackage package = new TestDefinitionSetPackage();
		package.AddDefinition("Empty");

		TestDefinition read = RoundTrip(package).TestDefinitions[0];

		Assert.Equal("Empty", read.Name);
		// With no procedure added, Procedure reads back as null rather than as an empty procedure.
		Assert.Null(read.Procedure);
	}

	[Fact]
	public void VectorBlockadesKeepTheirPlace()
	{
		TestDefinitionSetPackage package = new TestDefinitionSetPackage();
		TestDefinition definition = package.AddDefinition("Blocks");
		definition.AddTestParameterDefinition("A", "Double");
		// A blockade made by CreateVectorBlockade sits between A and B and must read back at the
		// same index.
		definition.AddTestParameterDefinition(ParameterDefinition.CreateVectorBlockade());
		definition.AddTestParameterDefinition("B", "Double");
		definition.AddDutParameterDefinition(ParameterDefinition.CreateVectorBlockade());

		TestDefinition read = RoundTrip(package).TestDefinitions[0];

		Assert.Equal(3, read.TestParameterDefinitions.Count);
		Assert.Equal("A", read.TestParameterDefinitions[0].Name);
		Assert.True(read.TestParameterDefinitions[1].IsKnownBlockade);
		Assert.Equal("B", read.TestParameterDefinitions[2].Name);
		Assert.True(read.DutParameterDefinitions[0].IsKnownBlockade);
	}
}
