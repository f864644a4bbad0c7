using System;
using Agilent.B1500.Transport.ServiceInterface;
using System.Collections;

namespace Agilent.B1500.Transport
{
  /// <summary>
  /// A collection of TestData instances.
  /// </summary>
  public class TestDataCollection : CollectionBase
  {
    /// <summary>
    /// Constructs a TestDataCollection instance.
    /// </summary>
    public TestDataCollection()
      : base()
    {
    }

    #region Override of CollectionBase
    /// <summary>
    /// Adds a test data instance to the collection.
    /// </summary>
    /// <param name="test">The test data instance to add.</param>
    /// <returns>The position into which the new element was inserted.</returns>
    public int Add(TestData test)
    {
      // Duplicates are detected by reference only.
      int index = IndexOf(test);
      if (index < 0)
      {
        index = List.Add(test);
      }
      return index;
    }

    /// <summary>
    /// Adds the elements of a collection to the end of the TestDataCollection.
    /// </summary>
    /// <param name="tests">tests to add.</param>
    public void AddRange(TestDataCollection tests)
    {
      // Bypasses the duplicate check, so the same instance or null can be added twice.
      InnerList.AddRange(tests);
    }

    /// <summary>
    /// Adds the elements of a collection to the end of the TestDataCollection.
    /// </summary>
    /// <param name="tests">tests to add.</param>
    public void AddRange(TestData[] tests)
    {
      InnerList.AddRange(tests);
    }

    /// <summary>
    /// Determines whether a test data instance is in the TestDataCollection.
    /// </summary>
    /// <param name="test">The TestData instance to locate in the TestDataCollection.</param>
    /// <returns>True if the TestData is found in the collection otherwise false.</returns>
    public bool Contains(TestData test)
    {
      return List.Contains(test);
    }

    /// <summary>
    /// Searches for the specified TestData instance 
    /// and returns the zero-based index of the first occurrence within the TestDataCollection.
    /// </summary>
    /// <param name="test">The TestData instance to locate in the TestDataCollection.</param>
    /// <returns>The zero-based index of the first occurrence of value within the entire 
    /// TestDataCollection, if found; otherwise, -1</returns>
    public int IndexOf(TestData test)
    {
      return List.IndexOf(test);
    }

    /// <summary>
    /// Inserts a test data into the TestDataCollection at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index at which value should be inserted.</param>
    /// <param name="test">The TestData to insert.</param>
    public void Insert(int index, TestData test)
    {
      // An instance already present is silently skipped.
      if (!Contains(test))
      {
        List.Insert(index, test);
      }
    }

    /// <summary>
    /// Removes a specific TestData instance from the TestDataCollection.
    /// </summary>
    /// <param name="test">The test data instance to remove from the TestDataCollection.</param>
    public void Remove(TestData test)
    {
      if (Contains(test))
      {
        List.Remove(test);
      }
    }

    /// <summary>
    /// Gets or sets the test data instance at the specified index.
    /// </summary>
    /// <param name="index">The zero based index of the element to get or set.</param>
    /// <returns>The test data instance at the specified index.</returns>
    public TestData this[int index]
    {
      get { return ((TestData)List[index]); }
      set
      {
        // Assigning an instance already in the collection does nothing.
        if (!Contains(value))
        {
          List[index] = value;
        }
      }
    }
    #endregion
    
    /// <summary>
    /// Copies the current collection to the given array.
    /// </summary>
    /// <param name="tests">Array that receives the test data.</param>
    public void CopyTo(TestData[] tests)
    {
      // The target array must hold at least Count items from index 0.
      InnerList.CopyTo(tests);
    }
  }
}
