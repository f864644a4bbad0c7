/*
 * Walks an XML package forward-only through one XmlReader, starting at the root element, whose
 * Version attribute is captured once as the form version. Callers step through elements with the
 * Move methods, read text or attributes at the current position, or lift the current element out
 * as a standalone PackageNavigator. Every read, and every access to the PackageNavigator property,
 * advances the shared reader, so the order of calls decides what each later call sees.
 */
using System;

using System.Diagnostics.CodeAnalysis;

using System.IO;
using System.Xml;
using System.Xml.XPath;

using Agilent.B1500.Transport.ServiceInterface;

#pragma warning disable 1591 // 公開されているメンバに関する XML コメントが不足しています

namespace Agilent.B1500.Transport
{
    public class PackageStreamNavigator
    {
        private XmlReader reader = null;
        private string    formVersion = null;

        public PackageStreamNavigator(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException();

            // Clearing XmlResolver stops the reader from fetching external DTDs or entities.
            // MoveToContent skips the declaration, comments and whitespace, so the root element is
            // current before its version is read.
            reader = new XmlTextReader(stream) { XmlResolver = null };
            reader.MoveToContent();

            formVersion = GetFormVersion(reader);
        }

        /// <summary>
        /// Each get consumes the current element through ReadOuterXml and leaves the reader after
        /// it. Reading the property twice therefore yields two different elements, and it yields
        /// null whenever the current node is not an element.
        /// </summary>
        public PackageNavigator PackageNavigator { get { return CreatePackageNavigator(this); } }
        public string LocalName   { get { return reader.LocalName;  } }
        public string NamespaceURI{ get { return reader.NamespaceURI; } }
        public string FormVersion { get { return formVersion; } }

        /// <summary>
        /// Reads forward at any depth and stops on the first start tag with this local name,
        /// whatever its namespace; on false the input is exhausted.
        /// </summary>
        public bool MoveToElement(string localName)
        {
            if (localName == null) throw new ArgumentNullException();
            if (localName == string.Empty) throw new ArgumentException();

            while (reader.Read()) {
                if ((reader.NodeType == XmlNodeType.Element) &&
                    (reader.LocalName == localName)) {
                    return true;
                }
            }
            return false;
        }

        public bool MoveToNextElement()
        {
            while (reader.Read()) {
                if (reader.NodeType == XmlNodeType.Element) return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false at once when the current node is the outer element itself and it is empty
        /// or already closed. Otherwise it reads to the next start tag at any depth, or stops with
        /// false at the first end tag named outerElement. For example, in
        /// &lt;A&gt;&lt;B/&gt;&lt;/A&gt; a call made on A yields B, and the next call returns false
        /// at &lt;/A&gt;.
        /// </summary>
        public bool MoveToNextInnerElement(string outerElement)
        {
            if (outerElement == null) throw new ArgumentNullException();
            if (outerElement == string.Empty) throw new ArgumentException();

            if ((reader.LocalName == outerElement) &&
                (reader.IsEmptyElement ||
                 (reader.NodeType == XmlNodeType.EndElement))) {
                return false;
            }

            while (reader.Read()) {
                if (reader.NodeType == XmlNodeType.Element) return true;

                if ((reader.NodeType == XmlNodeType.EndElement) &&
                    (reader.LocalName == outerElement)) {
                    return false;
                }
            }
            return false;
        }

        public string ReadElementString()
        {
            return reader.ReadElementString();
        }

        public string ReadElementString(string localName)
        {
            if (localName == null) throw new ArgumentNullException();

            return reader.ReadElementString(localName);
        }

        public string GetAttribute(string attrName)
        {
            if (attrName == null) throw new ArgumentNullException();

            return reader.GetAttribute(attrName);
        }

        private XmlReader GetReader()
        {
            return reader;
        }

        private static string GetFormVersion(XmlReader reader)
        {
            if (reader.LocalName == "SdaData") {
                return reader.GetAttribute("Version");
            }
            else {
                return string.Empty;
            }
        }

        private static PackageNavigator CreatePackageNavigator(
                        PackageStreamNavigator nav)
        {
            XmlReader reader = nav.GetReader();
            if (reader.NodeType != XmlNodeType.Element) return null;

            string formXml = reader.ReadOuterXml();

            PackageNavigator packet = new PackageNavigator(
                                            new StringReader(formXml),
                                            nav.formVersion);

            XPathNavigator packetNav = packet.XPathNavigator;
            packetNav.MoveToRoot();
            packetNav.MoveToFirstChild();
            return packet;
        }
    }
}
