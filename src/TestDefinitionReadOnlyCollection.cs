using Agilent.B1500.Transport.ServiceInterface;
using System;
using System.Collections;

namespace Agilent.B1500.Transport
{
	/// <summary>
	/// ReadOnly collection of TestDefinition
	/// </summary>
	public class TestDefinitionReadOnlyCollection : ReadOnlyCollectionBase
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="testdefs">The TestDefinitionCollection</param>
		public TestDefinitionReadOnlyCollection(TestDefinitionCollection testdefs) : base()
		{
			// Copies the items once at construction; later changes to the source collection are
			// not reflected here.
			if (testdefs != null)
				addRange(testdefs);
			else
				throw new ArgumentNullException();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="testdefs">The TestDefinition array</param>
		public TestDefinitionReadOnlyCollection(TestDefinition[] testdefs) : base()
		{
			if (testdefs != null)
				addRange(testdefs);
			else
				throw new ArgumentNullException();
		}

		private void	addRange(TestDefinitionCollection testdefs)
		{
			InnerList.AddRange(testdefs);
		}

		private void	addRange(TestDefinition[] testdefs)
		{
			InnerList.AddRange(testdefs);
		}

		/// <summary>
		/// Detects whether or not the TestDefinition is contained in the collection
		/// </summary>
		/// <param name="testdef">The TestDefinition to be detected</param>
		/// <returns>true if the TestDefinition exists in the collection. Otherwise, false.</returns>
		public bool	Contains(TestDefinition testdef)
		{
			return InnerList.Contains(testdef);
		}

		/// <summary>
		/// Detects the index of the TestDefinition contained in the collection
		/// </summary>
		/// <param name="testdef">The TestDefinition object</param>
		/// <returns><para>The index of the TestDefinition in the collection.</para>
		/// <para>-1 is returned if the object does not exist.</para></returns>
		public int	IndexOf(TestDefinition testdef)
		{
			return InnerList.IndexOf(testdef);
		}

		/// <summary>
		/// Gets the TestDefinition at the specified index in the InnerList
		/// </summary>
		public TestDefinition this[int index]
		{
			get { return (TestDefinition)InnerList[index]; }
		}

		/// <summary>
		/// Gets the TestDefinition with the specified name in the InnerList
		/// </summary>
		public TestDefinition this[string name]
		{
			get { return getTestDefinition(name); }
		}

		private TestDefinition	getTestDefinition(string name)
		{
			int		index		= indexOf(name);
			return (index < 0 ? null : this[index]);
		}

		/// <summary>
		/// Returns the first item whose Name matches exactly, or -1 when none does.
		/// </summary>
		private int				indexOf(string name)
		{
			int		index		= -1;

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
		public void	CopyTo(TestDefinition[] testdefs)
		{
			InnerList.CopyTo(testdefs);
		}
	}
}
