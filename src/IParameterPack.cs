/*
 * Holds parameters behind a read-only view; each add overload takes a name, an index and a value
 * of one supported type (int, double, string, bool, DateTime, byte array or Channel) and returns
 * the resulting Parameter.
 */
using System;

namespace Agilent.B1500.Transport
{
	public interface IParameterPack
	{
		ParameterReadOnlyCollection Parameters { get; }

		Parameter AddParameter(Parameter parm);
		Parameter AddParameter(string name, int index, int val);
		Parameter AddParameter(string name, int index, double val);
		Parameter AddParameter(string name, int index, string val);
		Parameter AddParameter(string name, int index, bool val);
		Parameter AddParameter(string name, int index, DateTime val);
		Parameter AddParameter(string name, int index, byte[] val);
		Parameter AddParameter(string name, int index, Channel val);
	}
}
