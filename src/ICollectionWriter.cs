/*
 * Writes a collection: nested set writers by name, or a typed array turned into text.
 */
namespace Agilent.B1500.Transport
{
	public interface ICollectionWriter
	{
		void Get(string name, ref ISetWriter writer);

		void Write<T>(ITextizer<T> textizer, T[] array);
	}
}
