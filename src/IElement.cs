/*
 * Describes a named element with text that can render itself as an XmlElement of a given document.
 */
using System.Xml;
using System.Xml.Serialization;

namespace Agilent.B1500.Transport
{
	public interface IElement
	{
		string Name { get; }
		string Text { get; }

		XmlElement GetXmlElement(XmlDocument document);
	}
}
