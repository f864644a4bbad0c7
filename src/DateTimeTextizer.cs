using System;
using System.Globalization;

namespace Agilent.B1500.Transport
{
    public class DateTimeTextizer : ITextizer<DateTime>
    {
        /// <summary>	
        /// Textize value to text string.
        /// </summary>
        public string Textize(DateTime value)
        {
            // Invariant general format, so the text does not depend on the machine locale.
            return (value.ToString(CultureInfo.InvariantCulture.DateTimeFormat));
        }
    }
}
