using System;
using System.Collections;

namespace Agilent.B1500.Transport
{
  /// <summary>
  /// Terminal collection whose elements can be read but cannot be written.
  /// </summary>
  public class TerminalReadOnlyCollection : ReadOnlyCollectionBase 
  {
    #region Constructors and Destructor

    /// <summary>
    /// Create from TerminalCollection.
    /// </summary>
    /// <param name="terms">Source of create.</param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if arguments is null.
    /// </exception>
    public TerminalReadOnlyCollection(TerminalCollection terms)
    {
      // The terminals are copied once, so later changes to the source collection are not reflected
      // here.
      if (terms != null) {
        addRange(terms);
      }
      else {
        throw new ArgumentNullException();
      }
    }

    /// <summary>
    /// Create from Terminal[].
    /// </summary>
    /// <param name="terms">Source of create.</param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if arguments is null.
    /// </exception>
    public TerminalReadOnlyCollection(Terminal[] terms)
    {
      if (terms != null) {
        addRange(terms);
      }
      else {
        throw new ArgumentNullException();
      }
    }

    private void addRange(TerminalCollection terms)
    {
      // Duplicates and nulls in the source are copied as they are.
      InnerList.AddRange(terms);
    }

    private void addRange(Terminal[] terms)
    {
      InnerList.AddRange(terms);
    }

    #endregion Constructors and Destructor

    #region Public methods and operators

    /// <summary>
    /// Determines whether a Terminal instanse is in the TerminalReadOnlyCollection.
    /// </summary>
    /// <param name="term">The Terminal instance to locate in the TerminalReadOnlyCollection.</param>
    /// <returns>True if the Terminal is found in the collection otherwise false.</returns>
    public bool Contains(Terminal term)
    {
      return InnerList.Contains(term);
    }

    /// <summary>
    /// Searches for the specified Terminal instance 
    /// and returns the zero-based index of the first occurrence within the TerminalReadOnlyCollection.
    /// </summary>
    /// <param name="term">The Terminal instance to locate in the TerminalReadOnlyCollection.</param>
    /// <returns>The zero-based index of the first occurrence of value within the entire 
    /// TerminalReadOnlyCollection, if found; otherwise, -1.</returns>
    public int IndexOf(Terminal term)
    {
      return InnerList.IndexOf(term);
    }
    #endregion Instance Methods

    #region Operator this

    /// <summary>
    /// Gets the terminal instance at the specified index.
    /// </summary>
    /// <param name="index">The zero based index of the element to get.</param>
    /// <returns>The terminal instance at the specified index.</returns>
    public Terminal this[int index]
    {
      get { return ((Terminal)InnerList[index]); }
    }

    /// <summary>
    /// Returns a terminal instance specifed by its name.
    /// If there is no specified one, returns null.
    /// </summary>
    public Terminal this[string name]
    {
      get { return getTerminal(name); }
    }
    private Terminal getTerminal(string name)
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
        // A null entry, which only an array source could supply, throws here on the name lookup.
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
    /// <param name="terms">Array that receives the terminals.</param>
    public void CopyTo(Terminal[] terms)
    {
      // Copies from index 0; the array must hold at least Count items.
      InnerList.CopyTo(terms);
    }
    #endregion Operator this

  }
}
