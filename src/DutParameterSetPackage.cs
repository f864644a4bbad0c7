/*
 * Package holding a named set of DUT parameters that can be built in code, read back from an XML
 * image, or written out as XML. The MainForm root carries a DutParameterSetForm as its item, and
 * the name lives in that form. Parameters live in a ParameterCollection that is copied into
 * DutParameterList just before each CreateTransporter or SaveTo. Reading from a transporter or
 * navigator requires a Name attribute and at least one parameter that parses, otherwise it throws.
 * A read-only view of the parameters is cached and cleared on each AddParameter, and the nested
 * ParameterPack exposes the same operations through IParameterPack.
 */
using System;
using System.IO;

using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Transport
{
    public class DutParameterSetPackage
    {
        /// <summary>
        /// Root object handed to the XML generators.
        /// </summary>
        private MainForm mainForm;
        /// <summary>
        /// The same object is stored as mainForm.Item, so name changes made here become part of the
        /// generated output.
        /// </summary>
        private MainForm.DutParameterSetForm parmsetForm;
        /// <summary>
        /// The authoritative parameter list. DutParameterList only receives a copy of it from
        /// buildMainForm.
        /// </summary>
        private ParameterCollection parmCollection;
        private ParameterReadOnlyCollection parmROCollection;


        /// <summary>
        /// The name goes through the setter, so null or an empty string throws
        /// ArgumentNullException.
        /// </summary>
        public DutParameterSetPackage(string name)
        {
            initMainForm();
            Name = name;
        }

        public DutParameterSetPackage(PackageTransporter transporter)
        {
            if (transporter == null)
            {
                throw new ArgumentNullException();
            }

            // Get the package navigator of the target package.
            PackageNavigator targetNavigator = null;
            try
            {
                // Failures of the SystemException kind while creating or parsing the stream are
                // reported as PackageDataIncorrectException.
                targetNavigator = createDutParameterSetPackageNavigator(transporter.CreateImageStream());
            }
            catch (SystemException e)
            {
                throw new PackageDataIncorrectException(e);
            }

            // An image without the expected element counts as a different failure from bad data,
            // and gets PackageNotFoundException.
            if (targetNavigator == null)
            {
                throw new PackageNotFoundException();
            }

            // Construct the Package.
            initMainForm(targetNavigator);
        }


        private PackageNavigator createDutParameterSetPackageNavigator(Stream stream)
        {
            PackageNavigator targetNavigator = new PackageNavigator(stream);
            // The path is absolute from the document root. A null result is treated by the caller
            // as the package not being found.
            targetNavigator = targetNavigator.Select("/sta:SdaData/sta:DutParameterSet");
            return (targetNavigator);
        }


        public DutParameterSetPackage(PackageNavigator navigator)
        {
            if (navigator == null)
            {
                throw new ArgumentNullException();
            }

            initMainForm(navigator);
        }


        /// <summary>
        /// Builds the empty state: an empty name, no parameter array, an empty collection and no
        /// cached view. The set form is linked into a fresh MainForm.
        /// </summary>
        private void initMainForm()
        {
            MainForm.DutParameterSetForm dpsf = new MainForm.DutParameterSetForm();
            dpsf.Name = string.Empty;
            dpsf.DutParameterList = null;

            MainForm mf = new MainForm();
            mf.Item = dpsf;
            this.mainForm = mf;
            this.parmsetForm = dpsf;

            this.parmCollection = new ParameterCollection();
            this.parmROCollection = null;
        }


        private void initMainForm(PackageNavigator navigator)
        {
            // Defaults are set first, so the parsed name and parameters overwrite a consistent
            // empty state.
            initMainForm();

            try
            {
                // A missing Name attribute yields null, which the setter rejects with
                // ArgumentNullException. The catch below reports that as
                // PackageDataIncorrectException.
                Name = getNameFromXml(navigator);
                parmCollection = createParameterCollection(navigator);
            }
            catch (SystemException e)
            {
                throw new PackageDataIncorrectException(e);
            }

            // Runs after parsing, so parameters skipped for invalid values are not counted.
            if (!this.verifyPackage())
            {
                throw new PackageDataInsufficientException();
            }
        }


        /// <summary>	
        /// Verify that the package has everything necessary when instantiated from a package.
        /// </summary>	
        private bool verifyPackage()
        {
            // Only the parameter count is checked here, because the name was already enforced by
            // its setter. For example, a set whose two Parameter elements both fail to parse
            // leaves Count at 0 and fails verification.
            bool ret = true;

            // Check ParameterCollection 
            if (parmCollection.Count == 0)
            {
                ret = false;
            }

            return (ret);
        }

        private string getNameFromXml(PackageNavigator navigator)
        {
            // Attribute path relative to the DutParameterSet element.
            return getTextFromXml(navigator, "@Name");
        }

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


        public string Name
        {
            get
            {
                return this.parmsetForm.Name;
            }
            set
            {
                setName(value);
            }
        }

        private void setName(string name)
        {
            if ((name == null) || (name.Length == 0))
            {
                throw new ArgumentNullException();
            }

            this.parmsetForm.Name = name;
        }



        public ParameterReadOnlyCollection Parameters
        {
            get
            {
                // Built on first use and reused until AddParameter clears it.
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

        private void resetParameters()
        {
            this.parmROCollection = null;
        }


        /// <summary>
        /// Appends without a duplicate check, then drops the cached view so Parameters shows the
        /// new entry.
        /// </summary>
        public Parameter AddParameter(Parameter parm)
        {
            this.parameters.Add(parm);
            resetParameters();
            return (parm);
        }

        /// <summary>
        /// Typed overloads build a Parameter and go through AddParameter(Parameter), which keeps
        /// the cache reset in one place.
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

        public IParameterPack CreateParameterPack()
        {
            return (new ParameterPack(this));
        }




        /// <summary>
        /// Adapter that forwards explicit IParameterPack members to the owning package. Every pack
        /// created shares the package's collection.
        /// </summary>
        private class ParameterPack : IParameterPack
        {
            private DutParameterSetPackage package;

            /// <summary>	
            /// Constructor
            /// </summary>	
            public ParameterPack(DutParameterSetPackage package)
            {
                if (package == null)
                {
                    throw new ArgumentNullException();
                }

                this.package = package;
            }


            ParameterReadOnlyCollection IParameterPack.Parameters
            {
                get
                {
                    return (this.package.Parameters);
                }
            }

            Parameter IParameterPack.AddParameter(Parameter parm)
            {
                return (package.AddParameter(parm));
            }

            Parameter IParameterPack.AddParameter(string name, int index, int val)
            {
                return (package.AddParameter(name, index, val));
            }

            Parameter IParameterPack.AddParameter(string name, int index, double val)
            {
                return (package.AddParameter(name, index, val));
            }

            Parameter IParameterPack.AddParameter(string name, int index, string val)
            {
                return (package.AddParameter(name, index, val));
            }

            Parameter IParameterPack.AddParameter(string name, int index, bool val)
            {
                return (package.AddParameter(name, index, val));
            }

            Parameter IParameterPack.AddParameter(string name, int index, DateTime val)
            {
                return (package.AddParameter(name, index, val));
            }

            Parameter IParameterPack.AddParameter(string name, int index, byte[] val)
            {
                return (package.AddParameter(name, index, val));
            }

            Parameter IParameterPack.AddParameter(string name, int index, Channel val)
            {
                return (package.AddParameter(name, index, val));
            }
        }


        /// <summary>
        /// The parameter array is rebuilt before generation, so the image reflects parameters added
        /// since construction.
        /// </summary>
        public PackageTransporter CreateTransporter()
        {
            PackageTransporter transporter = null;

            using (MemoryStream stream = new MemoryStream())
            {
                // Generate the XML document.
                buildMainForm();
                XmlImageGenerator generator = new XmlImageGenerator(stream, mainForm);
                generator.Generate();
                // Rewinds to the start after writing, so the generated image can be read from its
                // first byte. The stream is disposed when the using block ends.
                stream.Position = 0;

                // Create the transporter.
                transporter = new PackageTransporter(stream);
            }

            return (transporter);
        }

        /// <summary>	
        /// Save the package in the file.
        /// </summary>	
        public void SaveTo(string fileName)
        {
            // Generate the XML document.
            buildMainForm();
            // Writes the same MainForm image as CreateTransporter, but to the named file.
            XmlFileGenerator generator = new XmlFileGenerator(fileName, mainForm);
            generator.Generate();
        }


        private void buildMainForm()
        {
            // Null when there are no parameters, because createParameterFormArray never returns an
            // empty array.
            this.parmsetForm.DutParameterList = createParameterFormArray(this.parmCollection);
        }


        #region Common data creators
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
            // Starts from the first node selected by sta:DutParameterList/sta:Parameter relative
            // to the set element, and continues with navigator.GetNext() until it returns null.
            for (PackageNavigator val = navigator.Select("sta:DutParameterList/sta:Parameter");
                val != null;
                val = navigator.GetNext())
            {
                try
                {
                    // Parameters that throw TransportFunctionException are dropped. If all of them
                    // are dropped, verifyPackage later rejects the package.
                    vals.Add(new Parameter(val));
                }
                catch (TransportFunctionException)
                { // invalid data value, skip it.
                }
            }

            return (vals);
        }
        #endregion

    }
}
