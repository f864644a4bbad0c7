/*
 * Turns a value of type T into its string form; the counterpart of IParser.
 */
namespace Agilent.B1500.Transport
{
	public interface ITextizer<T>
	{
		string Textize(T value);
	}
}
