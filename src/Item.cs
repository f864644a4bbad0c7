/*
 * Holds the raw text of one list item and converts it to T through a supplied parser. It writes
 * itself as an sta:Item element whose inner text is that value.
 */
using System;
using System.Xml;
using Agilent.B1500.Transport.ServiceInterface;
using System.Xml.Serialization;

namespace Agilent.B1500.Transport
{
	public class Item<T> : ICollectionItemable, IElement
	{
		private String text;

		public Item() {
			text = null;
		}

		public String Name {
			get { return null; }
		}

		public String Text {
			get { return text; }
			set { text = value; }
		}

		public T Parse(IParser<T> parser) {
			return parser.Parse(text);
		}

		public T Read(IParser<T> parser) {
			return Parse(parser);
		}

		public XmlElement GetXmlElement(XmlDocument document) {
			XmlElement element = document.CreateElement("sta", "Item", "http://agilent.com/sta");
			element.InnerText = Text;
			return element;
		}
	}
}
