using System;
using System.Collections;

namespace Agilent.B1500.Transport
{
  /// <summary>
  /// Collection instance whose elements can be read but cannot be written.
  /// </summary>
  public class TestCategoryReadOnlyCollection : ReadOnlyCollectionBase
  {
    #region Constructors and Destructor

    /// <summary>
    /// Create TestCategoryReadOnlyCollection from TestCategoryCollection.
    /// </summary>
    /// <param name="categories">Source of create.</param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if arguments is null.
    /// </exception>
    public TestCategoryReadOnlyCollection(TestCategoryCollection categories)
    {
      // Copies the categories once; later changes to the source are not seen.
      if (categories != null) {
        addRange(categories);
      }
      else {
        throw new ArgumentNullException();
      }
    }

    /// <summary>
    /// Create from TestCategory[].
    /// </summary>
    /// <param name="categories">Source of create.</param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if arguments is null.
    /// </exception>
    public TestCategoryReadOnlyCollection(TestCategory[] categories)
    {
      if (categories != null) {
        addRange(categories);
      }
      else {
        throw new ArgumentNullException();
      }
    }

    private void addRange(TestCategoryCollection categories)
    {
      // Duplicates and nulls in the source are kept as they are.
      InnerList.AddRange(categories);
    }

    private void addRange(TestCategory[] categories)
    {
      InnerList.AddRange(categories);
    }

    #endregion Constructors and Destructor

    #region Public methods and operators

    /// <summary>
    /// Determines whether a test category instanse is in the TestCategoryReadOnlyCollection.
    /// </summary>
    /// <param name="category">The TestCategory instance to locate in the TestCategoryReadOnlyCollection.</param>
    /// <returns>True if the TestCategory is found in the collection otherwise false.</returns>
    public bool Contains(TestCategory category)
    {
      return InnerList.Contains(category);
    }

    /// <summary>
    /// Searches for the specified TestCategory instance 
    /// and returns the zero-based index of the first occurrence within the TestCategoryReadOnlyCollection.
    /// </summary>
    /// <param name="category">The TestCategory instance to locate in the TestCategoryReadOnlyCollection.</param>
    /// <returns>The zero-based index of the first occurrence of value within the entire 
    /// TestCategoryReadOnlyCollection, if found; otherwise, -1.</returns>
    public int IndexOf(TestCategory category)
    {
      return InnerList.IndexOf(category);
    }
    #endregion Instance Methods

    #region Operator this

    /// <summary>
    /// Gets the test category instance at the specified index.
    /// </summary>
    /// <param name="index">The zero based index of the element to get.</param>
    /// <returns>The test category instance at the specified index.</returns>
    public TestCategory this[int index]
    {
      get { return ((TestCategory)InnerList[index]); }
    }

    /// <summary>
    /// Returns a TestCategory instance specifed by its name.
    /// If there is no specified one, returns null.
    /// </summary>
    public TestCategory this[string name]
    {
      get { return getTestCategory(name); }
    }
    private TestCategory getTestCategory(string name)
    {
      int ix = indexOf(name);
      if (ix < 0)
      {
        return null;
      }
      return this[ix];
    }
    private int indexOf(string name)
    {
      int result = -1;
      for (int i = 0; i < Count; i++)
      {
        // A null entry from an array source throws here.
        if (this[i].Name == name)
        {
          result = i;
          break;
        }
      }
      return result;
    }

    /// <summary>
    /// Copies the current collection to the given array.
    /// </summary>
    /// <param name="categories">Array that receives the test categories.</param>
    public void CopyTo(TestCategory[] categories)
    {
      // The target array must hold at least Count items from index 0.
      InnerList.CopyTo(categories);
    }
    #endregion Operator this

  }
}
