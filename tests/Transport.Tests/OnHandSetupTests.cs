/*
 * Checks that on-hand setup lists and single on-hand setups survive a transporter round trip.
 * CreateTestSetup and AssertTestSetup are a matched pair: one wraps a primitive setup holding one
 * test parameter under a title, and the other unwraps it and checks both. A further case reads a
 * bare test setup package as an on-hand setup.
 */
using Agilent.B1500.Transport;
using Xunit;

public class OnHandSetupTests
{
	static TestSetup CreateTestSetup(string title)
	{
		PrimitiveTestSetup setup = new PrimitiveTestSetup("IdVg");
		setup.AddTestParameter("Vstart", 0, 0.5);
		return new TestSetup(title, setup);
	}

	static void AssertTestSetup(TestSetup read, string title)
	{
		PrimitiveTestSetup setup = null;
		// GetSetup fills the ref argument with the wrapped primitive setup.
		read.GetSetup(ref setup);
		Assert.Equal(title, read.Title);
		Assert.Equal(0.5, setup.TestParameters[0].GetValue());
	}

	[Fact]
	public void ListKeepsGroupsAndSetups()
	{
		OnHandSetupListPackage package = new OnHandSetupListPackage();
		OnHandSetupGroup lab = package.AddGroup("Lab");
		lab.Password = "secret";
		lab.ReadOnly = true;
		lab.AddSetup(new OnHandSetup(CreateTestSetup("Sweep"), "F1", true, 3));
		package.AddPrimitiveTestSetup(new PrimitiveTestSetup("IdVd"), "Output", "F2", "Line");

		OnHandSetupListPackage read = new OnHandSetupListPackage(package.CreateTransporter());

		Assert.Equal(2, read.Groups.Count);
		OnHandSetupGroup readLab = read.Groups["Lab"];
		Assert.Equal("secret", readLab.Password);
		Assert.True(readLab.ReadOnly);
		OnHandSetup setup = readLab.Setups[0];
		Assert.Equal("F1", setup.Softkey);
		Assert.True(setup.Subjected);
		Assert.Equal(3, setup.Repeat);
		AssertTestSetup(setup.TestSetup, "Sweep");
		// A group made implicitly by AddPrimitiveTestSetup reads back as not read-only, with an
		// empty password and a repeat of one.
		OnHandSetupGroup line = read.Groups["Line"];
		Assert.False(line.ReadOnly);
		Assert.Equal("", line.Password);
		Assert.Equal("F2", line.Setups[0].Softkey);
		Assert.Equal(1, line.Setups[0].Repeat);
		Assert.Equal("Output", line.Setups[0].TestSetup.Title);
		// An unknown group name gives null rather than throwing.
		Assert.Null(read.Groups["Missing"]);
	}

	[Fact]
	public void SetupReadsBackAndFromBareTestSetup()
	{
		OnHandSetupPackage package = new OnHandSetupPackage(new OnHandSetup(CreateTestSetup("Sweep"), "F3", true, 2));

		OnHandSetup read = new OnHandSetupPackage(package.CreateTransporter()).OnHandTestSetup;
		OnHandSetup bare = new OnHandSetupPackage(new TestSetupPackage(CreateTestSetup("Bare")).CreateTransporter()).OnHandTestSetup;

		Assert.Equal("F3", read.Softkey);
		Assert.True(read.Subjected);
		Assert.Equal(2, read.Repeat);
		AssertTestSetup(read.TestSetup, "Sweep");
		// A test setup package read as an on-hand setup has no softkey and a repeat of one.
		Assert.Null(bare.Softkey);
		Assert.Equal(1, bare.Repeat);
		AssertTestSetup(bare.TestSetup, "Bare");
	}
}
