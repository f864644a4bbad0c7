/*
 * Checks that a second generation with the same extra types loads no further assembly.
 */
using System;
using System.IO;
using Agilent.B1500.Transport;
using Xunit;

// Counting the loaded assemblies needs no other test loading any meanwhile.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class XmlImageGeneratorTests
{
	[Fact]
	public void GeneratingWithExtraTypesAgainBuildsNoNewAssembly()
	{
		Type[] extraTypes = new Type[] { typeof(MainForm.TestDataSetForm) };
		new XmlImageGenerator(new MemoryStream(), new MainForm(), extraTypes).Generate();
		// Counted after a first run, so only an assembly built anew would change the count.
		int assemblies = AppDomain.CurrentDomain.GetAssemblies().Length;

		new XmlImageGenerator(new MemoryStream(), new MainForm(), extraTypes).Generate();

		Assert.Equal(assemblies, AppDomain.CurrentDomain.GetAssemblies().Length);
	}
}
