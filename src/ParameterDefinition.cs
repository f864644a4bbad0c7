/*
 * Describes one parameter definition: a required name and type, an optional description and a list
 * of property Parameters. Alternatively it is a bare blockade marker, of which only "Vector" is
 * known. Instances are built from values, from a PackageNavigator holding the definition element,
 * or through CreateVectorBlockade. Form rebuilds the serializable PropertyList from the live
 * properties on every access. Properties hands out a cached read-only snapshot that AddProperty
 * discards. PropertyPack exposes the same add and read operations through IParameterPack, so both
 * routes share one property list.
 */
using System;
using Agilent.B1500.Transport.ServiceInterface;

#pragma warning disable 1591 // 公開されているメンバに関する XML コメントが不足しています

namespace Agilent.B1500.Transport
{
    public class ParameterDefinition
    {
        /// <summary>
        /// Recognised blockade names. Contains uses exact, case-sensitive string equality and
        /// returns false for null.
        /// </summary>
        private class KnownBlockades
        {
            /// <summary>
            /// VectorBlockade is a const, so its value is available here even though it is declared
            /// below the array.
            /// </summary>
            private static readonly string[] knowns = {
                VectorBlockade
            };

            public const string VectorBlockade = "Vector";

            public static bool Contains(string blockade)
            {
                foreach (string blockadeName in knowns) {
                    if (blockadeName == blockade) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Serializable state. Name, Type, Description and Blockade live here, while PropertyList
        /// is filled only by buildForm.
        /// </summary>
        private ParameterDefinitionForm parmdefForm;

        private ParameterCollection       propertyCollection;
        /// <summary>
        /// Cached read-only copy of propertyCollection; null means it is rebuilt on the next read.
        /// </summary>
        private ParameterReadOnlyCollection propertyROCollection;

        public static ParameterDefinition CreateVectorBlockade()
        {
            // The result reports IsKnownBlockade as true and carries no name, type or description.
            return new ParameterDefinition(KnownBlockades.VectorBlockade);
        }

        public ParameterDefinition(string name, string type) :
            this(name, type, null)
        {
        }

        /// <summary>
        /// Name and Type go through their setters, so null or empty values throw
        /// ArgumentNullException; Description may be null.
        /// </summary>
        public ParameterDefinition(string name, string type, string description)
        {
            initForm();
            Name        = name;
            Type        = type;
            Description = description;
        }

        /// <summary>
        /// Blockade form: Name and Type stay null, unlike the empty strings initForm sets, and the
        /// property list starts empty.
        /// </summary>
        private ParameterDefinition(string blockade)
        {
            parmdefForm = new ParameterDefinitionForm();
            parmdefForm.Blockade    = blockade;
            parmdefForm.Name        = null;
            parmdefForm.Type        = null;
            parmdefForm.Description = null;
            parmdefForm.PropertyList= null;

            propertyCollection   = new ParameterCollection();
            propertyROCollection = null;
        }

        private void initForm()
        {
            parmdefForm = new ParameterDefinitionForm();
            parmdefForm.Blockade    = null;
            parmdefForm.Name        = string.Empty;
            parmdefForm.Type        = string.Empty;
            parmdefForm.Description = null;
            parmdefForm.PropertyList= null;

            propertyCollection   = new ParameterCollection();
            propertyROCollection = null;
        }

        /// <summary>
        /// A known blockade leaves Name and Type as the empty strings from initForm and reads no
        /// properties. Any other or absent Blockade requires the Name and Type attributes. A
        /// missing one ends as PackageDataIncorrectException, raised from the setter's
        /// ArgumentNullException.
        /// </summary>
        public ParameterDefinition(PackageNavigator navigator)
        {
            if (navigator != null) {
                initForm();
                try {
                    parmdefForm.Blockade = getBlockadeFromXml(navigator);
                    if (KnownBlockades.Contains(parmdefForm.Blockade)) {
                        // 未サポート/未定義ブロックは処理しない
                    }
                    else {
                        Name        = getNameFromXml(navigator);
                        Type        = getTypeFromXml(navigator);
                        Description = getDescriptionFromXml(navigator);

                        // Replaces the empty collection made by initForm with the parsed
                        // properties.
                        propertyCollection = createPropertyCollection(navigator);
                    }
                }
                catch (SystemException e) {
                    throw new PackageDataIncorrectException(e);
                }
            }
            else {
                throw new ArgumentNullException();
            }
        }

        private string getBlockadeFromXml(PackageNavigator navigator)
        {
            return getTextFromXml(navigator, ParameterDefinitionForm.BlockadePath);
        }

        private string getNameFromXml(PackageNavigator navigator)
        {
            return getTextFromXml(navigator, ParameterDefinitionForm.NamePath);
        }

        private string getTypeFromXml(PackageNavigator navigator)
        {
            return getTextFromXml(navigator, ParameterDefinitionForm.TypePath);
        }

        private string getDescriptionFromXml(PackageNavigator navigator)
        {
            return getTextFromXml(navigator, ParameterDefinitionForm.DescriptionPath);
        }

        /// <summary>
        /// Returns null when the path selects nothing, for example when the Blockade attribute or
        /// the Description element is absent.
        /// </summary>
        private string getTextFromXml(PackageNavigator navigator, string location)
        {
            string txt = null;

            PackageNavigator nav = navigator.Select(location);
            if (nav != null) {
                txt = nav.Value;
            }
            return txt;
        }

        public ParameterDefinitionForm Form { get { return getForm(); } }

        private ParameterDefinitionForm getForm()
        {
            buildForm();
            return parmdefForm;
        }

        /// <summary>
        /// Each call rebuilds the array from the current properties and their current Forms, so
        /// additions made after an earlier Form read appear.
        /// </summary>
        private void buildForm()
        {
            parmdefForm.PropertyList = createParameterFormArray(propertyCollection);
        }

        public bool IsKnownBlockade {
            get {
                // False for any definition built from a name and type, since initForm leaves
                // Blockade null.
                return (parmdefForm.Blockade != null) && KnownBlockades.Contains(parmdefForm.Blockade);
            }
        }

        public string Name { get { return parmdefForm.Name;  }
                             set { setName(value);           } }

        private void setName(string name)
        {
            if ((name != null) && (name.Length > 0)) {
                parmdefForm.Name = name;
            }
            else {
                throw new ArgumentNullException();
            }
        }

        public string Type { get { return parmdefForm.Type;  }
                             set { setType(value);           } }

        private void setType(string type)
        {
            if ((type != null) && (type.Length > 0)) {
                parmdefForm.Type = type;
            }
            else {
                throw new ArgumentNullException();
            }
        }

        public string Description { get { return parmdefForm.Description;  }
                                    set { parmdefForm.Description = value;  } }

        /// <summary>
        /// The snapshot copies the list's references when it is first read. A collection obtained
        /// before a later AddProperty does not show the new property.
        /// </summary>
        public ParameterReadOnlyCollection Properties {
            get {
                if (propertyROCollection == null) {
                    return propertyROCollection =
                           new ParameterReadOnlyCollection(properties);
                }
                else {
                    return propertyROCollection;
                }
            }
        }

        private ParameterCollection properties { get { return propertyCollection; } }

        private void resetProperties()
        {
            propertyROCollection   = null;
        }

        /// <summary>
        /// Duplicates are allowed, and a null parm is rejected by CollectionBase with
        /// ArgumentNullException. Resetting the cache makes the next Properties read include the
        /// new entry.
        /// </summary>
        public Parameter AddProperty(Parameter parm)
        {
            properties.Add(parm);
            resetProperties();
            return parm;
        }

        /// <summary>
        /// Each typed overload builds the Parameter first, so its name, index and value checks
        /// throw before anything is added.
        /// </summary>
        public Parameter AddProperty(string name, int index, int      val)
        {
            Parameter parm = new Parameter(name, index, val);
            return AddProperty(parm);
        }

        public Parameter AddProperty(string name, int index, double   val)
        {
            Parameter parm = new Parameter(name, index, val);
            return AddProperty(parm);
        }

        public Parameter AddProperty(string name, int index, string   val)
        {
            Parameter parm = new Parameter(name, index, val);
            return AddProperty(parm);
        }

        public Parameter AddProperty(string name, int index, bool     val)
        {
            Parameter parm = new Parameter(name, index, val);
            return AddProperty(parm);
        }

        public Parameter AddProperty(string name, int index, DateTime val)
        {
            Parameter parm = new Parameter(name, index, val);
            return AddProperty(parm);
        }

        public Parameter AddProperty(string name, int index, byte[]   val)
        {
            Parameter parm = new Parameter(name, index, val);
            return AddProperty(parm);
        }

        public Parameter AddProperty(string name, int index, Channel  val)
        {
            Parameter parm = new Parameter(name, index, val);
            return AddProperty(parm);
        }

        public IParameterPack CreatePropertyPack()
        {
            return new PropertyPack(this);
        }

        /// <summary>
        /// Gives null rather than an empty array when there are no properties, so PropertyList
        /// stays unset in the form.
        /// </summary>
        private ParameterForm[] createParameterFormArray(ParameterCollection parmc)
        {
            ParameterForm[] parmForms = null;
            if ((parmc != null) && (parmc.Count > 0)) {
                parmForms = new ParameterForm[parmc.Count];
                for (int i = 0; i < parmc.Count; i++) {
                    parmForms[i] = parmc[i].Form;
                }
            }
            return parmForms;
        }

        /// <summary>
        /// Walks the selected property nodes until a navigator call returns null. Each node becomes
        /// a Parameter, whose constructor throws on malformed data.
        /// </summary>
        private ParameterCollection createPropertyCollection(
                        PackageNavigator navigator)
        {
            ParameterCollection parmc = new ParameterCollection();
            for (PackageNavigator parmNav = navigator.Select(ParameterDefinitionForm.PropertyPath);
                 parmNav != null;
                 parmNav = navigator.GetNext()) {
                parmc.Add(new Parameter(parmNav));
            }
            return parmc;
        }

        /// <summary>
        /// Adapter for IParameterPack. Every add is forwarded to AddProperty, so the cached
        /// snapshot is reset the same way as for direct adds.
        /// </summary>
        private class PropertyPack : IParameterPack
        {
            private ParameterDefinition parmDefinition;

            /// <summary>
            /// A null definition throws ArgumentNullException.
            /// </summary>
            public PropertyPack(ParameterDefinition parmdef)
            {
                if (parmdef != null) {
                    parmDefinition = parmdef;
                    return;
                }
                throw new ArgumentNullException();
            }

            /// <summary>
            /// Returns the definition's cached snapshot, which is rebuilt after any add.
            /// </summary>
            ParameterReadOnlyCollection IParameterPack.Parameters
            {
                get { return parmDefinition.Properties; }
            }

            Parameter IParameterPack.AddParameter(Parameter parm)
            {
                return parmDefinition.AddProperty(parm);
            }

            Parameter IParameterPack.AddParameter(string name, int index, int val)
            {
                return parmDefinition.AddProperty(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, double val)
            {
                return parmDefinition.AddProperty(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, string val)
            {
                return parmDefinition.AddProperty(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, bool val)
            {
                return parmDefinition.AddProperty(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, DateTime val)
            {
                return parmDefinition.AddProperty(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, byte[] val)
            {
                return parmDefinition.AddProperty(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, Channel val)
            {
                return parmDefinition.AddProperty(name, index, val);
            }
        }
    }
}
