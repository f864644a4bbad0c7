/*
 * Holds an ordered list of measurement parameters and produces a MetaDataForm whose ParameterList
 * is rebuilt from them on every Form read. It starts empty or is read from a PackageNavigator
 * positioned on a MetaData element. When read, each ParameterList/Parameter child becomes a
 * Parameter, and entries whose construction throws TransportFunctionException are skipped. The
 * nested ParameterPack lets callers add and read parameters through IParameterPack, and every call
 * is forwarded to the owning MetaData.
 */
using System;
using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Transport
{
	public class MetaData
	{
		private MetaDataForm metaForm;
		private ParameterCollection parmCollection;
		/// <summary>
		/// Read-only wrapper over parmCollection, built lazily and set back to null by each
		/// AddParameter.
		/// </summary>
		private ParameterReadOnlyCollection parmROCollection;

		public MetaData() {
			initForm();
		}

		private void initForm() {
			metaForm = new MetaDataForm();
			metaForm.ParameterList = null;
			parmCollection = new ParameterCollection();
			parmROCollection = null;
		}

		/// <summary>
		/// Only system exceptions get past the per-parameter handler, and they are rethrown wrapped
		/// as PackageDataIncorrectException; a MetaData element with no parameters loads as an
		/// empty collection.
		/// </summary>
		public MetaData(PackageNavigator navigator) {
			if (navigator != null) {
				initForm();
				try {
                    parmCollection = createParameterCollection(navigator);
				} catch (SystemException except) {
					throw new PackageDataIncorrectException(except);
				}
			} else {
				throw new ArgumentNullException();
			}
		}

		public MetaDataForm Form {
			get { return getForm(); }
		}

		private MetaDataForm getForm() {
			buildForm();
			return metaForm;
		}

		/// <summary>
		/// An empty collection becomes a null ParameterList, which leaves the list element out of
		/// the serialized XML.
		/// </summary>
		private void buildForm() {
            metaForm.ParameterList = createParameterFormArray(parmCollection);
		}

		public ParameterReadOnlyCollection Parameters {
			get {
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
		/// Appends, then drops the cached view so Parameters reflects the addition; the given
		/// instance is returned so the typed overloads can hand back the Parameter they built.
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

		public IParameterPack CreateParameterPack() {
			return new ParameterPack(this);
		}

		/// <summary>
		/// Adapter holding a reference to its MetaData; because the class is private, callers see
		/// only IParameterPack.
		/// </summary>
		private class ParameterPack : IParameterPack {
			private MetaData meta;
			public ParameterPack(MetaData meta) {
				if (meta != null) {
					this.meta = meta;
				} else {
					throw new ArgumentNullException();
				}
			}
			ParameterReadOnlyCollection IParameterPack.Parameters {
				get { return meta.Parameters; }
			}
			Parameter IParameterPack.AddParameter(Parameter parm) {
				return meta.AddParameter(parm);
			}
			Parameter IParameterPack.AddParameter(String name, int index, int val) {
				return meta.AddParameter(name, index, val);
			}
			Parameter IParameterPack.AddParameter(String name, int index, double val) {
				return meta.AddParameter(name, index, val);
			}
			Parameter IParameterPack.AddParameter(String name, int index, String val) {
				return meta.AddParameter(name, index, val);
			}
			Parameter IParameterPack.AddParameter(String name, int index, bool val) {
				return meta.AddParameter(name, index, val);
			}
			Parameter IParameterPack.AddParameter(String name, int index, DateTime val) {
				return meta.AddParameter(name, index, val);
			}
			Parameter IParameterPack.AddParameter(String name, int index, byte[] val) {
				return meta.AddParameter(name, index, val);
			}
			Parameter IParameterPack.AddParameter(String name, int index, Channel val) {
				return meta.AddParameter(name, index, val);
			}
		}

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
			// Select finds the first sta:ParameterList/sta:Parameter node relative to the MetaData
			// element, and each later match comes from GetNext on the same parent navigator until
			// it returns null.
			for (PackageNavigator sub = navigator.Select(MetaDataForm.ParameterPath); sub != null; sub = navigator.GetNext()) {
				// A parameter that throws TransportFunctionException is dropped and loading
				// continues, so the result can hold fewer entries than the XML.
				try {
					resultset.Add(new Parameter(sub));
				}
				catch (TransportFunctionException) {
                      //ignore the invalid parameter and continue.
				}
			}
			return resultset;
		}
	}
}
