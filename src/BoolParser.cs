/*
 * Accepts "True" or "False" in any case; other text throws FormatException.
 */
namespace Agilent.B1500.Transport
{
    public class BoolParser : IParser<bool>
    {
        public bool Parse(string text)
        {
            return bool.Parse(text);
        }
    }
}
