/*
 * Offers a fixed, read-only view of on-hand setup groups. It is filled once at construction from a
 * collection or an array and then searched by position, reference or name.
 */
using System;

namespace Agilent.B1500.Transport
{
	public class OnHandSetupGroupReadOnlyCollection :
		System.Collections.ReadOnlyCollectionBase
	{
		public OnHandSetupGroupReadOnlyCollection( OnHandSetupGroupCollection groups )
		{
			// A null source is rejected; an empty one gives an empty view.
			if( groups != null )
			{
				addRange( groups );
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		public OnHandSetupGroupReadOnlyCollection( OnHandSetupGroup[] groups )
		{
			if( groups != null )
			{
				addRange( groups );
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		private void addRange( OnHandSetupGroupCollection groups )
		{
			// ArrayList.AddRange copies the references, so groups added to the source later do not
			// appear here.
			InnerList.AddRange( groups );
		}

		private void addRange( OnHandSetupGroup[] groups )
		{
			InnerList.AddRange( groups );
		}

		public bool Contains( OnHandSetupGroup group )
		{
			return InnerList.Contains( group );
		}

		public int IndexOf( OnHandSetupGroup group )
		{
			return InnerList.IndexOf( group );
		}

		public OnHandSetupGroup this[int index]
		{
			get
			{
				return( OnHandSetupGroup )InnerList[index];
			}
		}

		public OnHandSetupGroup this[string name]
		{
			get
			{
				return getOnHandSetupGroup( name );
			}
		}

		private OnHandSetupGroup getOnHandSetupGroup( string name )
		{
			int	index   = indexOf( name );
			if( index < 0 )
			{
				return null;
			}

			return this[index];
		}

		/// <summary>
		/// Uses the same lookup as OnHandSetupGroupCollection: the first exact Name match wins, and
		/// a miss makes the name indexer return null.
		/// </summary>
		private int indexOf( string name )
		{
			int index   = -1;
			for( int i = 0; i < Count; i++ )
			{
				if( this[i].Name == name )
				{
					index   = i;
					break;
				}
			}

			return index;
		}

		public void	CopyTo( OnHandSetupGroup[] groups )
		{
			InnerList.CopyTo( groups );
		}
	}
}
