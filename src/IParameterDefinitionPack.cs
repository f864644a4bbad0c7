/*
 * Holds parameter definitions behind a read-only view and lets callers add one, either as an
 * object or by name and type with an optional description.
 */
using System.Xml.Serialization;

namespace Agilent.B1500.Transport
{
	public interface IParameterDefinitionPack
	{
		ParameterDefinitionReadOnlyCollection ParameterDefinitions { get; }
		
		ParameterDefinition AddParameterDefinition(ParameterDefinition parmdef);
		ParameterDefinition AddParameterDefinition(string name, string type);
		ParameterDefinition AddParameterDefinition(string name, string type, string description);
	}
}
