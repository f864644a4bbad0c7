using System;
using System.Globalization;

namespace Agilent.B1500.Transport
{
    public class DateTimeParser : IParser<DateTime>
    {
        /// <summary>	
        /// Parse text string to value.
        /// </summary>
        public DateTime Parse(string text)
        {
            // Uses the invariant culture so text written by DateTimeTextizer can be read back on
            // any machine locale.
            return (DateTime.Parse(text, CultureInfo.InvariantCulture.DateTimeFormat));
        }
    }
}
