/*
 * Keeps an ordered list of OnHandSetupGroup objects in which Add, Insert and the index setter
 * refuse an object already present. Groups can be found by position or by name. Presence is tested
 * with List.IndexOf, and OnHandSetupGroup does not override Equals, so the test is by reference:
 * two distinct groups with the same name can both be stored.
 */
namespace Agilent.B1500.Transport
{
	public class OnHandSetupGroupCollection :
		System.Collections.CollectionBase
	{
		public OnHandSetupGroupCollection()
		{
		}

		public int Add( OnHandSetupGroup group )
		{
			// Adding a group that is already present returns its existing index instead of adding
			// it twice.
			int	index   = IndexOf( group );

			if( index < 0 )
			{
				index   = List.Add( group );
			}

			return index;
		}

		public void AddRange( OnHandSetupGroupCollection groups )
		{
			InnerList.AddRange( groups );
		}

		public void AddRange( OnHandSetupGroup[] groups )
		{
			InnerList.AddRange( groups );
		}

		public bool Contains( OnHandSetupGroup group )
		{
			return List.Contains( group );
		}

		public int IndexOf( OnHandSetupGroup group )
		{
			return List.IndexOf( group );
		}

		public void Insert( int index, OnHandSetupGroup group )
		{
			if( !Contains( group ) )
			{
				List.Insert( index, group );
			}
		}

		public void Remove( OnHandSetupGroup group )
		{
			if( Contains( group ) )
			{
				List.Remove( group );
			}
		}

		public OnHandSetupGroup this[int index]
		{
			get
			{
				return( OnHandSetupGroup )List[index];
			}
			set
			{
				// Assigning a group that is already in the list is ignored, even when it is
				// assigned at its own index.
				if( !Contains( value ) )
				{
					List[index] = value;
				}
			}
		}

		public OnHandSetupGroup this[string name]
		{
			get
			{
				return getOnHandSetupGroup( name );
			}
			set
			{
				setOnHandSetupGroup( name, value );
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

		private void setOnHandSetupGroup( string name, OnHandSetupGroup ohsGroup )
		{
			int index   = indexOf( name );
			if( index >= 0 )
			{
				this[index] = ohsGroup;
			}
		}

		/// <summary>
		/// Returns the first group whose Name equals name by ordinal, case-sensitive comparison, or
		/// -1 if none does. With no match, the name setter does nothing.
		/// </summary>
		private int indexOf( string name )
		{
			int index       = -1;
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
