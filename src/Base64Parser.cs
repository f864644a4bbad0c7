/*
 * Decodes Base64 text to bytes; malformed text throws FormatException.
 */
namespace Agilent.B1500.Transport
{
    using System;

    public class Base64Parser : IParser<byte[]>
    {
        public byte[] Parse(string text)
        {
            return Convert.FromBase64String(text);
        }
    }
}
