namespace Agilent.B1500.Transport.ServiceInterface
{
	/// <summary>
	/// Thrown when the transporter holds no package of the asked-for kind.
	/// </summary>
	public class PackageNotFoundException : TransportFunctionException
	{
	}
}
