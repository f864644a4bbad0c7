/*
 * Checks that each textizer and its matching parser are inverses, across every value kind and some
 * edge values.
 */
using System;
using Agilent.B1500.Transport;
using Xunit;

public class ParserTests
{
	/// <summary>
	/// Textizes the value and parses the text straight back, with no package in between.
	/// </summary>
	static T RoundTrip<T>(ITextizer<T> textizer, IParser<T> parser, T value)
	{
		return parser.Parse(textizer.Textize(value));
	}

	[Fact]
	public void TextizedValuesParseBackEqual()
	{
		DateTime when = new DateTime(2026, 12, 14, 23, 5, 9);

		Assert.Equal(-1234567, RoundTrip(new IntTextizer(), new IntParser(), -1234567));
		// One third and a value near the bottom of the double range only compare equal if the text
		// keeps full round-trip precision.
		Assert.Equal(1.0 / 3.0, RoundTrip(new DoubleTextizer(), new DoubleParser(), 1.0 / 3.0));
		Assert.Equal(-1.5e-300, RoundTrip(new DoubleTextizer(), new DoubleParser(), -1.5e-300));
		Assert.False(RoundTrip(new BoolTextizer(), new BoolParser(), false));
		Assert.True(RoundTrip(new BoolTextizer(), new BoolParser(), true));
		Assert.Equal(when, RoundTrip(new DateTimeTextizer(), new DateTimeParser(), when));
		Assert.Equal(new TimeSpan(1, 2, 3, 4, 5), RoundTrip(new TimeSpanTextizer(), new TimeSpanParser(), new TimeSpan(1, 2, 3, 4, 5)));
		Assert.Equal(Affiliation.Specific, RoundTrip(new EnumTextizer<Affiliation>(), new EnumParser<Affiliation>(), Affiliation.Specific));
		// Quotes, angle brackets and an ampersand check that text with XML-special characters
		// comes back unchanged.
		Assert.Equal("a <b> & \"c\"", RoundTrip(new StringTextizer(), new StringParser(), "a <b> & \"c\""));
		Assert.Equal(new byte[] { 0, 128, 255 }, RoundTrip(new Base64Textizer(), new Base64Parser(), new byte[] { 0, 128, 255 }));
	}
}
