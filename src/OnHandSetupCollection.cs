using System;
using System.Collections.Generic;
using System.Collections;

namespace Agilent.B1500.Transport
{
	/// <summary>
	/// Ordered list that rejects duplicates in Add, Insert and the indexer, comparing by Equals.
	/// AddRange and CopyTo bypass this check.
	/// </summary>
	public class OnHandSetupCollection : CollectionBase
	{
		public OnHandSetupCollection()
		{
		}

		/// <summary>
		/// Adds an OnHandSetup object to the end of the OnHandSetupCollection.
		/// </summary>
		/// <param name="setup">The object to be added to the end of the OnHandSetupCollection. The
		/// value can be null.</param>
		/// <returns> The OnHandSetupCollection index at which the setup has been added. -1 means that the
		/// OnHandSetup has was not added because it already exists in the collection.</returns>
		public int Add(OnHandSetup setup) {
			// A duplicate is not added; its existing index is returned instead of -1.
			int index = IndexOf(setup);
			if (index < 0) {
				index = List.Add(setup);
			} 
			return index;
		}

		/// <summary>
		/// Copies the elements of a OnHandSetupCollection to the end of the OnHandSetupCollection.
		/// </summary>
		/// <param name="setups"> The OnHandSetupCollection whose elements should be added to the end of the OnHandSetupCollection.</param>
		public void AddRange(OnHandSetupCollection setups) {
			// Goes straight to the inner list, so duplicates and nulls are added unchecked.
			InnerList.AddRange(setups);
		}

		/// <summary>
		/// Copies the elements of an array to the end of the OnHandSetupCollection.
		/// </summary>
		/// <param name="setups"> The Array whose elements should be added to the end of the OnHandSetupCollection. The array
		/// itself cannot be null but it can contain elements that are null.</param>
		public void AddRange(OnHandSetup[] setups) {
			InnerList.AddRange(setups);
		}

		/// <summary>
		/// Determines whether a OnHandSetup is in the OnHandSetupCollection.
		/// </summary>
		/// <param name="setup">The OnHandSetup to locate. The value can be null.</param>
		/// <returns>true if value is found in the OnHandSetupCollection; otherwise, false.</returns>
		public bool Contains(OnHandSetup setup) {
			return List.Contains(setup);
		}

		/// <summary>
		/// Returns the zero-based index of the first occurrence of a OnHandSetup in the OnHandSetupCollection.
		/// </summary>
		/// <param name="setup">The OnHandSetup to locate. The value can be null.</param>
		/// <returns>The zero-based index of the first occurrence of OnHandSetup in the entire OnHandSetupCollection, if found;
		/// otherwise, -1.</returns>
		public int IndexOf(OnHandSetup setup) {
			return List.IndexOf(setup);
		}

		/// <summary>
		/// Inserts a OnHandSetup into the OnHandSetupCollection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which setup should be inserted.</param>
		/// <param name="setup">The OnHandSetup to insert.</param>
		public void Insert(int index, OnHandSetup setup) {
			// Inserting an item already present does nothing, so the collection stays free of
			// duplicates.
			if (!Contains(setup)) {
				List.Insert(index, setup);
			}
		}

		/// <summary>
		/// Removes the first occurrence of a specific OnHandSetup from the OnHandSetupCollection.
		/// </summary>
		/// <param name="setup">The OnHandSetup to remove from the OnHandSetupCollection.</param>
		public void Remove(OnHandSetup setup) {
			if (Contains(setup)) {
				List.Remove(setup);
			}
		}

		public OnHandSetup this[int index] {
			get { return (OnHandSetup)(List[index]); }
			// Assigning an item already in the collection is ignored, even at its own index.
			set {
				if (!Contains(value)) {
					List[index] = value;
				}
			}
		}

		/// <summary>
		/// Copies the entire OnHandSetupCollection to a compatible one-dimensional array, starting at the beginning of the target array.
		/// </summary>
		/// <param name="setups">The one-dimensional Array that is the destination of the elements copied from OnHandSetupCollection. The Array
		/// must have zero-based indexing.</param>
		public void CopyTo(OnHandSetup[] setups) {
			// Copies from the start of the target array, which has to be at least Count long.
			InnerList.CopyTo(setups);
		}
	}
}
