/*
 * Navigates a set by name, handing back writers for a typed element, a collection or a nested set
 * through ref parameters.
 */
namespace Agilent.B1500.Transport
{
	public interface ISetWriter
	{
		void Get<T>(string name, ref IElementWriter<T> writer);
		void Get(string name, ref ICollectionWriter writer);
		void Get(string name, ref ISetWriter writer);
	}
}
