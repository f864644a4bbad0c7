/*
 * Reads a collection: nested set readers by name or index, or parsed item arrays.
 */
namespace Agilent.B1500.Transport
{
	public interface ICollectionReader
	{
		int ItemCount{get;}

		void Get(string name, ref ISetReader reader);
		void Get(int index, ref ISetReader reader);

		void Read<T>(IParser<T> parser, ref T[] array);
	}
}
