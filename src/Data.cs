/*
 * Holds one measured double together with an optional list of named parameters, and converts it to
 * and from the serializable DataForm. An instance is built either directly from a value, or from
 * XML through one of two navigator kinds: a path-selecting PackageNavigator or a forward-reading
 * PackageStreamNavigator. The value lives only inside the DataForm. Parameters live in a
 * ParameterCollection that is copied into the form's ParameterList each time Form is read. A
 * read-only view of the parameters is cached and dropped on every AddParameter, and the nested
 * ParameterPack exposes the same add and read operations through IParameterPack.
 */
using System;
using System.Xml;

using Agilent.B1500.Transport.ServiceInterface;


namespace Agilent.B1500.Transport
{
    public class Data
    {
        /// <summary>
        /// Backing store for Value. Form returns this same instance, so its ParameterList is
        /// overwritten on each Form read.
        /// </summary>
        private DataForm dataForm;
        /// <summary>
        /// The authoritative parameter list. The form's ParameterList is only a copy of it, made by
        /// buildForm.
        /// </summary>
        private ParameterCollection parmCollection;
        /// <summary>
        /// Lazily created view over parmCollection. Null means it must be rebuilt on the next
        /// Parameters read.
        /// </summary>
        private ParameterReadOnlyCollection parmROCollection;


        public Data(double val)
        {
            initForm();
            Value = val;
        }

        /// <summary>
        /// Puts the object into its empty state: value 0, no form parameter array, an empty
        /// parameter list and no cached view. Every constructor calls it first, so XML that has no
        /// Value or ParameterList still leaves usable defaults.
        /// </summary>
        private void initForm()
        {
            DataForm df = new DataForm();
            df.Value = 0;
            df.ParameterList = null;
            this.dataForm = df;

            this.parmCollection = new ParameterCollection();
            this.parmROCollection = null;
        }


        // Constructor - XML input, Xml Package.
        public Data(PackageNavigator navigator)
        {
            if (navigator == null)
            {
                throw new ArgumentNullException();
            }

            initForm();
            try
            {
                // Value is read before the parameters. A missing or non-numeric Value makes the
                // conversion throw, which aborts construction of the whole object.
                Value = getValueFromXml(navigator);
                this.parmCollection = createParameterCollection(navigator);
            }
            catch (SystemException e)
            {
                // Any SystemException from parsing, such as a FormatException from XmlConvert, is
                // reported as a PackageDataIncorrectException built from the original exception.
                throw new PackageDataIncorrectException(e);
            }
        }

        // Constructor - XML input, Stream Package.
        public Data(PackageStreamNavigator navigator)
        {
            if (navigator == null)
            {
                throw new ArgumentNullException();
            }

            initForm();
            try
            {
                // The starting element's name is passed to every MoveToNextInnerElement call as
                // the bound of the walk.
                string targetName = navigator.LocalName;
                while (navigator.MoveToNextInnerElement(targetName))
                {
                    // Children may come in any order and unrecognised children are skipped. An
                    // absent child leaves the initForm default in place, which is value 0 or an
                    // empty parameter list.
                    switch (navigator.LocalName)
                    {
                        case "Value":
                            {
                                this.Value = getValueFromXml(navigator);
                                break;
                            }
                        case "ParameterList":
                            {
                                this.parmCollection = createParameterCollection(navigator);
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
            }
            catch (SystemException e)
            {
                throw new PackageDataIncorrectException(e);
            }
        }

        private double getValueFromXml(PackageNavigator navigator)
        {
            string valText = getTextFromXml(navigator, DataForm.ValuePath);
            // XmlConvert uses XML Schema number syntax regardless of the current culture. For
            // example, "1.5E-3" parses to 0.0015, while a comma decimal such as "1,5" fails.
            double val = XmlConvert.ToDouble(valText);
            return val;
        }
        private double getValueFromXml(PackageStreamNavigator navigator)
        {
            // Guards against being called off a Value element. The constructor's switch already
            // ensures the name matches.
            if (navigator.LocalName != DataForm.ValueName)
            {
                throw new PackageDataIncorrectException();
            }
            string valText = navigator.ReadElementString(DataForm.ValueName);
            double val = XmlConvert.ToDouble(valText);
            return val;
        }

        /// <summary>
        /// Returns the Value of the first node at the relative path, or null when Select finds
        /// nothing.
        /// </summary>
        private string getTextFromXml(PackageNavigator navigator, string location)
        {
            string text = null;
            PackageNavigator child = navigator.Select(location);
            if (child != null)
            {
                text = child.Value;
            }

            return text;
        }



        /// <summary>
        /// Each read rebuilds the form's parameter array from the current collection, so the
        /// returned form includes parameters added since the last read.
        /// </summary>
        public DataForm Form
        {
            get
            {
                return getForm();
            }
        }

        private DataForm getForm()
        {
            // Maintain the object.
            buildForm();

            // Return dataForm
            return (this.dataForm);
        }


        private void buildForm()
        {
            // An empty collection yields null rather than a zero-length array.
            this.dataForm.ParameterList = createParameterFormArray(this.parmCollection);
        }



        /// <summary>
        /// The value is stored directly in the form, so no rebuild is needed for it.
        /// </summary>
        public double Value
        {
            get
            {
                return this.dataForm.Value;
            }
            set
            {
                this.dataForm.Value = value;
            }
        }

        public ParameterReadOnlyCollection Parameters
        {
            get
            {
                // The view is built on first use after construction or after any AddParameter.
                // Repeated reads in between return the same instance.
                if (this.parmROCollection == null)
                {
                    return (this.parmROCollection = new ParameterReadOnlyCollection(this.parameters));
                }
                return (this.parmROCollection);
            }
        }

        private ParameterCollection parameters
        {
            get
            {
                return (this.parmCollection);
            }
        }

        /// <summary>
        /// Only clears the cached view and leaves the underlying collection untouched.
        /// </summary>
        private void resetParameters()
        {
            this.parmROCollection = null;
        }


        /// <summary>
        /// No duplicate or null check happens here: whatever ParameterCollection.Add accepts is
        /// appended. The cache is then invalidated so Parameters reflects the new entry.
        /// </summary>
        public Parameter AddParameter(Parameter parm)
        {
            this.parameters.Add(parm);
            resetParameters();
            return (parm);
        }

        /// <summary>
        /// Each typed overload builds a Parameter and funnels through AddParameter(Parameter), so
        /// the cache reset happens in one place.
        /// </summary>
        public Parameter AddParameter(string name, int index, int val)
        {
            Parameter parm = new Parameter(name, index, val);
            return (this.AddParameter(parm));
        }

        public Parameter AddParameter(string name, int index, double val)
        {
            Parameter parm = new Parameter(name, index, val);
            return (this.AddParameter(parm));
        }

        public Parameter AddParameter(string name, int index, string val)
        {
            Parameter parm = new Parameter(name, index, val);
            return (this.AddParameter(parm));
        }

        public Parameter AddParameter(string name, int index, bool val)
        {
            Parameter parm = new Parameter(name, index, val);
            return (this.AddParameter(parm));
        }

        public Parameter AddParameter(string name, int index, DateTime val)
        {
            Parameter parm = new Parameter(name, index, val);
            return (this.AddParameter(parm));
        }

        public Parameter AddParameter(string name, int index, byte[] val)
        {
            Parameter parm = new Parameter(name, index, val);
            return (this.AddParameter(parm));
        }

        public Parameter AddParameter(string name, int index, Channel val)
        {
            Parameter parm = new Parameter(name, index, val);
            return (this.AddParameter(parm));
        }

        /// <summary>
        /// A new pack is returned on each call, but every pack shares this Data object's
        /// collection.
        /// </summary>
        public IParameterPack CreateParameterPack()
        {
            return (new ParameterPack(this));
        }




        /// <summary>
        /// Adapter that forwards IParameterPack members to the owning Data. The members are
        /// implemented explicitly, so they are reachable only through the interface.
        /// </summary>
        private class ParameterPack : IParameterPack
        {
            private Data data;

            /// <summary>	
            /// Constructor
            /// </summary>	
            public ParameterPack(Data data)
            {
                // A pack without an owner could not forward anything, so null is rejected at
                // construction.
                if (data == null)
                {
                    throw new ArgumentNullException();
                }

                this.data = data;
            }


            ParameterReadOnlyCollection IParameterPack.Parameters
            {
                get
                {
                    return (this.data.Parameters);
                }
            }

            Parameter IParameterPack.AddParameter(Parameter parm)
            {
                return (data.AddParameter(parm));
            }

            Parameter IParameterPack.AddParameter(string name, int index, int val)
            {
                return (data.AddParameter(name, index, val));
            }

            Parameter IParameterPack.AddParameter(string name, int index, double val)
            {
                return (data.AddParameter(name, index, val));
            }

            Parameter IParameterPack.AddParameter(string name, int index, string val)
            {
                return (data.AddParameter(name, index, val));
            }

            Parameter IParameterPack.AddParameter(string name, int index, bool val)
            {
                return (data.AddParameter(name, index, val));
            }

            Parameter IParameterPack.AddParameter(string name, int index, DateTime val)
            {
                return (data.AddParameter(name, index, val));
            }

            Parameter IParameterPack.AddParameter(string name, int index, byte[] val)
            {
                return (data.AddParameter(name, index, val));
            }

            Parameter IParameterPack.AddParameter(string name, int index, Channel val)
            {
                return (data.AddParameter(name, index, val));
            }
        }

        #region Common data creators
        /// <summary>
        /// Converts each Parameter to its form in collection order, and returns null for null or
        /// empty input. For example, two parameters give a two-element array holding their Form
        /// values at indexes 0 and 1.
        /// </summary>
        private ParameterForm[] createParameterFormArray(ParameterCollection parmc)
        {
            ParameterForm[] parmArray = null;
            if (parmc != null && parmc.Count > 0)
            {
                parmArray = new ParameterForm[parmc.Count];
                for (int i = 0; i < parmc.Count; i++)
                {
                    parmArray[i] = (parmc[i].Form);
                }
            }

            return (parmArray);
        }

        private ParameterCollection createParameterCollection(PackageNavigator navigator)
        {
            // try to obtain the Parameters
            ParameterCollection vals = new ParameterCollection();
            // Starts from the first node selected by the relative path
            // sta:ParameterList/sta:Parameter, then takes further nodes from navigator.GetNext()
            // until it returns null.
            for (PackageNavigator val = navigator.Select(DataForm.ParameterPath);
                val != null;
                val = navigator.GetNext())
            {
                // A Parameter whose constructor throws TransportFunctionException is dropped, so
                // three Parameter elements with one bad value produce a collection of two. Other
                // exceptions escape to the constructor.
                try
                {
                    vals.Add(new Parameter(val));
                }
                catch (TransportFunctionException)
                { // invalid data value, skip it.
                }
            }

            return (vals);
        }

        private ParameterCollection createParameterCollection(PackageStreamNavigator navigator)
        {
            string targetChild = DataForm.ParameterName;
            string targetName = DataForm.ParameterListName;
            // Returns null when the navigator is not on a ParameterList element. The constructor
            // only calls this from the matching case.
            if (navigator.LocalName != targetName)
            {
                return (null);
            }

            // try to obtain the Parameters
            ParameterCollection vals = new ParameterCollection();
            while (navigator.MoveToNextInnerElement(targetName))
            {
                // Only Parameter children become entries; other child elements inside the list are
                // passed over. Children that fail to parse are skipped, as in the path-based
                // overload.
                if (navigator.LocalName == targetChild)
                {
                    try
                    {
                        vals.Add(new Parameter(navigator));
                    }
                    catch (TransportFunctionException)
                    { // invalid data value, skip it.
                    }
                }
            }

            return (vals);
        }
        #endregion

    }
}
