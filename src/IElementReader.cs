/*
 * Reads one typed element value with the help of a supplied parser.
 */
namespace Agilent.B1500.Transport
{
	public interface IElementReader<T>
		{ T Read(IParser<T> parser); }
}
