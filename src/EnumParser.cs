using System;

namespace Agilent.B1500.Transport
{
    public class EnumParser<T> : IParser<T>
    {
        /// <summary>	
        /// Parse text string to value.
        /// </summary>
        public T Parse(string text)
        {
            // Case-sensitive; accepts member names or numeric strings, and throws
            // ArgumentException for unknown names.
            return (T)Enum.Parse(typeof(T), text);
        }
    }
}
