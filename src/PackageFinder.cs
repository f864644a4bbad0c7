/*
 * Opens an XML package file once and hands out typed packages for the sections found under its
 * SdaData root. Each package property selects its section anew and returns null when the section
 * is absent. Each read constructs a fresh package object, so repeated reads parse the section
 * again into separate objects.
 */
namespace Agilent.B1500.Transport
{
	public class PackageFinder
	{
		private PackageNavigator	navigator;

		public PackageFinder( string xmlFileName )
		{
			navigator   = new PackageNavigator( xmlFileName );
		}

		public string Version
		{
			get
			{
				// Version comes from the SdaData Version attribute, read when the file was opened;
				// it is null if the attribute is missing.
				return navigator.FormVersion;
			}
		}

		public TestDataSetPackage TestDataSetPackage
		{
			get
			{
				return createTestDataSetPackage();
			}
		}

		private TestDataSetPackage createTestDataSetPackage()
		{
			TestDataSetPackage	tdpack  = null;

			// Selecting through the shared navigator replaces its iterator, which is harmless here
			// because only the first match is used.
			PackageNavigator	child       = navigator.Select( "/sta:SdaData/sta:TestDataSet" );
			if( child != null )
			{
				tdpack  = new TestDataSetPackage( child );
			}

			return tdpack;
		}

		public OnHandSetupListPackage OnHandSetupListPackage
		{
			get
			{
				return createOnHandSetupListPackage();
			}
		}

		private OnHandSetupListPackage createOnHandSetupListPackage()
		{
			OnHandSetupListPackage	ohslpack    = null;

			PackageNavigator	child       = navigator.Select( "/sta:SdaData/sta:OnHandSetupList" );
			if( child != null )
			{
				ohslpack    = new OnHandSetupListPackage( child );
			}

			return ohslpack;
		}

		public DutParameterSetPackage DutParameterSetPackage
		{
			get
			{
				return createDutParameterSetPackage();
			}
		}

		private DutParameterSetPackage createDutParameterSetPackage()
		{
			DutParameterSetPackage	dpspack = null;

			PackageNavigator	child       = navigator.Select( "/sta:SdaData/sta:DutParameterSet" );
			if( child != null )
			{
				dpspack = new DutParameterSetPackage( child );
			}

			return dpspack;
		}

		public TestDefinitionSetPackage TestDefinitionSetPackage
		{
			get
			{
				return createTestDefinitionSetPackage();
			}
		}

		private TestDefinitionSetPackage createTestDefinitionSetPackage()
		{
			TestDefinitionSetPackage	tdspack = null;

			PackageNavigator	child       = navigator.Select( "/sta:SdaData/sta:TestDefinitionSet" );
			if( child != null )
			{
				tdspack = new TestDefinitionSetPackage( child );
			}

			return tdspack;
		}
	}
}
