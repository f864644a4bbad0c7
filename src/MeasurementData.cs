/*
 * Holds one measurement, made of required metadata, an optional analysis setup and an ordered set
 * of data vectors, and converts it to a MeasurementDataForm for serialization. It can be loaded
 * from a PackageNavigator, which selects each part by relative path. It can also be loaded from a
 * PackageStreamNavigator, which walks child elements in document order and dispatches on their
 * local names. With either loader, missing metadata or a system exception during loading is
 * reported as PackageDataIncorrectException. The form is rebuilt from the held objects every time
 * Form is read.
 */
using System;
using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Transport
{
	public class MeasurementData
	{
		/// <summary>
		/// Serialization object whose three fields are all overwritten by buildForm; the real state
		/// lives in the fields below.
		/// </summary>
		private MeasurementDataForm mdataForm;
		private MetaData metaData;
		private AnalysisSetup analysisSetup;
		private DataVectorCollection vectorCollection;
		private DataVectorReadOnlyCollection vectorROCollection;

		public MeasurementData(MetaData meta) : this(meta, null) {
		}

		/// <summary>
		/// MetaData must be non-null or the setter throws ArgumentNullException; a null
		/// AnalysisSetup is allowed.
		/// </summary>
		public MeasurementData(MetaData meta, AnalysisSetup asetup) {
			initForm();
			MetaData = meta;
			AnalysisSetup = asetup;
		}

		private void initForm() {
			mdataForm = new MeasurementDataForm();
			mdataForm.MetaData = null;
			mdataForm.AnalysisSetup = null;
			mdataForm.DataVectorSet = null;
			metaData = null;
			analysisSetup = null;
			vectorCollection = new DataVectorCollection();
			vectorROCollection = null;
		}

		public MeasurementData(PackageNavigator navigator) {
			if (navigator != null) {
				initForm();
				try {
					// If no MetaData element exists, createMetaData returns null and the setter
					// throws ArgumentNullException, which the catch turns into
					// PackageDataIncorrectException.
					MetaData = createMetaData(navigator);
					AnalysisSetup = createAnalysisSetup(navigator);
					vectorCollection = createDataVectorCollection(navigator);
				} catch (SystemException except) {
					throw new PackageDataIncorrectException(except);
				}
			} else {
				throw new ArgumentNullException();
			}
		}

		public MeasurementData(PackageStreamNavigator navigator) {
			if (navigator != null) {
				initForm();
				try {
					// The starting element's local name is passed on every step, and the loop ends
					// when MoveToNextInnerElement returns false.
					String tag = navigator.LocalName;
					while (navigator.MoveToNextInnerElement(tag) != false) {
						// Children are matched by unprefixed local name; unknown elements are
						// skipped, and a repeated element replaces the earlier value.
						switch (navigator.LocalName) {
							case MeasurementDataForm.MetaDataName:
								MetaData = createMetaData(navigator);
								break;
							case MeasurementDataForm.AnalysisSetupName:
								AnalysisSetup = createAnalysisSetup(navigator);
								break;
							case MeasurementDataForm.DataVectorSetName:
								vectorCollection = createDataVectorCollection(navigator);
								break;
							default:
								break;
						}
					}
					// Whether MetaData was present can only be checked after the walk, since
					// children may come in any order; a missing DataVectorSet leaves the empty
					// collection from initForm.
					if (MetaData == null) {
						throw new PackageDataIncorrectException();
					}
				}
				catch (SystemException except) {
					throw new PackageDataIncorrectException(except);
				}
			} else {
				throw new ArgumentNullException();
			}
		}
		/// <summary>
		/// Returns null when the relative path matches nothing, which the MetaData setter then
		/// rejects.
		/// </summary>
		private MetaData createMetaData(PackageNavigator navigator) {
			MetaData meta = null;
			PackageNavigator sub = navigator.Select(MeasurementDataForm.MetaDataPath);
			if (sub != null) {
				meta = new MetaData(sub);
			}
			return (meta);
		}
		private AnalysisSetup createAnalysisSetup(PackageNavigator navigator) {
			AnalysisSetup asetup = null;
			PackageNavigator sub = navigator.Select(MeasurementDataForm.AnalysisSetupPath);
			if (sub != null) {
				asetup = new AnalysisSetup(sub);
			}
			return (asetup);
		}
		/// <summary>
		/// Builds from the PackageNavigator for the current element; for any element other than
		/// MetaData it returns null.
		/// </summary>
		private MetaData createMetaData(PackageStreamNavigator navigator) {
			if (navigator.LocalName != MeasurementDataForm.MetaDataName) {
				return (null);
			}
			return new MetaData(navigator.PackageNavigator);
		}
		private AnalysisSetup createAnalysisSetup(PackageStreamNavigator navigator) {
			if (navigator.LocalName != MeasurementDataForm.AnalysisSetupName) {
				return (null);
			}
			return new AnalysisSetup(navigator.PackageNavigator);
		}

		public MeasurementDataForm Form {
			get { return getForm(); }
		}

		private MeasurementDataForm getForm() {
			buildForm();
			return mdataForm;
		}

		/// <summary>
		/// Rebuilds all three form fields from current state: a null analysisSetup gives a null
		/// AnalysisSetup field, and an empty vector collection gives a null DataVectorSet, so those
		/// elements are left out of the XML.
		/// </summary>
		private void buildForm() {
			MetaDataForm mform = null;
			AnalysisSetupForm asform = null;
			if (metaData != null) {
				mform = metaData.Form;
			}
			if (analysisSetup != null) {
				asform = analysisSetup.Form;
			}
			mdataForm.MetaData = mform;
			mdataForm.AnalysisSetup = asform;
			mdataForm.DataVectorSet = createDataVectorFormArray(vectorCollection);
		}

		public MetaData MetaData {
			get {
				return metaData;
			}
			set {
				setMetaData(value);
			}
		}
		private void setMetaData(MetaData data) {
			if (data != null) {
				metaData = data;
			} else {
				throw new ArgumentNullException();
			}
		}

		public AnalysisSetup AnalysisSetup {
			get {
				return analysisSetup;
			}
			set {
				analysisSetup = value;
			}
		}

		public DataVectorReadOnlyCollection DataVectors {
			get {
				if (vectorROCollection == null) {
					return vectorROCollection = new DataVectorReadOnlyCollection(dataVectors);
				} else {
					return vectorROCollection;
				}
			}
		}

		private DataVectorCollection dataVectors {
			get {
				return vectorCollection;
			}
		}

		private void resetDataVectors() {
			vectorROCollection = null;
		}

		/// <summary>
		/// Clearing the cached read-only view makes the next DataVectors read wrap the updated
		/// collection.
		/// </summary>
		public DataVector AddDataVector(DataVector vector) {
			dataVectors.Add(vector);
			resetDataVectors();
			return vector;
		}

		/// <summary>
		/// Both obsolete overloads use the DataVector constructor without a physical unit; this one
		/// passes dimensions 0 and 0.
		/// </summary>
		[Obsolete]
		public DataVector AddDataVector(String name) {
			return AddDataVector(name, 0, 0);
		}

		[Obsolete]
		public DataVector AddDataVector(String name, int dimension1, int dimension2) {
			DataVector vector = new DataVector(name, dimension1, dimension2);
			return AddDataVector(vector);
		}

		public DataVector AddDataVector(String name, int dimension1, int dimension2, String physicalUnit) {
			DataVector vector = new DataVector(name, dimension1, dimension2, physicalUnit);
			return AddDataVector(vector);
		}

		private DataVectorForm[] createDataVectorFormArray(DataVectorCollection vectorc) {
			DataVectorForm[] vector = null;
			if ((vectorc != null) && (vectorc.Count > 0)) {
				vector = new DataVectorForm[vectorc.Count];
				for (int i = 0; i < vectorc.Count; i++) {
					vector[i] = vectorc[i].Form;
				}
			}
			return vector;
		}

		private DataVectorCollection createDataVectorCollection(PackageNavigator navigator) {
			DataVectorCollection resultset = new DataVectorCollection();
			// An exception from any DataVector constructor ends the whole load, since no entry is
			// skipped here; GetNext on the parent navigator advances through the Select matches.
			for (PackageNavigator sub = navigator.Select(MeasurementDataForm.DataVectorPath); sub != null; sub = navigator.GetNext()) {
				resultset.Add(new DataVector(sub));
			}
			return resultset;
		}
		/// <summary>
		/// Returns null unless positioned on DataVectorSet; otherwise each DataVector child is
		/// read, in order, from the stream navigator itself, and other children are ignored.
		/// </summary>
		private DataVectorCollection createDataVectorCollection(PackageStreamNavigator navigator) {
			if (navigator.LocalName != MeasurementDataForm.DataVectorSetName) {
				return null;
			}
			DataVectorCollection resultset = new DataVectorCollection();
			while (navigator.MoveToNextInnerElement(MeasurementDataForm.DataVectorSetName)) {
				if (navigator.LocalName == MeasurementDataForm.DataVectorName) {
					resultset.Add(new DataVector(navigator));
				}
			}
			return resultset;
		}
	}
}
