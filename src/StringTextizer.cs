using System;

namespace Agilent.B1500.Transport
{
  /// <summary>
  /// Textizer that create text from a string.
  /// </summary>
  public class StringTextizer : ITextizer<string>
  {
    #region ITextizer
    /// <summary>
    /// Convert a string to text.
    /// </summary>
    /// <param name="value">String that converted to text</param>
    /// <returns>Converted string</returns>
    public string Textize(string value)
    {
      // The value is returned unchanged, including null.
      return value;
    }
    #endregion ITextizer
  }
}
