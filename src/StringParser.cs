using System;

namespace Agilent.B1500.Transport
{
  /// <summary>
  /// Parser that create string from a text.
  /// </summary>
  public class StringParser : IParser<string>
  {
    #region IParser<string>

    /// <summary>
    /// Convert text to string.
    /// </summary>
    /// <param name="text">Text to convert.</param>
    /// <returns>Converted string.</returns>
    /// <exception cref="System.ArgumentNullException">
    ///    Not thrown.
    /// </exception>
    /// <exception cref="Agilent.B1500.Transport.ServiceInterface.ParserFormatException">
    ///    Not thrown.
    /// </exception>
    public string Parse(string text)
    {
      // The text is returned unchanged, so null in gives null out and no format error is raised.
      return text;
    }

    #endregion IParser<string>
  }
}
