using System;
using Agilent.B1500.Transport.ServiceInterface;
using System.Collections;

namespace Agilent.B1500.Transport
{
  /// <summary>
  /// A collection of Terminal instances.
  /// </summary>
  public class TerminalCollection : CollectionBase
  {
    /// <summary>
    /// Constructs a TerminalCollection instance.
    /// </summary>
    public TerminalCollection()
      : base()
    {
    }

    #region Override of CollectionBase
    /// <summary>
    /// Adds a terminal instance to the collection.
    /// </summary>
    /// <param name="term">The terminal instance to add.</param>
    /// <returns>The position into which the new element was inserted.</returns>
    public int Add(Terminal term)
    {
      // Duplicates are detected by reference, so two Terminals with the same name can both be
      // added; on a duplicate the existing index is returned.
      int index = IndexOf(term);
      if (index < 0)
      {
        index = List.Add(term);
      }
      return index;
    }

    /// <summary>
    /// Adds the elements of a collection to the end of the TerminalCollection.
    /// </summary>
    /// <param name="terms">terminals to add.</param>
    public void AddRange(TerminalCollection terms)
    {
      // AddRange bypasses the duplicate check and the CollectionBase hooks, so it can insert the
      // same instance twice or add null.
      InnerList.AddRange(terms);
    }

    /// <summary>
    /// Adds the elements of a collection to the end of the TerminalCollection.
    /// </summary>
    /// <param name="terms">terminals to add.</param>
    public void AddRange(Terminal[] terms)
    {
      InnerList.AddRange(terms);
    }

    /// <summary>
    /// Determines whether a terminal instanse is in the TerminalCollection.
    /// </summary>
    /// <param name="term">The Terminal instance to locate in the TerminalCollection.</param>
    /// <returns>True if the Terminal is found in the collection otherwise false.</returns>
    public bool Contains(Terminal term)
    {
      return List.Contains(term);
    }

    /// <summary>
    /// Searches for the specified Terminal instance 
    /// and returns the zero-based index of the first occurrence within the TerminalCollection.
    /// </summary>
    /// <param name="term">The Terminal instance to locate in the TerminalCollection.</param>
    /// <returns>The zero-based index of the first occurrence of value within the entire 
    /// TerminalCollection, if found; otherwise, -1</returns>
    public int IndexOf(Terminal term)
    {
      return List.IndexOf(term);
    }

    /// <summary>
    /// Inserts a terminal into the TerminalCollection at the specified index.
    /// </summary>
    /// <param name="index">The zero-based index at which value should be inserted.</param>
    /// <param name="term">The Terminal to insert.</param>
    public void Insert(int index, Terminal term)
    {
      // An instance already present is silently ignored, leaving indexes unchanged.
      if (!Contains(term))
      {
        List.Insert(index, term);
      }
    }

    /// <summary>
    /// Removes a specific Terminal instance from the TerminalCollection.
    /// </summary>
    /// <param name="term">The terminal instance to remove from the TerminalCollection.</param>
    public void Remove(Terminal term)
    {
      if (Contains(term))
      {
        List.Remove(term);
      }
    }

    /// <summary>
    /// Gets or sets the terminal instance at the specified index.
    /// </summary>
    /// <param name="index">The zero based index of the element to get or set.</param>
    /// <returns>The terminal instance at the specified index.</returns>
    public Terminal this[int index]
    {
      get { return ((Terminal)List[index]); }
      set
      {
        // Assigning an instance already in the collection, even at its own index, is silently
        // ignored.
        if (!Contains(value))
        {
          List[index] = value;
        }
      }
    }
    #endregion


    /// <summary>
    /// Returns a terminal instance specifed by its name.
    /// If there is no specified one, returns null.
    /// </summary>
    public Terminal this[string name]
    {
      get { return getTerminal(name); }
      set { setTerminal(name, value); }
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
    private void setTerminal(string name, Terminal term)
    {
      // When no terminal has that name, the set does nothing.
      int ix = indexOf(name);
      if (ix >= 0)
      {
        this[ix] = term;
      }
    }
    private int indexOf(string name)
    {
      int result = -1;
      for (int i = 0; i < Count; i++)
      {
        // Returns the first terminal with an exactly equal name; a null name matches only a null
        // Name.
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
  }
}
