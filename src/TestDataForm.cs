using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Transport
{
  /// <summary>
  /// Serializable test data definition of "TestData".
  /// </summary>
  [XmlTypeAttribute(Namespace = PrefixAndNamespaceUri.NsUriF)]
  public class TestDataForm
  {
    #region Constants

    /// <summary>
    /// String of "TestSetup".
    /// </summary>
    public const string TestSetupName = "TestSetup";
    /// <summary>
    /// String of "MeasurementData".
    /// </summary>
    public const string MeasurementDataName = "MeasurementData";
    /// <summary>
    /// Qualified name of "TestSetup".
    /// </summary>
    public const string TestSetupQName =
      PrefixAndNamespaceUri.StaPref +
      PrefixAndNamespaceUri.Colon + TestSetupName;
    /// <summary>
    /// Qualified name of "MeasurementData".
    /// </summary>
    public const string MeasurementDataQName =
      PrefixAndNamespaceUri.StaPref +
      PrefixAndNamespaceUri.Colon + MeasurementDataName;
    /// <summary>
    /// Path of TestSetup
    /// </summary>
    public const string TestSetupPath = TestSetupQName;
    /// <summary>
    /// Path of MeasurementData
    /// </summary>
    public const string MeasurementDataPath = MeasurementDataQName;
    #endregion

    /// <summary>
    /// TestSetup of the test data.
    /// </summary>
    [XmlElement(TestSetupName)]
    public TestSetupForm TestSetup;
    /// <summary>
    /// MeasurmentData of the test data.
    /// </summary>
    [XmlElement(MeasurementDataName)]
    public MeasurementDataForm MeasurementData;
  }
}
