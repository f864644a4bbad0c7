/*
 * A string lookup guarded by a lock that maps entries to translations and returns any unknown
 * value unchanged.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace Agilent.B1500.Transport
{
	public class Translation : ITranslation
	{
		private Hashtable table;

		public Translation()
			{ table = new Hashtable(); }

		public bool ContainsEntry(string entry)
		{
			lock(table)
			{
				if ( entry == null )
					{ throw new ArgumentNullException(); }

				return table.ContainsKey(entry);
			}
		}

		/// <summary>
		/// Neither argument may be null, and an existing entry cannot be overwritten; a duplicate
		/// throws ArgumentException.
		/// </summary>
		public void Enter(string entry, string translation)
		{
			lock(table)
			{
				if ( entry == null || translation == null )
					{ throw new ArgumentNullException(); }

				if ( table.ContainsKey(entry) )
					{ throw new ArgumentException(); }

				table.Add(entry, translation);
			}
		}

		public void Clear()
		{
			lock(table)
			{
				table.Clear();
			}
		}

		public string Translate(string value)
		{
			lock(table)
			{
				if ( value == null )
					{ throw new ArgumentNullException(); }

				// Falls back to the input, e.g. with "A" mapped to "B", "A" gives "B" and "C"
				// gives "C".
				return table.ContainsKey(value)? (string) table[value] : value;
			}
		}
	}

}
