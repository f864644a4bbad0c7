/*
 * Writes one element value, either as raw text or as a typed value turned into text by a textizer.
 */
namespace Agilent.B1500.Transport
{
	public interface IElementWriter<T>
	{
		void Write(string value);

		void Write(ITextizer<T> textizer, T value);
	}
}
