using System;
using System.Globalization;

namespace Agilent.B1500.Transport
{
    public class DoubleParser : IParser<Double>
    {
        /// <summary>	
        /// Parse text string to value.
        /// </summary>
        public double Parse(string text)
        {
            // Invariant culture: "." is the decimal separator regardless of locale; null throws
            // ArgumentNullException.
            return (Double.Parse(text, CultureInfo.InvariantCulture.NumberFormat));
        }
    }
}
