/*
 * Writes "True" or "False"; bool.ToString ignores the provider, so BoolParser reads the text back.
 */
namespace Agilent.B1500.Transport
{
    public class BoolTextizer : ITextizer<bool>
    {
        public string Textize(bool value)
        {
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat);
        }
    }
}
