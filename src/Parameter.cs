/*
 * Holds one named, indexed value of type int, double, string, bool, DateTime, byte array or
 * Channel, and converts it to and from XML. Values come from the typed constructors and SetValue,
 * from a PackageNavigator read by path, or from a PackageStreamNavigator positioned on the
 * parameter element. Name and Index are written straight into the shared ParameterForm. The value
 * is kept apart and copied into the form on each Form access, with a Channel swapped for its own
 * form. Malformed XML surfaces as PackageDataIncorrectException.
 */
using System;
using System.Xml;
using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Transport
{
    public class Parameter
    {
        private ParameterForm parmForm;
        /// <summary>
        /// Written only through setValue, which rejects null.
        /// </summary>
        private object        parmValue;

        /// <summary>
        /// Name and Index go through their property setters, so a null or empty name throws
        /// ArgumentNullException and a negative index throws ArgumentOutOfRangeException. The value
        /// is left null for the caller to set.
        /// </summary>
        protected Parameter(string name, int index)
        {
            initForm();
            Name  = name;
            Index = index;
        }

        private void initForm()
        {
            parmForm  = new ParameterForm();
            parmForm.Name  = String.Empty;
            parmForm.Index = 0;
            parmForm.Value = null;
            parmValue = null;
        }

        public Parameter(string name, int index, int val) :
            this(name, index)
        {
            SetValue(val);
        }

        public Parameter(string name, int index, double val) :
            this(name, index)
        {
            SetValue(val);
        }

        public Parameter(string name, int index, string val) :
            this(name, index)
        {
            SetValue(val);
        }

        public Parameter(string name, int index, bool val) :
            this(name, index)
        {
            SetValue(val);
        }

        public Parameter(string name, int index, DateTime val) :
            this(name, index)
        {
            SetValue(val);
        }

        public Parameter(string name, int index, byte[] val) :
            this(name, index)
        {
            SetValue(val);
        }

        public Parameter(string name, int index, Channel val) :
            this(name, index)
        {
            SetValue(val);
        }

        /// <summary>
        /// Any SystemException caused by missing or malformed data is rewrapped. An absent Index
        /// makes XmlConvert.ToInt32 throw on null. An unknown or missing value element makes
        /// getValueFromXml return null, so setValue throws. Both cases end as
        /// PackageDataIncorrectException.
        /// </summary>
        public Parameter(PackageNavigator navigator)
        {
            if (navigator != null) {
                initForm();
                try {
                    Name  = getNameFromXml(navigator);
                    Index = getIndexFromXml(navigator);
                    setValue(getValueFromXml(navigator));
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
        /// Name and Index must be read while the reader still sits on the parameter element,
        /// because getValueFromXml then moves it to the next element to find the value.
        /// </summary>
        public Parameter(PackageStreamNavigator navigator)
        {
            if (navigator == null) throw new ArgumentNullException();

            initForm();
            try {
                Name  = navigator.GetAttribute("Name");
                // XmlConvert.ToInt32 rejects a missing or non-integer Index; for example, "1.0"
                // fails.
                Index = XmlConvert.ToInt32(navigator.GetAttribute("Index"));
                setValue(getValueFromXml(navigator));
            }
            catch (SystemException e) {
                throw new PackageDataIncorrectException(e);
            }
        }

        private string getNameFromXml(PackageNavigator navigator)
        {
            return getTextFromXml(navigator, ParameterForm.NamePath);
        }

        private int getIndexFromXml(PackageNavigator navigator)
        {
            string txt = getTextFromXml(navigator, ParameterForm.IndexPath);
            return XmlConvert.ToInt32(txt);
        }

        /// <summary>
        /// Returns null when the path selects nothing, and the Name and Index setters then reject
        /// that null.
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

        /// <summary>
        /// The element name of the first child picks the conversion. For example,
        /// &lt;Double&gt;2.5&lt;/Double&gt; gives a boxed 2.5, a DateTime string is converted to
        /// local time, and any other name yields null.
        /// </summary>
        private object getValueFromXml(PackageNavigator navigator)
        {
            object val = null;

            PackageNavigator valueNav = navigator.SelectChildren();
            if (valueNav != null) {
                string localName = valueNav.LocalName;
                string strVal    = valueNav.Value;

                switch (localName) {
                case "Number":
                    val = XmlConvert.ToInt32(strVal);
                    break;
                case "Double":
                    val = XmlConvert.ToDouble(strVal);
                    break;
                case "String":
                    val = strVal;
                    break;
                case "Boolean":
                    val = XmlConvert.ToBoolean(strVal);
                    break;
                case "DateTime":
                    val = XmlConvert.ToDateTime(strVal,
                                XmlDateTimeSerializationMode.Local);
                    break;
                case "Binary":
                    val = Convert.FromBase64String(strVal);
                    break;
                case "Channel":
                    val = new Channel(valueNav);
                    break;
                default:
                    break;
                }
            }
            return val;
        }

        /// <summary>
        /// Uses the same mapping as the tree version, but ReadElementString consumes each value
        /// element and moves past its end tag. A Channel element is consumed whole through the
        /// PackageNavigator property, and null is returned when no element follows.
        /// </summary>
        private object getValueFromXml(PackageStreamNavigator navigator)
        {
            object val = null;
            if (navigator != null) {
                if (navigator.MoveToNextElement()) {
                    string localName = navigator.LocalName;
                    string strVal    = string.Empty;
                    switch (localName) {
                    case "Number":
                        strVal = navigator.ReadElementString();
                        val    = XmlConvert.ToInt32(strVal);
                        break;
                    case "Double":
                        strVal = navigator.ReadElementString();
                        val    = XmlConvert.ToDouble(strVal);
                        break;
                    case "String":
                        strVal = navigator.ReadElementString();
                        val    = strVal;
                        break;
                    case "Boolean":
                        strVal = navigator.ReadElementString();
                        val    = XmlConvert.ToBoolean(strVal);
                        break;
                    case "DateTime":
                        strVal = navigator.ReadElementString();
                        val = XmlConvert.ToDateTime(strVal,
                                     XmlDateTimeSerializationMode.Local);
                        break;
                    case "Binary":
                        strVal = navigator.ReadElementString();
                        val    = Convert.FromBase64String(strVal);
                        break;
                    case "Channel":
                        val    = new Channel(navigator.PackageNavigator);
                        break;
                    default:
                        break;
                    }
                }
            }
            return val;
        }

        /// <summary>
        /// Returns the same ParameterForm instance each time, so edits to its Name or Index fields
        /// change this Parameter without the setter checks.
        /// </summary>
        public ParameterForm Form { get { return getForm(); } }

        private ParameterForm getForm()
        {
            buildForm();
            return parmForm;
        }

        /// <summary>
        /// Runs on every Form access so the form tracks later SetValue calls. A Channel is replaced
        /// by its Form because ParameterForm maps the Channel element to ChannelForm.
        /// </summary>
        private void buildForm()
        {
            object tmpValue = parmValue;
            if (tmpValue is Channel) {
                tmpValue = ((Channel)tmpValue).Form;
            }
            parmForm.Value = tmpValue;
        }

        public string Name { get { return parmForm.Name;  }
                             set { setName(value);        } }

        /// <summary>
        /// An empty name is rejected with ArgumentNullException, just like null.
        /// </summary>
        private void setName(string name)
        {
            if ((name != null) && (name.Length > 0)) {
                parmForm.Name = name;
            }
            else {
                throw new ArgumentNullException();
            }
        }

        public int Index { get { return parmForm.Index; }
                           set { setIndex(value);       } }

        /// <summary>
        /// Zero is accepted; only negative indices throw.
        /// </summary>
        private void setIndex(int index)
        {
            if (index >= 0) {
                parmForm.Index = index;
            }
            else {
                throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns the boxed value as stored, or null if none was set.
        /// </summary>
        public object GetValue()
        {
            return this.parmValue;
        }

        /// <summary>
        /// Copies only on an exact type match and otherwise leaves val untouched; for example, a
        /// stored int 5 does not change a double argument.
        /// </summary>
        public void GetValue(ref int val)
        {
            if (GetValue() is int) { val = (int)GetValue(); }
        }

        public void GetValue(ref double val)
        {
            if (GetValue() is double) { val = (double)GetValue(); }
        }

        public void GetValue(ref string val)
        {
            if (GetValue() is string) { val = (string)GetValue(); }
        }

        public void GetValue(ref bool val)
        {
            if (GetValue() is bool) { val = (bool)GetValue(); }
        }

        public void GetValue(ref DateTime val)
        {
            if (GetValue() is DateTime) { val = (DateTime)GetValue(); }
        }

        public void GetValue(ref byte[] val)
        {
            if (GetValue() is byte[]) { val = (byte[])GetValue(); }
        }

        public void GetValue(ref Channel val)
        {
            if (GetValue() is Channel) { val = (Channel)GetValue(); }
        }

        /// <summary>
        /// Only a null string, byte array or Channel can reach the throw, since the value-type
        /// overloads always box to a non-null object.
        /// </summary>
        private void setValue(object val)
        {
            if (val != null) {
                this.parmValue = val;
            }
            else {
                throw new ArgumentNullException();
            }
        }

        public void SetValue(int val)
        {
            setValue(val);
        }

        public void SetValue(double val)
        {
            setValue(val);
        }

        public void SetValue(string val)
        {
            setValue(val);
        }

        public void SetValue(bool val)
        {
            setValue(val);
        }

        public void SetValue(DateTime val)
        {
            setValue(val);
        }

        public void SetValue(byte[] val)
        {
            setValue(val);
        }

        public void SetValue(Channel val)
        {
            setValue(val);
        }
    }
}
