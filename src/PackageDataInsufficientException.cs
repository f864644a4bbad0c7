namespace Agilent.B1500.Transport.ServiceInterface
{
	/// <summary>
	/// Thrown when a package holds no readable entry.
	/// </summary>
	public class PackageDataInsufficientException : TransportFunctionException
	{
	}
}
