/*
 * Formats integers with invariant culture, so -42 always becomes "-42".
 */
using System;
using System.Globalization;

namespace Agilent.B1500.Transport
{
	public class IntTextizer : ITextizer<int>
	{
		public String Textize(int value) {
			return value.ToString(CultureInfo.InvariantCulture.NumberFormat);
		}
	}
}
