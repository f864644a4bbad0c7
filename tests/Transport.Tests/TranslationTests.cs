/*
 * Checks that a translation changes only entered values, that an unknown tag gives one that passes
 * values through, and that entering a value twice fails and keeps the first entry.
 */
using System;
using Agilent.B1500.Transport;
using Xunit;

public class TranslationTests
{
	[Fact]
	public void TranslatesEnteredValuesOnly()
	{
		Translation units = new Translation();
		units.Enter("Amp", "A");
		TranslationSet set = new TranslationSet();
		set.Add("Unit", units);

		Assert.Equal("A", set["Unit"].Translate("Amp"));
		Assert.Equal("Volt", set["Unit"].Translate("Volt"));
		Assert.Equal("Amp", set["Mode"].Translate("Amp"));
		Assert.False(set.ContainsTag("Mode"));
		Assert.Throws<ArgumentException>(() => units.Enter("Amp", "mA"));
		Assert.Equal("A", units.Translate("Amp"));
	}
}
