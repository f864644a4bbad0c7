namespace Agilent.B1500.Transport
{
    public class EnumTextizer<T> : ITextizer<T>
    {
        /// <summary>	
        /// Textize value to text string.
        /// </summary>
        public string Textize(T value)
        {
            // Gives the member name, which EnumParser accepts back.
            return (value.ToString());
        }
    }
}
