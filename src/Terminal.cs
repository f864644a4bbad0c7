using System;
using System.Collections.Specialized;
using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Transport
{
  /// <summary>
  /// Terminal information.
  /// Instance is created for each.
  /// This has all information of PackageObject to commnicate with the package service.
  /// </summary>
  public class Terminal
  {
    /// <summary>
    /// Constructs a Terminal instance.
    /// </summary>
    /// <param name="name">Name of the ternimal.</param>
    /// <exception cref="System.ArgumentNullException">
    ///    Thrown if name is null or empty.
    /// </exception>
    public Terminal(string name)
      :this(name, null)
    {
    }

    /// <summary>
    /// Constructs a Terminal instance.
    /// </summary>
    /// <param name="name">Name of the ternimal.</param>
    /// <param name="ports">Port name list of the ternimal.</param>
    /// <exception cref="System.ArgumentNullException">
    ///    Thrown if name is null or empty.
    /// </exception>
    public Terminal(string name, string[] ports)
    {
      // The form must exist before Name is set, because the Name setter writes into it.
      initForm();
      // Throws ArgumentNullException for null or empty names, after the form is already built.
      Name = name;
      if (ports != null) {
        Ports.AddRange(ports);
      }
    }

    private void initForm()
    {
      TerminalForm form = new TerminalForm();
      form.Name = string.Empty;
      form.PortList = null;
      termForm = form;
      portCollection = new StringCollection();
    }
    /// <summary>
    /// Constructs Terminal instance from XML document
    /// </summary>
    /// <param name="navigator">PackageNavigator instance of the document.</param>
    /// <exception cref="System.ArgumentNullException">
    /// 1. Thrown if arguments is null.
    /// </exception>
    public Terminal(PackageNavigator navigator)
    {
      // The name path selects an attribute; a missing attribute gives null and the Name setter
      // throws, which surfaces as PackageDataIncorrectException.
      if (navigator != null) {
        initForm();
        //Initialize the properties
        try {
          Name = getNameFromXml(navigator);
          // Replaces the empty collection made by initForm with the ports read from the document.
          portCollection = createPortCollection(navigator);
        }
        catch (SystemException e) {
          throw new PackageDataIncorrectException(e);
        }
      }
      else {
        throw new ArgumentNullException();
      }
    }

    private string getNameFromXml(PackageNavigator navigator)
    {
      return getTextFromXml(navigator, TerminalForm.NamePath);
    }

    private string getTextFromXml(PackageNavigator navigator, string location)
    {
      string result = null;
      PackageNavigator attNav = navigator.Select(location);
      if (attNav != null) {
        result = attNav.Value;
      }
      return result;
    }

    /// <summary>
    /// Returns TerminalForm instance.
    /// </summary>
    public TerminalForm Form
    {
      get { return getForm(); }
    }

    private TerminalForm getForm()
    {
      // The port array is rebuilt from Ports on every read, so edits to Ports show up in the next
      // Form.
      buildForm();
      return termForm;
    }

    private void buildForm()
    {
      // An empty port collection yields a null PortList, so no PortList element is serialized.
      termForm.PortList = createPortArray(portCollection);
    }

    /// <summary>
    /// Returns/sets the name.
    /// </summary>
    public string Name
    {
      get { return termForm.Name; }
      set { setName(value); }
    }
    private void setName(string name)
    {
      if (name != null && name.Length > 0)
      {
        termForm.Name = name;
      }
      else
      {
        throw new ArgumentNullException();
      }
    }

    /// <summary>
    /// Returns a port name collection instance of the terminal.
    /// The returned instance can change by user.
    /// </summary>
    public StringCollection Ports
    {
      get { return portCollection; }
    }

    /// <summary>
    /// Add port name to port name list.
    /// </summary>
    /// <param name="port">A port name.</param>
    /// <returns>Added port name.</returns>
    public string AddPort(string port)
    {
      Ports.Add(port);
      return port;
    }

    private string[] createPortArray(StringCollection portc)
    {
      string[] result = null;
      if (portc != null && portc.Count > 0) {
        result = new string[portc.Count];
        portc.CopyTo(result, 0);
      }
      return result;
    }

    private StringCollection createPortCollection(PackageNavigator navigator)
    {
      StringCollection portc = new StringCollection();
      // Advances with the parent navigator's GetNext, so the loop depends on that navigator
      // tracking the last selection.
      for (PackageNavigator port = navigator.Select(TerminalForm.PortPath);
        port != null;
        port = navigator.GetNext()) {
          portc.Add(port.Value);
      }
      return portc;
    }

    #region private variables
    private TerminalForm termForm;
    private StringCollection portCollection;
    #endregion
  }
}
