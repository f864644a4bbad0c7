/*
 * Keeps translations by tag under a lock and returns a shared empty Translation for unknown tags,
 * so the indexer never yields null.
 */
using System;
using System.Collections;

namespace Agilent.B1500.Transport
{
	public class TranslationSet
	{
		/// <summary>
		/// Shared by all instances; having no entries, it returns each value unchanged.
		/// </summary>
		private static readonly ITranslation empty = new Translation();

		private Hashtable translations;

		public TranslationSet()
		{
			translations = new Hashtable();
		}

		public ITranslation this[string tag]
		{
			get
			{
				lock(translations)
				{
					if ( tag == null )
						{ throw new ArgumentNullException(); }

					return translations.ContainsKey(tag)? (ITranslation) translations[tag] : empty;
				}
			}
		}

		public bool ContainsTag(string tag)
		{
			lock(translations)
			{
				if ( tag == null )
					{ throw new ArgumentNullException(); }

				return translations.ContainsKey(tag);
			}
		}

		/// <summary>
		/// A null tag or translation throws ArgumentNullException; a repeated tag throws
		/// ArgumentException.
		/// </summary>
		public void Add(string tag, ITranslation translation)
		{
			lock(translations)
			{
				if ( tag == null || translation == null )
					{ throw new ArgumentNullException(); }

				if ( translations.ContainsKey(tag) )
					{ throw new ArgumentException(); }

				translations.Add(tag, translation);
			}
		}

		public void Clear()
		{
			lock(translations)
			{
				translations.Clear();
			}
		}
	}
}
