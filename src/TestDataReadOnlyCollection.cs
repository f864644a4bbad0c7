using System;
using System.Collections;

namespace Agilent.B1500.Transport
{
  /// <summary>
  /// Collection instance whose elements can be read but cannot be written.
  /// </summary>
  public class TestDataReadOnlyCollection : ReadOnlyCollectionBase 
  {
    #region Constructors and Destructor

    /// <summary>
    /// Create TestDataReadOnlyCollection from TestDataCollection.
    /// </summary>
    /// <param name="tests">Source of create.</param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if arguments is null.
    /// </exception>
    public TestDataReadOnlyCollection(TestDataCollection tests)
    {
      // Copies the tests once; later changes to the source are not seen.
      if (tests != null) {
        addRange(tests);
      }
      else {
        throw new ArgumentNullException();
      }
    }

    /// <summary>
    /// Create TestDataReadOnlyCollection from TestData[].
    /// </summary>
    /// <param name="tests">Source of create.</param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if arguments is null.
    /// </exception>
    public TestDataReadOnlyCollection(TestData[] tests)
    {
      if (tests != null) {
        addRange(tests);
      }
      else {
        throw new ArgumentNullException();
      }
    }

    private void addRange(TestDataCollection tests)
    {
      InnerList.AddRange(tests);
    }

    private void addRange(TestData[] tests)
    {
      // Duplicates and nulls in the source are kept as they are.
      InnerList.AddRange(tests);
    }

    #endregion Constructors and Destructor

    #region Public methods and operators

    /// <summary>
    /// Determines whether a TestData instanse is in the TestDataReadOnlyCollection.
    /// </summary>
    /// <param name="test">The TestData instance to locate in the TestDataReadOnlyCollection.</param>
    /// <returns>True if test is found in the TestDataReadOnlyCollection otherwise false.</returns>
    public bool Contains(TestData test)
    {
      return InnerList.Contains(test);
    }

    /// <summary>
    /// Searches for the specified TestData instance 
    /// and returns the zero-based index of the first occurrence within the TestDataReadOnlyCollection.
    /// </summary>
    /// <param name="test">The TestData instance to locate in the TestDataReadOnlyCollection.</param>
    /// <returns>The zero-based index of the first occurrence of value within the entire 
    /// TestDataReadOnlyCollection, if found; otherwise, -1.</returns>
    public int IndexOf(TestData test)
    {
      return InnerList.IndexOf(test);
    }
    #endregion Instance Methods

    #region Operator this

    /// <summary>
    /// Gets the test data instance at the specified index.
    /// </summary>
    /// <param name="index">The zero based index of the element to get.</param>
    /// <returns>The test data instance at the specified index.</returns>
    public TestData this[int index]
    {
      get { return ((TestData)InnerList[index]); }
    }

    /// <summary>
    /// Copies the current collection to the given array.
    /// </summary>
    /// <param name="tests">Array that receives the test data.</param>
    public void CopyTo(TestData[] tests)
    {
      // The target array must hold at least Count items from index 0.
      InnerList.CopyTo(tests);
    }
    #endregion Operator this

  }
}
