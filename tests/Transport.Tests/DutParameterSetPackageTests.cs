/*
 * Builds a DUT parameter set holding one parameter of each value kind (int, double, string, bool,
 * date and time, bytes, channel), sends it through a PackageTransporter and checks that the name,
 * count, order, values, names and indexes all come back.
 */
using System;
using Agilent.B1500.Transport;
using Xunit;

public class DutParameterSetPackageTests
{
	[Fact]
	public void EachValueTypeReadsBackThroughTransporter()
	{
		// DateTime equality compares ticks and ignores the kind, so this checks that the moment
		// survives but not the kind.
		DateTime when = new DateTime(2026, 12, 14, 8, 30, 0, DateTimeKind.Local);
		DutParameterSetPackage package = new DutParameterSetPackage("Lot7");
		package.AddParameter("Count", 0, 42);
		package.AddParameter("Vth", 1, -0.25);
		package.AddParameter("Wafer", 2, "W-03");
		package.AddParameter("Good", 3, true);
		package.AddParameter("When", 4, when);
		package.AddParameter("Blob", 5, new byte[] { 1, 2, 255 });
		package.AddParameter("Gate", 6, new Channel("SMU", 3));

		DutParameterSetPackage read = new DutParameterSetPackage(package.CreateTransporter());

		Assert.Equal("Lot7", read.Name);
		Assert.Equal(7, read.Parameters.Count);
		Assert.Equal(42, read.Parameters[0].GetValue());
		Assert.Equal(-0.25, read.Parameters[1].GetValue());
		Assert.Equal("W-03", read.Parameters[2].GetValue());
		Assert.Equal(true, read.Parameters[3].GetValue());
		Assert.Equal(when, read.Parameters[4].GetValue());
		Assert.Equal(new byte[] { 1, 2, 255 }, read.Parameters[5].GetValue());
		// GetValue returns object, so the channel is cast back to reach its type and number.
		Channel gate = (Channel)read.Parameters[6].GetValue();
		Assert.Equal("SMU", gate.Type);
		Assert.Equal(3, gate.Number);
		Assert.Equal("Wafer", read.Parameters[2].Name);
		Assert.Equal(6, read.Parameters[6].Index);
	}
}
