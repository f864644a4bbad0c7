/*
 * Maps a string to its translated form; the result is a string for each input.
 */
using System.Xml.Serialization;

namespace Agilent.B1500.Transport
{
	public interface ITranslation
		{ string Translate(string value); }
}
