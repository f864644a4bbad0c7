/*
 * Encodes bytes as Base64 text; for example, 3 bytes become 4 characters.
 */
namespace Agilent.B1500.Transport
{
    using System;

    public class Base64Textizer : ITextizer<byte[]>
    {
        public string Textize(byte[] value)
        {
            return Convert.ToBase64String(value);
        }
    }
}
