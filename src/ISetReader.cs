/*
 * Navigates a set by name, handing back readers for a typed element, a collection or a nested set
 * through ref parameters.
 */
namespace Agilent.B1500.Transport
{
	public interface ISetReader
	{
		void Get<T>(string name, ref IElementReader<T> reader);
		void Get(string name, ref ICollectionReader reader);
		void Get(string name, ref ISetReader reader);
	}
}
