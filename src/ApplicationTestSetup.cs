/*
 * Holds a named application test setup with three separate lists (test parameters, DUT parameters
 * and terminals) plus Name, Affiliation and Library. It turns them into an
 * ApplicationTestSetupForm for XML serialization. Name, Affiliation and Library live directly on
 * the form object. The three lists live in their own collections, and the Form getter fills the
 * form's arrays from them on every read. Data comes either from a PackageNavigator in the
 * constructor or through the Add methods; each list has its own lazily built read-only view,
 * cleared only by its own add path. CreateTestParameterPack and CreateDutParameterPack return
 * IParameterPack adapters that each target one list.
 */
namespace Agilent.B1500.Transport
{
    using System;

    public class ApplicationTestSetup
    {
        /// <summary>
        /// Backs Name, Affiliation and Library directly; its three arrays are refreshed only by
        /// buildForm.
        /// </summary>
        private ApplicationTestSetupForm applicationtsForm;
        /// <summary>
        /// DUT parameter list and its cached read-only view; a null view means the next
        /// DutParameters read rebuilds it.
        /// </summary>
        private ParameterCollection dparmCollection;
        private ParameterReadOnlyCollection dparmROCollection;
        /// <summary>
        /// Terminal list and its cached view, handled the same way as the DUT pair.
        /// </summary>
        private TerminalCollection termCollection;
        private TerminalReadOnlyCollection termROCollection;
        /// <summary>
        /// Test parameter list and its cached view, handled the same way.
        /// </summary>
        private ParameterCollection tparmCollection;
        private ParameterReadOnlyCollection tparmROCollection;

        /// <summary>
        /// The name goes through setName, so a null or empty name throws ArgumentNullException
        /// here. Affiliation starts as Public and Library as null.
        /// </summary>
        public ApplicationTestSetup(string name)
        {
            this.initForm();
            this.Name = name;
        }

        /// <summary>
        /// Reads the attributes first, then the three lists. Any SystemException is rethrown as
        /// PackageDataIncorrectException, including ArgumentNullException from a missing or empty
        /// Name and ArgumentException from an unknown Affiliation text, so no partly read setup is
        /// returned.
        /// </summary>
        public ApplicationTestSetup(PackageNavigator navigator)
        {
            if (navigator == null)
            {
                throw new ArgumentNullException();
            }
            this.initForm();
            try
            {
                // A missing @Name makes getNameFromXml return null, and the Name setter then
                // throws, so the package must carry a non-empty Name.
                this.Name = this.getNameFromXml(navigator);
                this.Affiliation = this.getAffiliationFromXml(navigator);
                this.Library = this.getLibraryFromXml(navigator);
                // Each list read replaces the empty collection created by initForm.
                this.tparmCollection = this.createTestParameterCollection(navigator);
                this.dparmCollection = this.createDutParameterCollection(navigator);
                this.termCollection = this.createTerminalCollection(navigator);
            }
            catch (SystemException exception)
            {
                throw new ServiceInterface.PackageDataIncorrectException(exception);
            }
        }

        /// <summary>
        /// Appends to the DUT list only and clears only the DUT view; test parameters and terminals
        /// are untouched. There is no null or duplicate check.
        /// </summary>
        public Parameter AddDutParameter(Parameter parm)
        {
            this.dutParameters.Add(parm);
            this.resetDutParameters();
            return parm;
        }

        /// <summary>
        /// Each typed overload wraps the value in a new Parameter and goes through
        /// AddDutParameter(Parameter).
        /// </summary>
        public Parameter AddDutParameter(string name, int index, int val)
        {
            return this.AddDutParameter(new Parameter(name, index, val));
        }

        public Parameter AddDutParameter(string name, int index, double val)
        {
            return this.AddDutParameter(new Parameter(name, index, val));
        }

        public Parameter AddDutParameter(string name, int index, string val)
        {
            return this.AddDutParameter(new Parameter(name, index, val));
        }

        public Parameter AddDutParameter(string name, int index, bool val)
        {
            return this.AddDutParameter(new Parameter(name, index, val));
        }

        public Parameter AddDutParameter(string name, int index, DateTime val)
        {
            return this.AddDutParameter(new Parameter(name, index, val));
        }

        public Parameter AddDutParameter(string name, int index, byte[] val)
        {
            return this.AddDutParameter(new Parameter(name, index, val));
        }

        public Parameter AddDutParameter(string name, int index, Channel val)
        {
            return this.AddDutParameter(new Parameter(name, index, val));
        }

        /// <summary>
        /// Appends without checks, clears the cached Terminals view and returns the same terminal.
        /// </summary>
        public Terminal AddTerminal(Terminal term)
        {
            this.terminals.Add(term);
            this.resetTerminals();
            return term;
        }

        /// <summary>
        /// Passes null ports, leaving the port list to the Terminal constructor.
        /// </summary>
        public Terminal AddTerminal(string name)
        {
            return this.AddTerminal(name, null);
        }

        public Terminal AddTerminal(string name, string[] ports)
        {
            return this.AddTerminal(new Terminal(name, ports));
        }

        /// <summary>
        /// Same pattern as AddDutParameter, applied to the test parameter list and its view.
        /// </summary>
        public Parameter AddTestParameter(Parameter parm)
        {
            this.testParameters.Add(parm);
            this.resetTestParameters();
            return parm;
        }

        public Parameter AddTestParameter(string name, int index, int val)
        {
            return this.AddTestParameter(new Parameter(name, index, val));
        }

        public Parameter AddTestParameter(string name, int index, double val)
        {
            return this.AddTestParameter(new Parameter(name, index, val));
        }

        public Parameter AddTestParameter(string name, int index, string val)
        {
            return this.AddTestParameter(new Parameter(name, index, val));
        }

        public Parameter AddTestParameter(string name, int index, bool val)
        {
            return this.AddTestParameter(new Parameter(name, index, val));
        }

        public Parameter AddTestParameter(string name, int index, DateTime val)
        {
            return this.AddTestParameter(new Parameter(name, index, val));
        }

        public Parameter AddTestParameter(string name, int index, byte[] val)
        {
            return this.AddTestParameter(new Parameter(name, index, val));
        }

        public Parameter AddTestParameter(string name, int index, Channel val)
        {
            return this.AddTestParameter(new Parameter(name, index, val));
        }

        /// <summary>
        /// Empty lists become null arrays, so a setup with no terminals yields a form whose
        /// TerminalList is null.
        /// </summary>
        private void buildForm()
        {
            this.applicationtsForm.TestParameterList = this.createParameterFormArray(this.tparmCollection);
            this.applicationtsForm.DutParameterList = this.createParameterFormArray(this.dparmCollection);
            this.applicationtsForm.TerminalList = this.createTerminalFormArray(this.termCollection);
        }

        /// <summary>
        /// Returns a new adapter on each call, bound to this setup's DUT list.
        /// </summary>
        public IParameterPack CreateDutParameterPack()
        {
            return new DutParameterPack(this);
        }

        /// <summary>
        /// Returns a new adapter on each call, bound to the test parameter list.
        /// </summary>
        public IParameterPack CreateTestParameterPack()
        {
            return new TestParameterPack(this);
        }

        private ParameterCollection createDutParameterCollection(PackageNavigator navigator)
        {
            return this.createParameterCollection(navigator, ApplicationTestSetupForm.DutParameterPath);
        }

        /// <summary>
        /// Shared reader for both parameter lists; location picks the list. Children whose
        /// Parameter constructor throws TransportFunctionException are skipped, so the result can
        /// be shorter than the element list. Iteration continues with GetNext on the parent
        /// navigator until it returns null.
        /// </summary>
        private ParameterCollection createParameterCollection(PackageNavigator navigator, string location)
        {
            ParameterCollection collection = new ParameterCollection();
            for (PackageNavigator child = navigator.Select(location); child != null; child = navigator.GetNext())
            {
                try
                {
                    collection.Add(new Parameter(child));
                }
                catch (ServiceInterface.TransportFunctionException)
                {
                }
            }
            return collection;
        }

        private ParameterForm[] createParameterFormArray(ParameterCollection parmc)
        {
            ParameterForm[] formArray = null;
            if ((parmc != null) && (parmc.Count > 0))
            {
                formArray = new ParameterForm[parmc.Count];
                for (int i = 0; i < parmc.Count; i++)
                {
                    formArray[i] = parmc[i].Form;
                }
            }
            return formArray;
        }

        private ParameterCollection createTestParameterCollection(PackageNavigator navigator)
        {
            return this.createParameterCollection(navigator, ApplicationTestSetupForm.TestParameterPath);
        }

        /// <summary>
        /// Same loop as createParameterCollection, applied to Terminal elements; a terminal that
        /// fails is dropped rather than failing the whole read.
        /// </summary>
        private TerminalCollection createTerminalCollection(PackageNavigator navigator)
        {
            TerminalCollection collection = new TerminalCollection();
            for (PackageNavigator child = navigator.Select(ApplicationTestSetupForm.TerminalPath); child != null; child = navigator.GetNext())
            {
                try
                {
                    collection.Add(new Terminal(child));
                }
                catch (ServiceInterface.TransportFunctionException)
                {
                }
            }
            return collection;
        }

        private TerminalForm[] createTerminalFormArray(TerminalCollection termc)
        {
            TerminalForm[] formArray = null;
            if ((termc != null) && (termc.Count > 0))
            {
                formArray = new TerminalForm[termc.Count];
                for (int i = 0; i < termc.Count; i++)
                {
                    formArray[i] = termc[i].Form;
                }
            }
            return formArray;
        }

        private ApplicationTestSetupForm getForm()
        {
            this.buildForm();
            return this.applicationtsForm;
        }

        private string getLibraryFromXml(PackageNavigator navigator)
        {
            return this.getTextFromXml(navigator, ApplicationTestSetupForm.LibraryPath);
        }

        private string getNameFromXml(PackageNavigator navigator)
        {
            return this.getTextFromXml(navigator, ApplicationTestSetupForm.NamePath);
        }

        /// <summary>
        /// Returns the selected node's Value, or null when location matches nothing; callers treat
        /// null as an absent attribute.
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
        /// Resets every field to its default. Both constructors call this before setting anything,
        /// because setName and the other setters write into applicationtsForm.
        /// </summary>
        private void initForm()
        {
            ApplicationTestSetupForm form = new ApplicationTestSetupForm();
            form.Name = string.Empty;
            form.Affiliation = Affiliation.Public;
            form.Library = null;
            form.TestParameterList = null;
            form.DutParameterList = null;
            form.TerminalList = null;
            this.applicationtsForm = form;
            this.tparmCollection = new ParameterCollection();
            this.dparmCollection = new ParameterCollection();
            this.termCollection = new TerminalCollection();
            this.tparmROCollection = null;
            this.dparmROCollection = null;
            this.termROCollection = null;
        }

        private void resetDutParameters()
        {
            this.dparmROCollection = null;
        }

        private void resetTerminals()
        {
            this.termROCollection = null;
        }

        private void resetTestParameters()
        {
            this.tparmROCollection = null;
        }

        /// <summary>
        /// Both null and "" throw ArgumentNullException; a whitespace-only name passes the check.
        /// </summary>
        private void setName(string name)
        {
            if ((name == null) || (name.Length <= 0))
            {
                throw new ArgumentNullException();
            }
            this.applicationtsForm.Name = name;
        }

        /// <summary>
        /// A missing or empty attribute gives Public. Otherwise Enum.Parse maps the text
        /// case-sensitively: "Public" gives Affiliation.Public, while "public" or unknown text
        /// throws ArgumentException, which the constructor wraps.
        /// </summary>
        private Affiliation getAffiliationFromXml(PackageNavigator navigator)
        {
            Affiliation affiliation = Affiliation.Public;
            string text = this.getTextFromXml(navigator, ApplicationTestSetupForm.AffiliationPath);
            if ((text != null) && (text.Length > 0))
            {
                affiliation = (Affiliation) Enum.Parse(typeof(Affiliation), text);
            }
            return affiliation;
        }

        public Affiliation Affiliation
        {
            get
            {
                return this.applicationtsForm.Affiliation;
            }
            set
            {
                this.applicationtsForm.Affiliation = value;
            }
        }

        /// <summary>
        /// Rebuilds the three arrays on each read, so later adds appear only after Form is read
        /// again.
        /// </summary>
        public ApplicationTestSetupForm Form
        {
            get
            {
                return this.getForm();
            }
        }

        public string Library
        {
            get
            {
                return this.applicationtsForm.Library;
            }
            set
            {
                this.applicationtsForm.Library = value;
            }
        }

        /// <summary>
        /// Both constructors set this through setName, so construction fails rather than leave the
        /// name empty.
        /// </summary>
        public string Name
        {
            get
            {
                return this.applicationtsForm.Name;
            }
            set
            {
                this.setName(value);
            }
        }

        /// <summary>
        /// Built on the first read after construction or after a DUT add, then reused until the
        /// next DUT add.
        /// </summary>
        public ParameterReadOnlyCollection DutParameters
        {
            get
            {
                if (this.dparmROCollection == null)
                {
                    return (this.dparmROCollection = new ParameterReadOnlyCollection(this.dutParameters));
                }
                return this.dparmROCollection;
            }
        }

        private ParameterCollection dutParameters
        {
            get
            {
                return this.dparmCollection;
            }
        }

        public TerminalReadOnlyCollection Terminals
        {
            get
            {
                if (this.termROCollection == null)
                {
                    return (this.termROCollection = new TerminalReadOnlyCollection(this.terminals));
                }
                return this.termROCollection;
            }
        }

        private TerminalCollection terminals
        {
            get
            {
                return this.termCollection;
            }
        }

        public ParameterReadOnlyCollection TestParameters
        {
            get
            {
                if (this.tparmROCollection == null)
                {
                    return (this.tparmROCollection = new ParameterReadOnlyCollection(this.testParameters));
                }
                return this.tparmROCollection;
            }
        }

        private ParameterCollection testParameters
        {
            get
            {
                return this.tparmCollection;
            }
        }

        /// <summary>
        /// IParameterPack view of the DUT list: every AddParameter overload maps to the matching
        /// AddDutParameter, and Parameters returns DutParameters.
        /// </summary>
        private class DutParameterPack : IParameterPack
        {
            private ApplicationTestSetup setup;

            public DutParameterPack(ApplicationTestSetup setup)
            {
                if (setup == null)
                {
                    throw new ArgumentNullException();
                }
                this.setup = setup;
            }

            Parameter IParameterPack.AddParameter(Parameter parm)
            {
                return this.setup.AddDutParameter(parm);
            }

            Parameter IParameterPack.AddParameter(string name, int index, int val)
            {
                return this.setup.AddDutParameter(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, double val)
            {
                return this.setup.AddDutParameter(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, string val)
            {
                return this.setup.AddDutParameter(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, bool val)
            {
                return this.setup.AddDutParameter(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, DateTime val)
            {
                return this.setup.AddDutParameter(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, byte[] val)
            {
                return this.setup.AddDutParameter(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, Channel val)
            {
                return this.setup.AddDutParameter(name, index, val);
            }

            ParameterReadOnlyCollection IParameterPack.Parameters
            {
                get
                {
                    return this.setup.DutParameters;
                }
            }
        }

        /// <summary>
        /// Same adapter shape for the test parameter list, mapping to AddTestParameter and
        /// TestParameters.
        /// </summary>
        private class TestParameterPack : IParameterPack
        {
            private ApplicationTestSetup setup;

            public TestParameterPack(ApplicationTestSetup setup)
            {
                if (setup == null)
                {
                    throw new ArgumentNullException();
                }
                this.setup = setup;
            }

            Parameter IParameterPack.AddParameter(Parameter parm)
            {
                return this.setup.AddTestParameter(parm);
            }

            Parameter IParameterPack.AddParameter(string name, int index, int val)
            {
                return this.setup.AddTestParameter(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, double val)
            {
                return this.setup.AddTestParameter(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, string val)
            {
                return this.setup.AddTestParameter(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, bool val)
            {
                return this.setup.AddTestParameter(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, DateTime val)
            {
                return this.setup.AddTestParameter(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, byte[] val)
            {
                return this.setup.AddTestParameter(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, Channel val)
            {
                return this.setup.AddTestParameter(name, index, val);
            }

            ParameterReadOnlyCollection IParameterPack.Parameters
            {
                get
                {
                    return this.setup.TestParameters;
                }
            }
        }
    }
}
