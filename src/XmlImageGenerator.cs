using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace Agilent.B1500.Transport
{
	/// <summary>
	/// Serializes an object as UTF-8 indented XML to a stream the caller owns; the stream is
	/// flushed but not closed.
	/// </summary>
	public class XmlImageGenerator
	{
		private Stream stream;
		private object targetObject;
		private Type[] extraTypes;
		private static Dictionary<string, XmlSerializer> serializers = new Dictionary<string, XmlSerializer>();

		public XmlImageGenerator(Stream stream, object targetObject)
			: this(stream, targetObject, null){}
		public XmlImageGenerator(Stream stream, object targetObject, Type[] extraTypes)
		{
			if ( stream == null || targetObject == null )
				{ throw new ArgumentNullException(); }

			this.stream = stream;
			this.targetObject = targetObject;
			this.extraTypes = extraTypes;
		}

		public void Generate()
			{ Generate(0); }

		public void Generate(int indent)
		{
			XmlSerializer serializer = createSerializer();

			XmlTextWriter writer = new XmlTextWriter(stream, System.Text.Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			// An indent of 0 keeps line breaks with no leading spaces, which is what Generate()
			// uses.
			writer.Indentation = indent;

			serializer.Serialize(writer,targetObject);

			// The writer is flushed but not closed, since closing it would also close the caller's
			// stream.
			writer.Flush();
			stream.Flush();
		}

		private XmlSerializer createSerializer()
		{
			XmlSerializer serializer = null;

			// Extra types let the serializer handle derived objects the root type does not
			// declare. Such a serializer builds a new assembly that is never unloaded, so it is
			// kept and reused for the same types.
			if ( extraTypes != null )
			{
				string key = targetObject.GetType().AssemblyQualifiedName;
				foreach ( Type type in extraTypes )
					{ key += "|" + type.AssemblyQualifiedName; }
				lock ( serializers )
				{
					if ( !serializers.TryGetValue( key, out serializer ) )
						{ serializer = serializers[key] = new XmlSerializer( targetObject.GetType(), extraTypes ); }
				}
			}
			else
				{ serializer = new XmlSerializer( targetObject.GetType() ); }

			return serializer;
		}
	}

}
