/*
 * Writes a TimeSpan with ToString, e.g. 90 minutes as "01:30:00", readable by TimeSpanParser.
 */
using System;

namespace Agilent.B1500.Transport
{
	public class TimeSpanTextizer : ITextizer<TimeSpan>
	{
		public string Textize(TimeSpan value) { return value.ToString(); }
	}
}
