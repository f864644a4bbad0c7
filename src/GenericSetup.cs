/*
 * Holds a named setup with an optional title and an ordered list of parameters, and converts it to
 * and from XML. An instance is built either from a name and title or from a PackageNavigator
 * positioned on a setup element, which supplies the Name attribute, the Title element and the
 * ParameterList/Parameter children. Name and Title are stored directly in a GenericSetupForm that
 * serves as the serialization object. Parameters are held in a ParameterCollection and are copied
 * into that form as ParameterForm items only when Form is read. The nested ParameterPack exposes
 * the same parameter operations through IParameterPack by forwarding each call to its owning
 * setup.
 */
using System;
using System.Xml.Serialization;
using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Transport
{
	public class GenericSetup {
		/// <summary>
		/// Shared serialization object: Name and Title live here directly, and ParameterList is
		/// overwritten on each Form read.
		/// </summary>
		private GenericSetupForm gsetupForm;
		private ParameterCollection parmCollection;
		/// <summary>
		/// Cached read-only view of parmCollection; null means the next Parameters read must build
		/// a new one.
		/// </summary>
		private ParameterReadOnlyCollection parmROCollection;
		public GenericSetup(String name)
			: this(name, null) {
		}

		/// <summary>
		/// initForm must run first so the Name setter has a form to write into; a null or empty
		/// name throws ArgumentNullException here.
		/// </summary>
		public GenericSetup(String name, String title) {
			initForm();
			Name = name;
			Title = title;
		}

		private void initForm() {
			gsetupForm = new GenericSetupForm();
            gsetupForm.Name = String.Empty;
			gsetupForm.Title = null;
			gsetupForm.ParameterList = null;
			parmCollection = new ParameterCollection();
			parmROCollection = null;
		}

		public GenericSetup(PackageNavigator navigator) {
			if (navigator != null) {
				initForm();
				try {
					// A missing or empty Name attribute makes the setter throw
					// ArgumentNullException, a SystemException, so it reaches the caller as
					// PackageDataIncorrectException; a missing Title just leaves Title null.
					Name = getNameFromXml(navigator);
					Title = getTitleFromXml(navigator);
					parmCollection = createParameterCollection(navigator);
				} catch (SystemException except) {
					throw new PackageDataIncorrectException(except);
				}
			} else {
				throw new ArgumentNullException();
			}
		}

		private String getNameFromXml(PackageNavigator navigator) {
			return getTextFromXml(navigator, GenericSetupForm.NamePath);
		}

		private String getTitleFromXml(PackageNavigator navigator) {
			return getTextFromXml(navigator, GenericSetupForm.TitlePath);
		}

		private String getTextFromXml(PackageNavigator navigator, String location) {
			String text = null;
			PackageNavigator sub = navigator.Select(location);
			if (sub != null) {
				text = sub.Value;
			}
			return text;
		}

		public GenericSetupForm Form {
			get { return getForm(); }
		}

		/// <summary>
		/// ParameterList is rebuilt before returning, so each read reflects parameters added since
		/// the last read; the same form instance is returned every time.
		/// </summary>
		private GenericSetupForm getForm() {
			buildForm();
			return gsetupForm;
		}

		private void buildForm() {
			gsetupForm.ParameterList = createParameterFormArray(parmCollection);
		}

		public String Name {
			get {
				return gsetupForm.Name;
			}
			set {
				setName(value);
			}
		}
		private void setName(String name) {
			if (((name != null) && (name.Length > 0))) {
				gsetupForm.Name = name;
			} else {
				throw new ArgumentNullException();
			}
		}

		public String Title {
			get {
				return gsetupForm.Title;
			}
			set {
				gsetupForm.Title = value;
			}
		}

		public ParameterReadOnlyCollection Parameters {
			get {
				// The wrapper is built over the live collection on first use and kept until
				// AddParameter clears it.
				if (parmROCollection == null) {
					return parmROCollection = new ParameterReadOnlyCollection(parameters);
				} else {
					return parmROCollection;
				}
			}
		}
		private ParameterCollection parameters {
			get {
				return parmCollection;
			}
		}
		private void resetParameters() {
			parmROCollection = null;
		}
		/// <summary>
		/// Appends, then clears the cached read-only view so the next Parameters read wraps the
		/// updated collection; the same instance is returned so the typed overloads can hand back
		/// what they built.
		/// </summary>
		public Parameter AddParameter(Parameter parm) {
			parameters.Add(parm);
			resetParameters();
			return parm;
		}
		public Parameter AddParameter(String name, int index, int val) {
			Parameter parm = new Parameter(name, index, val);
			return AddParameter(parm);
		}
		public Parameter AddParameter(String name, int index, double val) {
			Parameter parm = new Parameter(name, index, val);
			return AddParameter(parm);
		}
		public Parameter AddParameter(String name, int index, String val) {
			Parameter parm = new Parameter(name, index, val);
			return AddParameter(parm);
		}
		public Parameter AddParameter(String name, int index, bool val) {
			Parameter parm = new Parameter(name, index, val);
			return AddParameter(parm);
		}
		public Parameter AddParameter(String name, int index, DateTime val) {
			Parameter parm = new Parameter(name, index, val);
			return AddParameter(parm);
		}
		public Parameter AddParameter(String name, int index, byte[] val) {
			Parameter parm = new Parameter(name, index, val);
			return AddParameter(parm);
		}
		public Parameter AddParameter(String name, int index, Channel val) {
			Parameter parm = new Parameter(name, index, val);
			return AddParameter(parm);
		}

		/// <summary>
		/// The pack keeps a reference to this setup, so parameters added through it appear here
		/// too.
		/// </summary>
		public IParameterPack CreateParameterPack() {
			return new ParameterPack(this);
		}

		private class ParameterPack : IParameterPack {
			private GenericSetup setup;
			public ParameterPack(GenericSetup setup) {
				if (setup != null) {
					this.setup = setup;
				} else {
					throw new ArgumentNullException();
				}
			}
			ParameterReadOnlyCollection IParameterPack.Parameters {
				get { return setup.Parameters; }
			}
			Parameter IParameterPack.AddParameter(Parameter parm) {
				return setup.AddParameter(parm);
			}
			Parameter IParameterPack.AddParameter(String name, int index, int val) {
				return setup.AddParameter(name, index, val);
			}
			Parameter IParameterPack.AddParameter(String name, int index, double val) {
				return setup.AddParameter(name, index, val);
			}
			Parameter IParameterPack.AddParameter(String name, int index, String val) {
				return setup.AddParameter(name, index, val);
			}
			Parameter IParameterPack.AddParameter(String name, int index, bool val) {
				return setup.AddParameter(name, index, val);
			}
			Parameter IParameterPack.AddParameter(String name, int index, DateTime val) {
				return setup.AddParameter(name, index, val);
			}
			Parameter IParameterPack.AddParameter(String name, int index, byte[] val) {
				return setup.AddParameter(name, index, val);
			}
			Parameter IParameterPack.AddParameter(String name, int index, Channel val) {
				return setup.AddParameter(name, index, val);
			}
		}

		/// <summary>
		/// Returns null rather than an empty array when there are no parameters, which leaves
		/// ParameterList out of the serialized XML; otherwise each item's Form is copied in
		/// collection order.
		/// </summary>
		private ParameterForm[] createParameterFormArray(ParameterCollection parmc) {
			ParameterForm[] parms = null;
			if ((parmc != null) && (parmc.Count > 0)) {
				parms = new ParameterForm[parmc.Count];
				for (int i = 0; i < parmc.Count; i++) {
					parms[i] = parmc[i].Form;
				}
			}
			return parms;
		}

		private ParameterCollection createParameterCollection(PackageNavigator navigator) {
			ParameterCollection resultset = new ParameterCollection();
			// Select yields the first Parameter match, and GetNext is then called on the parent
			// navigator, which holds the position in the match set; the loop ends when either call
			// returns null.
			for (PackageNavigator sub = navigator.Select(GenericSetupForm.ParameterPath); sub != null; sub = navigator.GetNext()) {
				// A Parameter that throws TransportFunctionException is skipped, so one bad entry
				// does not fail the whole setup; other exceptions propagate to the constructor.
				try {
					resultset.Add(new Parameter(sub));
				} catch (TransportFunctionException) {
				//ignore the invalid parameter and continue.
				}
			}
			return resultset;
		}
	}
}
