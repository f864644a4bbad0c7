using Agilent.B1500.Transport.ServiceInterface;
using System;
using System.Collections;

namespace Agilent.B1500.Transport
{
	/// <summary>
	/// TestDefinition class collection
	/// </summary>
	public class TestDefinitionCollection : CollectionBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public TestDefinitionCollection() : base()
		{
		}

		/// <summary>
		/// Adds the TestDefinition to the collection
		/// </summary>
		/// <param name="testdef">The TestDefinition to add</param>
		/// <returns><para>If the TestDefinition is already added to the collection,
		/// the index of the existing TestDefinition is returned.</para>
		/// <para>Otherwise, the index of the added TestDefinition is returned.</para>
		/// </returns>
		public int Add(TestDefinition testdef)
		{
			// Duplicates are identified by the list's Equals lookup; an item already present is
			// not added twice and its index is returned.
			int		index	= IndexOf(testdef);

			if (index < 0)
				index		= List.Add(testdef);

			return index;
		}

		/// <summary>
		/// Adds the TestDefinition array to the collection
		/// </summary>
		/// <param name="testdefs">The TestDefinition array to add</param>
		public void AddRange(TestDefinitionCollection testdefs)
		{
			// AddRange bypasses the duplicate check and the CollectionBase hooks, so duplicates
			// may enter this way.
			InnerList.AddRange(testdefs);
		}

		/// <summary>
		/// Adds the TestDefinition array to the collection
		/// </summary>
		/// <param name="testdefs">The TestDefinition array to add</param>
		public void AddRange(TestDefinition[] testdefs)
		{
			InnerList.AddRange(testdefs);
		}

		/// <summary>
		/// Detects whether or not the TestDefinition is contained in the collection
		/// </summary>
		/// <param name="testdef">The TestDefinition object</param>
		/// <returns>true if the TestDefinition is contained in the collection.<br>
		/// Otherwise, it returns false.</br></returns>
		public bool Contains(TestDefinition testdef)
		{
			return List.Contains(testdef);
		}

		/// <summary>
		/// Detects the index of the TestDefinition contained in the collection
		/// </summary>
		/// <param name="testdef">The TestDefinition object</param>
		/// <returns>The index of the TestDefinition in the collection.<br>
		/// -1 is returned if the object does not exist.</br></returns>
		public int IndexOf(TestDefinition testdef)
		{
			return List.IndexOf(testdef);
		}

		/// <summary>
		/// Inserts the TestDefinition to the collection at the specified index
		/// </summary>
		/// <param name="index">The zero-based index where the TestDefinition is inserted</param>
		/// <param name="testdef">The TestDefinition to insert</param>
		/// <remarks>Nothing is occurred if the TestDefinition exists in the collection already.</remarks>
		public void Insert(int index, TestDefinition testdef)
		{
			// Does nothing if the item is already present, so its position does not change.
			if (!Contains(testdef))
				List.Insert(index, testdef);
		}

		/// <summary>
		/// Removes the TestDefinition from the collection
		/// </summary>
		/// <param name="testdef">The TestDefinition to remove</param>
		/// <remarks>Nothing is occurred if the TestDefinition does not exist in the collection.</remarks>
		public void Remove(TestDefinition testdef)
		{
			if (Contains(testdef))
				List.Remove(testdef);
		}

		/// <summary>
		/// Gets or sets the TestDefinition at the specified index in the InnerList
		/// </summary>
		public TestDefinition this[int index]
		{
			get { return (TestDefinition)List[index]; }
			set
			{
				// An assignment is ignored when the value is already in the collection, even if it
				// is at the same index.
				if (! Contains(value))
					List[index] = value;
			}
		}

		/// <summary>
		/// Gets or sets the TestDefinition with the specified name in the InnerList
		/// </summary>
		public TestDefinition this[string name]
		{
			get { return getTestDefinition(name); }
			set { setTestDefinition(name, value); }
		}

		private TestDefinition	getTestDefinition(string name)
		{
			int		index		= indexOf(name);
			// A name lookup returns the first match, or null when none matches.
			return (index < 0 ? null : this[index]);
		}

		private void			setTestDefinition(string name, TestDefinition testdef)
		{
			int		index		= indexOf(name);
			// Setting by an unknown name does nothing; it never adds the item.
			if (index >= 0)
				this[index] = testdef;
		}

		private int				indexOf(string name)
		{
			int		index		= -1;

			// A linear scan with ordinal string comparison, so names that differ only in case do
			// not match.
			for (int pos = 0; pos < Count; pos++)
			{
				if (this[pos].Name == name)
				{
					index			= pos;
					break;
				}
			}

			return index;
		}

		/// <summary>
		/// Copies the TestDefinitions in the collection to the specified TestDefinition array
		/// </summary>
		/// <param name="testdefs">The destination TestDefinition array</param>
		public void CopyTo(TestDefinition[] testdefs)
		{
			InnerList.CopyTo(testdefs);
		}
	}
}
