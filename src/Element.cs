using System;
using System.Xml;

using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Transport
{
    /// <summary>
    /// Named text value that is converted to and from T by a caller-supplied parser or textizer.
    /// </summary>
    public class Element<T> : IElement, IElementReader<T>, IElementWriter<T>
    {
        private string name;
        private string text;


        /// <summary>	
        /// Constructor
        /// </summary>	
        public Element(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            this.name = name;
            // Null text means nothing has been written yet; Read throws until it is set.
            this.text = null;
        }

        /// <summary>	
        /// Constructor
        /// </summary>	
        public Element(string name, PackageNavigator navigator)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (navigator == null)
            {
                throw new ArgumentNullException("navigator");
            }

            // find target element
            PackageNavigator targetElement = navigator.GetElement(name);
            if (targetElement == null)
            {
                throw new ArgumentException(string.Format("Could not find element with name: {0} in the document", name));
            }

            this.name = name;
            this.text = targetElement.Value;
        }

        /// <summary>	
        /// Name of the element.
        /// </summary>	
        public string Name
        {
            get { return (this.name); }
        }

        /// <summary>	
        /// Text of the element (before sending out the package, Textizer will textize the value to text).
        /// </summary>	
        public string Text
        {
            get { return (this.text); }
            set { this.text = value; }
        }

        /// <summary>	
        /// Read internal text string, and parse it with specified parser.
        /// </summary>	
        public T Read(IParser<T> parser)
        {
            if (parser == null)
            {
                throw new ArgumentNullException("parser");
            }

            // A null text is reported as InvalidOperationException before the parser is called.
            if (text == null)
            {
                throw new InvalidOperationException("Trying to parse null string.");
            }

            return (parser.Parse(text));
        }

        /// <summary>
        /// Writes the value as an internal string.
        /// </summary>
        public void Write(string value)
        {
            this.text = value;
        }

        /// <summary>
        /// Write the value with specified Textizer.
        /// </summary>
        public void Write(ITextizer<T> textizer, T value)
        {
            if (textizer == null)
            {
                throw new ArgumentNullException("textizer");
            }

            this.text = textizer.Textize(value);
        }

        /// <summary>	
        /// Gets XmlElement object containing the current data.
        /// </summary>	
        public XmlElement GetXmlElement(XmlDocument document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            // create new element.
            XmlElement element = document.CreateElement("sta", "Element", MainForm.Namespace);
            element.SetAttribute("name", this.Name);
            // Null text gives an element with no content.
            element.InnerText = this.text;

            return (element);
        }
    }
}
