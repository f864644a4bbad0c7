/*
 * Checks which exception each kind of bad input raises: a transporter of another package kind, a
 * package that lacks needed content, text that is not XML, and empty or null names.
 */
using System;
using System.IO;
using System.Text;
using Agilent.B1500.Transport;
using Agilent.B1500.Transport.ServiceInterface;
using Xunit;

public class PackageErrorTests
{
	/// <summary>
	/// Wraps raw text as UTF-8 bytes so that hand-written XML, or text that is not XML, can be fed
	/// to a package reader.
	/// </summary>
	static PackageTransporter Transport(string text)
	{
		return new PackageTransporter(new MemoryStream(Encoding.UTF8.GetBytes(text)));
	}

	[Fact]
	public void TransporterOfAnotherKindIsNotFound()
	{
		TestDefinitionSetPackage definitions = new TestDefinitionSetPackage();
		definitions.AddDefinition("Vth");

		Assert.Throws<PackageNotFoundException>(() => new DutParameterSetPackage(definitions.CreateTransporter()));
	}

	[Fact]
	public void TestDataSetWithoutReadableTestDataIsInsufficient()
	{
		// The TestData element is present but empty, so the set holds an entry with nothing to
		// read.
		PackageTransporter transporter = Transport("<SdaData xmlns=\"" + MainForm.Namespace + "\" Version=\"1.0\">"
			+ "<TestDataSet><TestDataList><TestData /></TestDataList></TestDataSet></SdaData>");

		Assert.Throws<PackageDataInsufficientException>(() => new TestDataSetPackage(transporter));
	}

	[Fact]
	public void TextThatIsNoXmlIsIncorrect()
	{
		PackageDataIncorrectException e = Assert.Throws<PackageDataIncorrectException>(() => new TestSetupPackage(Transport("not a package")));

		// The parse failure is wrapped, and the underlying SystemException is kept as the inner
		// exception.
		Assert.IsAssignableFrom<SystemException>(e.InnerException);
	}

	[Fact]
	public void EmptyOrNullNameIsRefused()
	{
		Assert.Throws<ArgumentNullException>(() => new DutParameterSetPackage(""));
		Assert.Throws<ArgumentNullException>(() => new TestDefinition((string)null));
		Assert.Throws<ArgumentNullException>(() => new Parameter("", 0, 1));
	}
}
