using System;
using System.Xml.Serialization;
using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Transport
{
  /// <summary>
  /// Test category information.
  /// Instance is created for each.
  /// This has all information of test category following PropertyCategory schema.
  /// </summary>
  public class TestCategory
  {
    /// <summary>
    /// Create empty TestCategory.
    /// </summary>
    public TestCategory(string name)
      :this(name, null)
    {
    }

    /// <summary>
    /// Create empty TestCategory.
    /// </summary>
    public TestCategory(string name, string description)
    {
      // The form must exist before Name is set; a null or empty name throws ArgumentNullException.
      initForm();
      Name = name;
      Description = description;
    }

    private void initForm()
    {
      TestCategoryForm form = new TestCategoryForm();
      form.Name = string.Empty;
      form.Description = null;
      form.PropertyList = null;
      categoryForm = form;
      propertyCollection = new ParameterCollection();
      // Null marks the read-only view as stale; Properties rebuilds it on the next read.
      propertyROCollection = null;
    }

    /// <summary>
    /// Create TestCategory from XML documentt.
    /// </summary>
    /// <param name="navigator">PackageNavigator instance of the document.</param>
    /// <exception cref="System.ArgumentNullException">
    /// 1. Thrown if navigator is null.
    /// </exception>
    public TestCategory(PackageNavigator navigator)
    {
      if (navigator != null) {
        initForm();
        // Initialize the properties.
        try {
          Name = getNameFromXml(navigator);
          Description = getDescriptionFromXml(navigator);
          // Replaces the empty collection from initForm; the cached read-only view is still null,
          // so it is built from the new collection.
          propertyCollection = createPropertyCollection(navigator);
        }
        catch (SystemException e) {
          // Any SystemException, including the ArgumentNullException from a missing name, is
          // reported as PackageDataIncorrectException.
          throw new PackageDataIncorrectException(e);
        }
      }
      else {
        throw new ArgumentNullException();
      }
    }

    private string getNameFromXml(PackageNavigator navigator)
    {
      return getTextFromXml(navigator, TestCategoryForm.NamePath);
    }

    private string getDescriptionFromXml(PackageNavigator navigator)
    {
      return getTextFromXml(navigator, TestCategoryForm.DescriptionQName);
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
    /// Returns TestCategoryForm instance.
    /// </summary>
    public TestCategoryForm Form
    {
      get { return getForm(); }
    }

    private TestCategoryForm getForm()
    {
      buildForm();
      return categoryForm;
    }

    private void buildForm()
    {
      // Regenerated on every Form read; no properties gives a null PropertyList, so no list is
      // serialized.
      categoryForm.PropertyList = createParameterFormArray(propertyCollection);
    }

    /// <summary>
    /// Returns/sets the name.
    /// </summary>
    public string Name
    {
      get { return categoryForm.Name; }
      set { setName(value); }
    }
    private void setName(string name)
    {
      if (name != null && name.Length > 0)
      {
        categoryForm.Name = name;
      }
      else
      {
        throw new ArgumentNullException();
      }
    }

    /// <summary>
    /// Returns/sets the description.
    /// </summary>
    public string Description
    {
      get { return categoryForm.Description; }
      set { categoryForm.Description = value; }
    }

    /// <summary>
    /// Returns a read only property collection of the category.
    /// </summary>
    public ParameterReadOnlyCollection Properties
    {
      get {
        // The view is a snapshot of the collection, so it is cached until AddProperty clears it.
        if (propertyROCollection == null) {
          return propertyROCollection = new ParameterReadOnlyCollection(properties);
        }
        return propertyROCollection;
      }
    }
    private ParameterCollection properties
    {
      get { return propertyCollection; }
    }
    private void resetProperties()
    {
      // Create new read only collecton from parameters.
      propertyROCollection = null;
    }

    /// <summary>
    /// Add property to property list.
    /// </summary>
    /// <param name="parm">A Parameter instance.</param>
    /// <returns>Added Parameter instance.</returns>
    public Parameter AddProperty(Parameter parm)
    {
      // Whether duplicates or null are accepted depends on ParameterCollection.Add.
      this.properties.Add(parm);
      // Must follow the Add; otherwise Properties would keep returning a snapshot without the new
      // property.
      resetProperties();
      return parm;
    }

    /// <summary>
    /// Add integer value property to property list.
    /// </summary>
    public Parameter AddProperty(string name, int index, int val)
    {
      Parameter parm = new Parameter(name, index, val);
      return AddProperty(parm);
    }

    /// <summary>
    /// Add double value property to property list.
    /// </summary>
    public Parameter AddProperty(string name, int index, double val)
    {
      Parameter parm = new Parameter (name, index, val);
      return AddProperty(parm);
    }

    /// <summary>
    /// Add string value property to property list.
    /// </summary>
    public Parameter AddProperty(string name, int index, string val)
    {
      Parameter parm = new Parameter(name, index, val);
      return AddProperty(parm);
    }

    /// <summary>
    /// Add bool value property to property list.
    /// </summary>
    public Parameter AddProperty(string name, int index, bool val)
    {
      Parameter parm = new Parameter(name, index, val);
      return AddProperty(parm);
    }

    /// <summary>
    /// Add DateTime value property to property list.
    /// </summary>
    public Parameter AddProperty (string name, int index, DateTime val)
    {
      Parameter parm = new Parameter(name, index, val);
      return AddProperty(parm);
    }

    /// <summary>
    /// Add binary data property to property list.
    /// </summary>
    public Parameter AddProperty (string name, int index, byte[] val)
    {
      Parameter parm = new Parameter(name, index, val);
      return AddProperty(parm);
    }

    /// <summary>
    /// Add terminal property to property list.
    /// </summary>
    public Parameter AddProperty(string name, int index, Channel val)
    {
      Parameter parm = new Parameter(name, index, val);
      return AddProperty(parm);
    }

    /// <summary>
    /// Create a new interface to operate the Parameter collection.
    /// </summary>
    /// <returns>It functions same as this instance</returns>
    public IParameterPack CreatePropertyPack()
    {
      // The pack forwards to this category, so properties added through it show up here and
      // invalidate the same cache.
      return new PropertyPack(this);
    }

    private ParameterForm[] createParameterFormArray(ParameterCollection parmc)
    {
      ParameterForm[] result = null;
      if ((parmc != null) && (parmc.Count > 0)) {
        result = new ParameterForm[parmc.Count];
        for (int i = 0; i < parmc.Count; i++) {
          // Each entry's Form is read when the array is built, so it reflects the parameters at
          // that moment.
          result[i] = parmc[i].Form;
        }
      }
      return result;
    }

    private ParameterCollection createPropertyCollection(PackageNavigator navigator)
    {
      ParameterCollection propc = new ParameterCollection();
      for (PackageNavigator prop = navigator.Select(TestCategoryForm.PropertyPath);
        prop != null;
        prop = navigator.GetNext()) {
        propc.Add(new Parameter(prop));
      }
      return propc;
    }

    private class PropertyPack : IParameterPack
    {
      private TestCategory category;
      public PropertyPack(TestCategory category)
      {
        if (category != null) {
          this.category = category;
        }
        else {
          throw new ArgumentNullException();
        }
      }
      #region IParameterPack members
      ParameterReadOnlyCollection IParameterPack.Parameters
      {
        get { return category.Properties; }
      }

      Parameter IParameterPack.AddParameter(Parameter parm)
      {
        return category.AddProperty(parm);
      }

      Parameter IParameterPack.AddParameter(string name, int index, int val)
      {
        return category.AddProperty(name, index, val);
      }

      Parameter IParameterPack.AddParameter(string name, int index, double val)
      {
        return category.AddProperty(name, index, val);
      }

      Parameter IParameterPack.AddParameter(string name, int index, string val)
      {
        return category.AddProperty(name, index, val);
      }

      Parameter IParameterPack.AddParameter(string name, int index, bool val)
      {
        return category.AddProperty(name, index, val);
      }

      Parameter IParameterPack.AddParameter(string name, int index, DateTime val)
      {
        return category.AddProperty(name, index, val);
      }

      Parameter IParameterPack.AddParameter(string name, int index, byte[] val)
      {
        return category.AddProperty(name, index, val);
      }

      Parameter IParameterPack.AddParameter(string name, int index, Channel val)
      {
        return category.AddProperty(name, index, val);
      }
      #endregion
    }

    #region private variables
    private TestCategoryForm categoryForm;
    private ParameterCollection propertyCollection;
    private ParameterReadOnlyCollection propertyROCollection;
    #endregion
  }
}
