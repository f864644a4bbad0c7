/*
 * Holds a list of analysis parameters and turns it into an AnalysisSetupForm for XML
 * serialization. Parameters come from one of two places: a PackageNavigator, read once in the
 * constructor from the AnalysisParameterList/Parameter elements, or the AddParameter overloads,
 * which all funnel into AddParameter(Parameter). Parameters hands out a cached read-only view, and
 * every add drops that view. The Form getter rebuilds the form's parameter array from the live
 * collection on each read. CreateParameterPack returns an IParameterPack adapter that routes calls
 * back into this same instance.
 */
namespace Agilent.B1500.Transport
{
    using System;

    public class AnalysisSetup
    {
        /// <summary>
        /// The object returned by Form. Each read of Form overwrites its ParameterList from
        /// parmCollection, so the list is only current right after that read.
        /// </summary>
        private AnalysisSetupForm asetupForm;
        /// <summary>
        /// Backing list for all parameters; every add lands here.
        /// </summary>
        private ParameterCollection parmCollection;
        /// <summary>
        /// Lazily built read-only view of parmCollection; null means the next Parameters read must
        /// rebuild it.
        /// </summary>
        private ParameterReadOnlyCollection parmROCollection;

        /// <summary>
        /// Starts with an empty parameter list and a form whose ParameterList is null.
        /// </summary>
        public AnalysisSetup()
        {
            this.initForm();
        }

        /// <summary>
        /// A null navigator throws ArgumentNullException before anything is set up. Any
        /// SystemException raised while reading is wrapped in PackageDataIncorrectException, so
        /// callers see one exception type for bad package data.
        /// </summary>
        public AnalysisSetup(PackageNavigator navigator)
        {
            if (navigator == null)
            {
                throw new ArgumentNullException();
            }
            // initForm runs first so the form exists; the empty collection it creates is then
            // replaced by the one read from the navigator.
            this.initForm();
            try
            {
                this.parmCollection = this.createParameterCollection(navigator);
            }
            catch (SystemException exception)
            {
                throw new ServiceInterface.PackageDataIncorrectException(exception);
            }
        }

        /// <summary>
        /// Appends without checking for null or duplicates, then clears the cached view so the next
        /// Parameters read reflects the add. Returns the same object it was given.
        /// </summary>
        public Parameter AddParameter(Parameter parm)
        {
            this.parameters.Add(parm);
            this.resetParameters();
            return parm;
        }

        /// <summary>
        /// Each typed overload builds a Parameter from name, index and value and passes it to
        /// AddParameter(Parameter), so the cache reset happens in one place.
        /// </summary>
        public Parameter AddParameter(string name, int index, int val)
        {
            return this.AddParameter(new Parameter(name, index, val));
        }

        public Parameter AddParameter(string name, int index, double val)
        {
            return this.AddParameter(new Parameter(name, index, val));
        }

        public Parameter AddParameter(string name, int index, string val)
        {
            return this.AddParameter(new Parameter(name, index, val));
        }

        public Parameter AddParameter(string name, int index, bool val)
        {
            return this.AddParameter(new Parameter(name, index, val));
        }

        public Parameter AddParameter(string name, int index, DateTime val)
        {
            return this.AddParameter(new Parameter(name, index, val));
        }

        public Parameter AddParameter(string name, int index, byte[] val)
        {
            return this.AddParameter(new Parameter(name, index, val));
        }

        public Parameter AddParameter(string name, int index, Channel val)
        {
            return this.AddParameter(new Parameter(name, index, val));
        }

        /// <summary>
        /// Rewrites the form's parameter array from the current collection; runs on every Form
        /// read.
        /// </summary>
        private void buildForm()
        {
            this.asetupForm.ParameterList = this.createParameterFormArray(this.parmCollection);
        }

        /// <summary>
        /// Each call returns a new adapter bound to this instance, and adds made through any of
        /// them land in the same collection.
        /// </summary>
        public IParameterPack CreateParameterPack()
        {
            return new ParameterPack(this);
        }

        /// <summary>
        /// Each child under AnalysisParameterList/Parameter becomes a Parameter. A child whose
        /// Parameter constructor throws TransportFunctionException is dropped and the loop goes on,
        /// so three elements with one bad one give a collection of two. The loop advances with
        /// GetNext on the parent navigator and stops at the first null.
        /// </summary>
        private ParameterCollection createParameterCollection(PackageNavigator navigator)
        {
            ParameterCollection collection = new ParameterCollection();
            for (PackageNavigator child = navigator.Select(AnalysisSetupForm.ParameterPath); child != null; child = navigator.GetNext())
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

        /// <summary>
        /// Collects each parameter's Form in collection order. A null or empty collection yields
        /// null rather than a zero-length array, which leaves ParameterList null, and XmlSerializer
        /// then omits the list element.
        /// </summary>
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

        private AnalysisSetupForm getForm()
        {
            this.buildForm();
            return this.asetupForm;
        }

        private void initForm()
        {
            AnalysisSetupForm form = new AnalysisSetupForm();
            form.ParameterList = null;
            this.asetupForm = form;
            this.parmCollection = new ParameterCollection();
            this.parmROCollection = null;
        }

        /// <summary>
        /// Only the read-only view is dropped; the parameters themselves stay.
        /// </summary>
        private void resetParameters()
        {
            this.parmROCollection = null;
        }

        public AnalysisSetupForm Form
        {
            get
            {
                return this.getForm();
            }
        }

        /// <summary>
        /// Builds the view on the first read after construction or after an add, then returns that
        /// same instance until the next add.
        /// </summary>
        public ParameterReadOnlyCollection Parameters
        {
            get
            {
                if (this.parmROCollection == null)
                {
                    return (this.parmROCollection = new ParameterReadOnlyCollection(this.parameters));
                }
                return this.parmROCollection;
            }
        }

        private ParameterCollection parameters
        {
            get
            {
                return this.parmCollection;
            }
        }

        /// <summary>
        /// Exposes this setup's parameter list through IParameterPack; each member forwards to the
        /// matching AnalysisSetup member.
        /// </summary>
        private class ParameterPack : IParameterPack
        {
            private AnalysisSetup setup;

            public ParameterPack(AnalysisSetup setup)
            {
                if (setup == null)
                {
                    throw new ArgumentNullException();
                }
                this.setup = setup;
            }

            Parameter IParameterPack.AddParameter(Parameter parm)
            {
                return this.setup.AddParameter(parm);
            }

            Parameter IParameterPack.AddParameter(string name, int index, int val)
            {
                return this.setup.AddParameter(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, double val)
            {
                return this.setup.AddParameter(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, string val)
            {
                return this.setup.AddParameter(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, bool val)
            {
                return this.setup.AddParameter(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, DateTime val)
            {
                return this.setup.AddParameter(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, byte[] val)
            {
                return this.setup.AddParameter(name, index, val);
            }

            Parameter IParameterPack.AddParameter(string name, int index, Channel val)
            {
                return this.setup.AddParameter(name, index, val);
            }

            ParameterReadOnlyCollection IParameterPack.Parameters
            {
                get
                {
                    return this.setup.Parameters;
                }
            }
        }
    }
}
