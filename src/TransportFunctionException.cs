using System;

namespace Agilent.B1500.Transport.ServiceInterface
{
	/// <summary>
	/// Base of the package errors. It derives from Exception, not SystemException, so the readers
	/// that wrap a SystemException as PackageDataIncorrectException let it pass unchanged.
	/// </summary>
	public class TransportFunctionException : Exception
	{
		public TransportFunctionException() {}

		protected TransportFunctionException(Exception inner)
			: base(null, inner) {}
	}
}
