using System;
using Agilent.B1500.Transport.ServiceInterface;
using System.Collections;

namespace Agilent.B1500.Transport
{
  /// <summary>
  /// A collection of TestCategory instances.
  /// </summary>
  public class TestCategoryCollection : CollectionBase
  {
    /// <summary>
    /// Constructs a TestCategoryCollection instance.
    /// </summary>
    public TestCategoryCollection()
      : base()
    {
    }

    #region Override of CollectionBase
    /// <summary>
    /// Adds a test category instance to the collection.
    /// </summary>
    /// <param name="category">The test category instance to add.</param>
    /// <returns>The position into which the new element was inserted.</returns>
    public int Add(TestCategory category)
    {
      // Duplicates are detected by reference; a second category with the same name is still added.
      int index = IndexOf(category);
      if (index < 0)
      {
        index = List.Add(category);
      }
      return index;
    }

    /// <summary>
    /// Adds the elements of a collection to the end of the TestCategoryCollection.
    /// </summary>
    /// <param name="categories">test categories to add.</param>
    public void AddRange(TestCategoryCollection categories)
    {
      // Bypasses the duplicate check, so the same instance or null can be added more than once.
      InnerList.AddRange(categories);
    }

    /// <summary>
    /// Adds the elements of a collection to the end of the TestCategoryCollection.
    /// </summary>
    /// <param name="categories">test categories to add.</param>
    public void AddRange(TestCategory[] categories)
    {
      InnerList.AddRange(categories);
    }

    /// <summary>
    /// Determines whether a test category instanse is in the TestCategoryCollection.
    /// </summary>
    /// <param name="category">The TestCategory instance to locate in the TestCategoryCollection.</param>
    /// <returns>True if the TestCategory is found in the collection otherwise false.</returns>
    public bool Contains(TestCategory category)
    {
      return List.Contains(category);
    }

    /// <summary>
    /// Searches for the specified TestCategory instance 
    /// and returns the zero-based index of the first occurrence within the collection.
    /// </summary>
    /// <param name="category">The TestCategory instance to locate in the TestCategoryCollection.</param>
    /// <returns>The zero-based index of the first occurrence of value within the entire 
    /// TestCategoryCollection, if found; otherwise, -1</returns>
    public int IndexOf(TestCategory category)
    {
      return List.IndexOf(category);
    }

    /// <summary>
    /// Inserts a test category into the TestCategoryCollection at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index at which value should be inserted.</param>
    /// <param name="category">The TestCategory to insert.</param>
    public void Insert(int index, TestCategory category)
    {
      // An instance already present is silently skipped.
      if (!Contains(category))
      {
        List.Insert(index, category);
      }
    }

    /// <summary>
    /// Removes a specific TestCategory instance from the TestCategoryCollection.
    /// </summary>
    /// <param name="category">The test category instance to remove from the TestCategoryCollection.</param>
    public void Remove(TestCategory category)
    {
      if (Contains(category))
      {
        List.Remove(category);
      }
    }

    /// <summary>
    /// Gets or sets the test category instance at the specified index.
    /// </summary>
    /// <param name="index">The zero based index of the element to get or set.</param>
    /// <returns>The test category instance at the specified index.</returns>
    public TestCategory this[int index]
    {
      get { return ((TestCategory)List[index]); }
      set
      {
        // Assigning an instance already in the collection, even at its own slot, does nothing.
        if (!Contains(value))
        {
          List[index] = value;
        }
      }
    }
    #endregion


    /// <summary>
    /// Returns a test category instance specifed by its name.
    /// If there is no specified one, returns null.
    /// </summary>
    public TestCategory this[string name]
    {
      get { return getTestCategory(name); }
      set { setTestCategory(name, value); }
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
    private void setTestCategory(string name, TestCategory category)
    {
      // An unknown name makes the set a no-op.
      int ix = indexOf(name);
      if (ix >= 0)
      {
        this[ix] = category;
      }
    }
    private int indexOf(string name)
    {
      int result = -1;
      for (int i = 0; i < Count; i++)
      {
        // Returns the first match by exact name.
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
  }
}
