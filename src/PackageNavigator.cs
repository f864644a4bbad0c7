/*
 * Wraps an XPathNavigator so that XPath queries written with the sta prefix resolve against the
 * package namespace. Each matched node becomes a new PackageNavigator carrying the same form
 * version. A navigator is created from a file, stream, byte array, reader or existing
 * XPathNavigator, and the constructors without a version argument read the Version attribute of
 * /sta:SdaData at once. Select compiles a query relative to the current node, keeps its result
 * iterator and returns the first match; GetNext then walks the remaining matches.
 */
using System;
using System.IO;

namespace Agilent.B1500.Transport
{
	public class PackageNavigator
	{
		private System.Xml.XPath.XPathNavigator	navigator;
		/// <summary>
		/// Holds the results of the latest Select or SelectChildren. Any later call of either
		/// replaces it, so a loop driven by GetNext must not issue them on this same object.
		/// </summary>
		private System.Xml.XPath.XPathNodeIterator	iterator;

		private string								formVersion;

		public PackageNavigator( string xmlFileName )
		{
			if( xmlFileName != null && xmlFileName.Length > 0 )
			{
				System.Xml.XPath.XPathDocument			document    = new System.Xml.XPath.XPathDocument( xmlFileName );
				System.Xml.XPath.XPathNavigator		navigator   = document.CreateNavigator();

				initClass( navigator );
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		public PackageNavigator( Stream stream )
		{
			if( stream != null )
			{
				// The stream is disposed once parsed. XPathDocument keeps the whole document in
				// memory, so the navigator stays usable afterwards.
				using( stream )
				{
					System.Xml.XPath.XPathDocument		document    = new System.Xml.XPath.XPathDocument( stream );
					System.Xml.XPath.XPathNavigator		navigator   = document.CreateNavigator();

					initClass( navigator );
				}
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		[Obsolete( "Use PackageNavigator( :Stream ) instead of this." )]
		public PackageNavigator( byte[] image )
		{
			if( image != null && image.Length > 0 )
			{
				using( System.IO.Stream stream  = new System.IO.MemoryStream( image, 0, image.Length, false ) )
				{
					System.Xml.XPath.XPathDocument		document    = new System.Xml.XPath.XPathDocument( stream );
					System.Xml.XPath.XPathNavigator		navigator   = document.CreateNavigator();

					initClass( navigator );
				}
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		public PackageNavigator( System.IO.TextReader reader, string formVersion )
		{
			if( reader == null )
			{
				throw new ArgumentNullException();
			}

			this.navigator  = new System.Xml.XPath.XPathDocument( reader ).CreateNavigator();
			this.iterator   = null;

			// This constructor and the XPathNavigator constructor with a version take formVersion
			// as given instead of reading it from the document.
			this.formVersion    = formVersion;
		}

		[Obsolete( "Use PackageNavigator( :XPathNavigator, :string) instead" )]
		public PackageNavigator( System.Xml.XPath.XPathNavigator navigator )
		{
			if( navigator != null )
			{
				initClass( navigator );
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		public PackageNavigator( System.Xml.XPath.XPathNavigator navigator, string formVersion )
		{
			if( navigator == null )
			{
				throw new ArgumentNullException();
			}

			this.navigator = navigator;
			this.iterator   = null;

			this.formVersion    = formVersion;
		}

		private void initClass( System.Xml.XPath.XPathNavigator navigator )
		{
			this.navigator = navigator;
			this.formVersion    = getFormVersion();
			// Cleared after getFormVersion has used the iterator, so GetNext on a new object
			// returns null until a Select.
			this.iterator   = null;
		}

		private string getFormVersion()
		{
			string  formVersion = null;

			select( "/sta:SdaData/@Version" );

			if( iterator.MoveNext() )
			{
				formVersion = iterator.Current.Value;
			}

			return formVersion;
		}

		public System.Xml.XPath.XPathNavigator XPathNavigator
		{
			get
			{
				return navigator;
			}
		}

		public string Name
		{
			get
			{
				return navigator.Name;
			}
		}

		public string LocalName
		{
			get
			{
				return navigator.LocalName;
			}
		}

		public string Prefix
		{
			get
			{
				return navigator.Prefix;
			}
		}

		public string Value
		{
			get
			{
				return navigator.Value;
			}
		}
		
		public string FormVersion
		{
			get
			{
				return formVersion;
			}
		}

		public PackageNavigator Select( string xpath )
		{
			PackageNavigator    o = null;

			if( xpath != null && xpath.Length > 0 )
			{
				this.select( xpath );

				// Only the first match is returned, or null when there is none. Further matches
				// come from GetNext on this object, not on the returned one.
				o = this.GetNext();
			}
			else
			{
				throw new ArgumentNullException();
			}

			return o;
		}

		public PackageNavigator SelectChildren()
		{
			iterator = navigator.SelectChildren( System.Xml.XPath.XPathNodeType.Element );

			return GetNext();
		}

		private void select( string xpath )
		{
			// The prefix is bound on every query because a compiled XPath expression has no
			// namespace context of its own.
			System.Xml.XmlNamespaceManager	manager = new System.Xml.XmlNamespaceManager( navigator.NameTable );
			manager.AddNamespace( "sta", "http://agilent.com/sta" );

			System.Xml.XPath.XPathExpression	expression  = navigator.Compile( xpath );
			expression.SetContext( manager );

			iterator    = navigator.Select( expression );
		}

		public PackageNavigator GetCurrent()
		{
			PackageNavigator	o   = null;

			if( iterator != null )
			{
				o   = new PackageNavigator( iterator.Current, formVersion );
			}

			return o;
		}

		public PackageNavigator GetNext()
		{
			PackageNavigator	o   = null;

			if( iterator != null && iterator.MoveNext() )
			{
				o   = new PackageNavigator( iterator.Current, formVersion );
			}

			return o;
		}

		private static string toXPathLiteral( string value )
		{
			string	text    = value ?? string.Empty;

			if( text.IndexOf( '"' ) < 0 )
			{
				return "\"" + text + "\"";
			}
			if( text.IndexOf( '\'' ) < 0 )
			{
				return "'" + text + "'";
			}

			// Example: a"b'c contains both quote kinds, so it becomes concat("a", '"', "b'c"),
			// which splices the double quote in as a single-quoted literal.
			return "concat(\"" + text.Replace( "\"", "\", '\"', \"" ) + "\")";
		}

		public PackageNavigator GetSet( string name )
		{
			string	xpath   = @"sta:Set[attribute::name=" + toXPathLiteral( name ) + "]";
			
			return this.Select( xpath );
		}

		public PackageNavigator GetSet( int index )
		{
			// XPath positions count from 1, so GetSet(1) selects the first Set child; 0 or a
			// negative index matches nothing and gives null.
			string	xpath   = @"sta:Set[" + index.ToString() + "]";

			return this.Select( xpath );
		}

		public PackageNavigator GetElement( string name )
		{
			string	xpath   = @"sta:Element[attribute::name=" + toXPathLiteral( name ) + "]";
			
			return this.Select( xpath );
		}

		public PackageNavigator GetCollection( string name )
		{
			string	xpath   = @"sta:Collection[attribute::name=" + toXPathLiteral( name ) + "]";
			
			return Select( xpath );
		}

		public PackageNavigator GetItem()
		{
			string	xpath   = @"sta:Item";

			return Select( xpath );
		}

	}
}
