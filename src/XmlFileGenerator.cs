/*
 * Writes an object as XML to a file by opening a new or truncated file and delegating the
 * serialization to XmlImageGenerator.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace Agilent.B1500.Transport
{
	public class XmlFileGenerator
	{
		private string fileName;
		private object targetObject;
		private Type[] extraTypes;

		public XmlFileGenerator(string fileName, object targetObject)
			: this(fileName, targetObject, null) { }

		public XmlFileGenerator(string fileName, object targetObject, Type[] extraTypes)
		{
			// A null target, a null name and an empty name all throw ArgumentNullException.
			if ( fileName == null || fileName.Length == 0 || targetObject == null )
				{ throw new ArgumentNullException(); }

			this.fileName     = fileName;
			this.targetObject = targetObject;
			this.extraTypes   = extraTypes;
		}

		public void Generate()
		{
			// FileMode.Create truncates an existing file; the using block closes it even if
			// serialization throws.
			using( FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write) )
			{
				XmlImageGenerator generator = new XmlImageGenerator(stream,targetObject,extraTypes);

				generator.Generate();
			}
		}
	}

}
