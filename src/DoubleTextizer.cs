using System;
using System.Globalization;

namespace Agilent.B1500.Transport
{
    public class DoubleTextizer : ITextizer<Double>
    {
        /// <summary>	
        /// Textize value to text string.
        /// </summary>
        public string Textize(double value)
        {
            // Invariant formatting; "." is always the decimal separator.
            return (value.ToString(CultureInfo.InvariantCulture.NumberFormat));
        }
    }
}
