/*
 * Offers a fixed, read-only view of on-hand setups, copied once at construction from a collection
 * or an array. It supports lookup by position or reference and copying out to an array.
 */
using System;

namespace Agilent.B1500.Transport
{
	public class OnHandSetupReadOnlyCollection :
		System.Collections.ReadOnlyCollectionBase
	{
		public OnHandSetupReadOnlyCollection( OnHandSetupCollection setups )
		{
			// A null source throws ArgumentNullException. Later changes to the source are not
			// reflected, because AddRange copies the references into the inner list.
			if( setups != null )
			{
				addRange( setups );
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		public OnHandSetupReadOnlyCollection( OnHandSetup[] setups )
		{
			if( setups != null )
			{
				addRange( setups );
			}
			else
			{
				throw new ArgumentNullException();
			}
		}

		private void addRange( OnHandSetupCollection setups )
		{
			InnerList.AddRange( setups );
		}

		private void addRange( OnHandSetup[] setups )
		{
			InnerList.AddRange( setups );
		}

		public bool Contains( OnHandSetup setup )
		{
			return InnerList.Contains( setup );
		}

		public int IndexOf( OnHandSetup setup )
		{
			return InnerList.IndexOf( setup );
		}

		public OnHandSetup this[int index]
		{
			get
			{
				return( OnHandSetup )InnerList[index];
			}
		}

		public void	CopyTo( OnHandSetup[] setups )
		{
			InnerList.CopyTo( setups );
		}
	}
}
