using System;
using System.Xml.Serialization;
using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Transport
{
  /// <summary>
  /// Test data instance.
  /// Instance is created for each.
  /// This has all information of test data following TestData schema.
  /// </summary>
  public class TestData
  {
    /// <summary>
    /// Create TestData from given package components.
    /// </summary>
    /// <param name="setup">TestSetup package component.</param>
    /// <param name="data">MeasurementData package component.</param>
    /// <exception cref="System.ArgumentNullException">
    /// 1. Thrown if setup is null.
    /// 2. Thrown if data is null.
    /// </exception>
    public TestData(TestSetup setup, MeasurementData data)
    {
      // Both setters reject null, so a TestData always holds a setup and measurement data once
      // construction succeeds.
      initForm();
      this.TestSetup = setup;
      this.MeasurementData = data;
    }

    private void initForm()
    {
      TestDataForm form = new TestDataForm();
      form.TestSetup = null;
      form.MeasurementData = null;
      tdataForm = form;
      testSetup = null;
      measData = null;
    }

    /// <summary>
    /// TestData constructor.
    /// </summary>
    /// <param name="navigator">PackageNavigator instance of the document.</param>
    /// <exception cref="System.ArgumentNullException">
    /// 1. Thrown if navigator is null.
    /// </exception>
    public TestData(PackageNavigator navigator)
    {
      if (navigator != null) {
        initForm();
        //Initialize the properties
        try {
            // If either element is absent, the create method returns null, the setter throws, and
            // the error is reported as PackageDataIncorrectException.
            this.TestSetup = createTestSetup(navigator);
            this.MeasurementData = createMeasurementData(navigator);
        }
        catch (SystemException e) {
          throw new PackageDataIncorrectException(e);
        }
      }
      else {
        throw new ArgumentNullException();
      }
    }

    /// <summary>
    /// TestData constructor.
    /// </summary>
    /// <param name="navigator">PackageStreamNavigator instance of the document.</param>
    /// <exception cref="System.ArgumentNullException">
    /// 1. Thrown if navigator is null.
    /// </exception>
    public TestData(PackageStreamNavigator navigator)
    {
      if (navigator == null) {
        throw new ArgumentNullException();
      }
      initForm();
      //Initialize the properties
      try {
        // The outer element's name bounds the walk, so only its direct inner elements are visited.
        string testName = navigator.LocalName;
        while (navigator.MoveToNextInnerElement(testName)) {
          switch (navigator.LocalName) {
            case TestDataForm.TestSetupName:
              // A repeated element overwrites the earlier one; the last occurrence wins.
              this.TestSetup = createTestSetup(navigator);
              break;
            case TestDataForm.MeasurementDataName:
              this.MeasurementData = createMeasurementData(navigator);
              break;
            // Unknown inner elements are skipped.
            default:
              break;
          }
        }
        // Both parts are required; a missing one fails here instead of leaving a half-built
        // object.
        if (this.TestSetup == null || this.MeasurementData == null) {
          throw new PackageDataIncorrectException();
        }
      }
      catch (SystemException e) {
        throw new PackageDataIncorrectException(e);
      }
    }

    private TestSetup createTestSetup(PackageNavigator navigator)
    {
      TestSetup setting = null;
      PackageNavigator setup = navigator.Select(TestDataForm.TestSetupPath);
      if (setup != null) {
        setting = new TestSetup(setup);
      }
      return setting;
    }

    private TestSetup createTestSetup(PackageStreamNavigator navigator)
    {
      if (navigator.LocalName != TestDataForm.TestSetupName) {
        return null;
      }
      // The setup is read through a tree navigator while the measurement data below reads straight
      // from the stream.
      return new TestSetup(navigator.PackageNavigator);
    }

    private MeasurementData createMeasurementData(PackageNavigator navigator)
    {
      MeasurementData mdata = null;
      PackageNavigator data = navigator.Select(TestDataForm.MeasurementDataPath);
      if (data != null) {
        mdata = new MeasurementData(data);
      }
      return mdata;
    }

    private MeasurementData createMeasurementData(PackageStreamNavigator navigator)
    {
      if (navigator.LocalName != TestDataForm.MeasurementDataName) {
        return null;
      }
      return new MeasurementData(navigator);
    }

    /// <summary>
    /// Returns TestDataForm instance.
    /// </summary>
    public TestDataForm Form
    {
      get { return getForm(); }
    }

    private TestDataForm getForm()
    {
      buildForm();
      return tdataForm;
    }

    private void buildForm()
    {
      TestSetupForm tsetup = null;
      MeasurementDataForm mdata = null;
      // Null checks are defensive, since both fields are non-null after any successful
      // constructor.
      if (testSetup != null) {
        tsetup = testSetup.Form;
      }
      if (measData != null) {
        mdata = measData.Form;
      }
      tdataForm.TestSetup = tsetup;
      tdataForm.MeasurementData = mdata;
    }

    /// <summary>
    /// Returns or sets the TestSetup package component.
    /// </summary>
    public TestSetup TestSetup
    {
      get { return testSetup; }
      set { setTestSetup(value); }
    }
    private void setTestSetup(TestSetup setup)
    {
      if (setup != null) {
        testSetup = setup;
      }
      else {
        throw new ArgumentNullException();
      }
    }

    /// <summary>
    /// Returns or sets the MeasurementData package component.
    /// </summary>
    public MeasurementData MeasurementData
    {
      get { return measData; }
      set { setMeasurementData(value); }
    }
    private void setMeasurementData(MeasurementData data)
    {
      if (data != null) {
        measData = data;
      }
      else {
        throw new ArgumentNullException();
      }
    }

    #region private variables

    private TestDataForm tdataForm;
    private TestSetup testSetup;
    private MeasurementData measData;
    #endregion
  }
}
