/*
 * Defines three affiliation kinds whose underlying values 1 to 3 are set explicitly.
 */
namespace Agilent.B1500.Transport
{
	public enum Affiliation {Public = 0x1, Local = 0x2, Specific = 0x3 };
}
