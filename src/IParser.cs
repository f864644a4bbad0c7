/*
 * Turns a string into a value of type T; the counterpart of ITextizer.
 */
namespace Agilent.B1500.Transport
{
	public interface IParser<T>
		{ T Parse(string value); }
}
