namespace Agilent.B1500.Transport
{
	/// <summary>
	/// An entry a Collection can hold: a single Item or a Set.
	/// </summary>
	public interface ICollectionItemable
	{
	}
}
