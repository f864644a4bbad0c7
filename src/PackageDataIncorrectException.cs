using System;

namespace Agilent.B1500.Transport.ServiceInterface
{
	/// <summary>
	/// Thrown when a package's XML can't be read; the cause, if any, is the InnerException.
	/// </summary>
	public class PackageDataIncorrectException : TransportFunctionException
	{
		public PackageDataIncorrectException() {}

		public PackageDataIncorrectException(Exception inner)
			: base(inner) {}
	}
}
