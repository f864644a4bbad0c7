/*
 * Named vector of Data entries with two dimensions and a physical unit, converted to and from the
 * serializable DataVectorForm. Name, dimensions and unit live directly in the form. The entries
 * live in a DataCollection that is copied into the form's DataList whenever Form is read, and each
 * entry's own Form is rebuilt at the same time. Construction from XML reads the attributes first
 * and then the DataList, through either a path-selecting PackageNavigator or a forward-reading
 * PackageStreamNavigator. Parse failures are wrapped in PackageDataIncorrectException, and a
 * cached read-only snapshot of the entries is discarded on each AddData.
 */
using System;
using System.Xml;

using Agilent.B1500.Transport.ServiceInterface;

namespace Agilent.B1500.Transport
{
    public class DataVector
    {
        /// <summary>
        /// Backing store for Name, dimensions and unit. Form returns this same instance.
        /// </summary>
        private DataVectorForm dvectorForm;
        /// <summary>
        /// The authoritative entry list. The form's DataList is rebuilt from it on each Form read.
        /// </summary>
        private DataCollection dataCollection;
        /// <summary>
        /// Cached snapshot of dataCollection. It stays null until the next Data read after
        /// construction or AddData.
        /// </summary>
        private DataReadOnlyCollection dataROCollection;


        /// <summary>
        /// Chains to the four-argument constructor with both dimensions set to 0 and an empty unit.
        /// </summary>
        [Obsolete]
        public DataVector(string name)
            : this(name, 0, 0)
        {
        }

        [Obsolete]
        public DataVector(string name, int dimension1, int dimension2)
            : this(name, dimension1, dimension2, string.Empty)
        {
        }

        /// <summary> create DataVector with name, dimensions and physical unit. </summary>
        public DataVector(string name, int dimension1, int dimension2, string physicalUnit)
        {
            initForm();

            // A null or empty name is replaced by a single space, because the Name setter throws
            // on those values.
            Name = ((name == null) || (name.Length == 0)) ? " " : name;
            // Dimensions go through setters that reject negative values with
            // ArgumentOutOfRangeException. Zero is allowed.
            Dimension1 = dimension1;
            Dimension2 = dimension2;
            PhysicalUnit = physicalUnit;
        }


        /// <summary>
        /// Resets to an empty name, zero dimensions, an empty unit and no entries, so each
        /// constructor starts from the same state.
        /// </summary>
        private void initForm()
        {
            DataVectorForm dvf = new DataVectorForm();
            dvf.Name = string.Empty;
            dvf.Dimension1 = 0;
            dvf.Dimension2 = 0;
            dvf.PhysicalUnit = string.Empty;
            dvf.DataList = null;
            this.dvectorForm = dvf;

            this.dataCollection = new DataCollection();
            this.dataROCollection = null;
        }


        // Constructor - XML input, Xml Package.
        public DataVector(PackageNavigator navigator)
        {
            if (navigator == null)
            {
                throw new ArgumentNullException();
            }

            initForm();
            try
            {
                // Name is assigned through the setter, so a missing Name attribute (null text)
                // throws ArgumentNullException. The catch below reports that as
                // PackageDataIncorrectException.
                Name = getNameFromXml(navigator);
                // A missing or non-integer dimension attribute makes XmlConvert.ToInt32 fail, and
                // a negative one is rejected by the setter. Both errors end up wrapped.
                Dimension1 = getDimension1FromXml(navigator);
                Dimension2 = getDimension2FromXml(navigator);
                PhysicalUnit = getPhysicalUnitFromXml(navigator);
                this.dataCollection = createDataCollection(navigator);
            }
            catch (SystemException e)
            {
                throw new PackageDataIncorrectException(e);
            }
        }

        // Constructor - XML input, Stream Package.
        public DataVector(PackageStreamNavigator navigator)
        {
            if (navigator == null)
            {
                throw new ArgumentNullException();
            }

            initForm();
            try
            {
                string targetName = navigator.LocalName;
                // Attributes are read while the navigator is still on the vector element, before
                // the loop moves into its children.
                Name = navigator.GetAttribute(DataVectorForm.VectorName);
                Dimension1 = XmlConvert.ToInt32(navigator.GetAttribute(DataVectorForm.Dimension1Name));
                Dimension2 = XmlConvert.ToInt32(navigator.GetAttribute(DataVectorForm.Dimension2Name));
                PhysicalUnit = navigator.GetAttribute(DataVectorForm.PhysicalUnitName);
                // Only a DataList child is consumed. Without one, the entry list stays empty.
                while (navigator.MoveToNextInnerElement(targetName))
                {
                    switch (navigator.LocalName)
                    {
                        case DataVectorForm.DataListName:
                            {
                                this.dataCollection = createDataCollection(navigator);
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


        private string getNameFromXml(PackageNavigator navigator)
        {
            // Attribute paths such as @Name are resolved relative to the DataVector element the
            // navigator is on.
            return getTextFromXml(navigator, DataVectorForm.NamePath);
        }

        private int getDimension1FromXml(PackageNavigator navigator)
        {
            string dimText = getTextFromXml(navigator, DataVectorForm.Dimension1Path);
            int dim = XmlConvert.ToInt32(dimText);
            return (dim);
        }

        private int getDimension2FromXml(PackageNavigator navigator)
        {
            string dimText = getTextFromXml(navigator, DataVectorForm.Dimension2Path);
            int dim = XmlConvert.ToInt32(dimText);
            return (dim);
        }

        private string getPhysicalUnitFromXml(PackageNavigator navigator)
        {
            return getTextFromXml(navigator, DataVectorForm.PhysicalUnitPath);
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


        public DataVectorForm Form
        {
            get
            {
                return getForm();
            }
        }

        private DataVectorForm getForm()
        {
            // Maintain the object.
            buildForm();

            // Return dvectorForm
            return (this.dvectorForm);
        }


        private void buildForm()
        {
            this.dvectorForm.DataList = createDataFormArray(this.dataCollection);
        }


        public string Name
        {
            get
            {
                return this.dvectorForm.Name;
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

            this.dvectorForm.Name = name;
        }


        public int Dimension1
        {
            get
            {
                return this.dvectorForm.Dimension1;
            }
            set
            {
                setDimension1(value);
            }
        }

        private void setDimension1(int dimension)
        {
            if (dimension < 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            this.dvectorForm.Dimension1 = dimension;
        }

        public int Dimension2
        {
            get
            {
                return this.dvectorForm.Dimension2;
            }
            set
            {
                setDimension2(value);
            }
        }

        private void setDimension2(int dimension)
        {
            if (dimension < 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            this.dvectorForm.Dimension2 = dimension;
        }

        public string PhysicalUnit
        {
            get
            {
                return this.dvectorForm.PhysicalUnit;
            }
            set
            {
                // Null is stored as an empty string, so the unit is never null.
                if (value == null)
                {
                    this.dvectorForm.PhysicalUnit = string.Empty;
                }
                else
                {
                    this.dvectorForm.PhysicalUnit = value;
                }
            }
        }

        public DataReadOnlyCollection Data
        {
            get
            {
                // The snapshot is created on demand. Because DataReadOnlyCollection copies the
                // items, AddData must clear it for new entries to appear.
                if (this.dataROCollection == null)
                {
                    return (this.dataROCollection = new DataReadOnlyCollection(this.data));
                }
                return (this.dataROCollection);
            }
        }

        private DataCollection data
        {
            get
            {
                return (this.dataCollection);
            }
        }

        private void resetData()
        {
            this.dataROCollection = null;
        }



        /// <summary>
        /// No duplicate check is made: DataCollection.Add appends even an object that is already
        /// present.
        /// </summary>
        public Data AddData(Data data)
        {
            this.data.Add(data);
            resetData();
            return (data);
        }

        /// <summary>
        /// Wraps the number in a new Data with no parameters before adding it.
        /// </summary>
        public Data AddData(double val)
        {
            Data data = new Data(val);
            return (this.AddData(data));
        }


        #region Common data creators
        private DataForm[] createDataFormArray(DataCollection datac)
        {
            // Null or empty input gives null. Otherwise entry i maps to form i, produced by that
            // Data's Form, which also rebuilds its own parameter array.
            DataForm[] dataArray = null;
            if (datac != null && datac.Count > 0)
            {
                dataArray = new DataForm[datac.Count];
                for (int i = 0; i < datac.Count; i++)
                {
                    dataArray[i] = (datac[i].Form);
                }
            }

            return (dataArray);
        }

        private DataCollection createDataCollection(PackageNavigator navigator)
        {
            DataCollection datac = new DataCollection();
            // Walks nodes from the relative path sta:DataList/sta:Data through navigator.GetNext()
            // until it returns null. Unlike parameter parsing, no entry is skipped, so one bad
            // Data aborts the whole vector.
            for (PackageNavigator val = navigator.Select(DataVectorForm.DataPath);
                val != null;
                val = navigator.GetNext())
            {
                datac.Add(new Data(val));
            }

            return (datac);
        }

        private DataCollection createDataCollection(PackageStreamNavigator navigator)
        {
            String target = DataVectorForm.DataName;
            String targetName = DataVectorForm.DataListName;
            // Returns null when the navigator is not on a DataList element. The constructor only
            // calls this from the DataList case.
            if (navigator.LocalName != targetName)
            {
                return (null);
            }

            DataCollection datac = new DataCollection();
            while (navigator.MoveToNextInnerElement(targetName))
            {
                // Only Data children become entries; other child elements are ignored.
                if (navigator.LocalName == target)
                {
                    datac.Add(new Data(navigator));
                }
            }
            return (datac);
        }
        #endregion
    }
}
