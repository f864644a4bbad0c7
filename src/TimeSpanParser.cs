/*
 * Parses TimeSpan text such as "01:30:00" (90 minutes) through TimeSpan.Parse.
 */
using System;

namespace Agilent.B1500.Transport
{
	public class TimeSpanParser : IParser<TimeSpan>
	{
		public TimeSpan Parse(string text) { return TimeSpan.Parse(text); }
	}
}
