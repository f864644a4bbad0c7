/*
 * Parses integers with invariant culture, so "-42" gives -42 under any current culture.
 */
using System;
using System.Globalization;

namespace Agilent.B1500.Transport
{
	public class IntParser : IParser<int>
	{
		public int Parse(String text) {
			return int.Parse(text, CultureInfo.InvariantCulture.NumberFormat);
		}
	}
}
