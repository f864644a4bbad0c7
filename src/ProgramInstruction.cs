using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Transport
{
	/// <summary>
	/// Provides methods for program instructions class.
	/// </summary>
	public class ProgramInstruction
	{
		/// <summary>
		/// Prepare instructionForm,propertyCollection,variableCollection,
		/// instructionCollection,pindata,propertyROCollection,variableROCollection,
		/// instructionROCollection.
		/// </summary>
		private ProgramInstructionForm	instructionForm;
		/// <summary>
		/// The three working collections are always non-null after initForm; the read-only views
		/// are lazy caches cleared on each add.
		/// </summary>
		private ParameterCollection		propertyCollection;
		private ParameterDefinitionCollection	variableCollection;
		private ProgramInstructionCollection	instructionCollection;
		/// <summary>
		/// Null means no plugin data; buildForm then leaves the form's Data null, so the element is
		/// omitted.
		/// </summary>
		private PluginData	pindata;
		private ParameterReadOnlyCollection	propertyROCollection;
		private ParameterDefinitionReadOnlyCollection	variableROCollection;
		private ProgramInstructionReadOnlyCollection	instructionROCollection;
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="type">type</param>
		public	ProgramInstruction( string type ) : this( type , null )
		{}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="type">type</param>
		/// <param name="subtype">subtype</param>
		public	ProgramInstruction( string type , string subtype )
		{
			// initForm must run first, because the Type and Subtype setters write into
			// instructionForm.
			initForm();
			Type = type;
			// A null subtype is stored as an empty string by the Subtype setter.
			Subtype = subtype;
		}
		
		/// <summary>
		/// Initialize form.
		/// </summary>
		private void	initForm()
		{
			ProgramInstructionForm	form = new ProgramInstructionForm();

			form.Type = string.Empty;
			form.Subtype = string.Empty;
			form.PropertyList = null;
			form.VariableList = null;
			form.InstructionList = null;
			form.Data = null;

			instructionForm = form;
			propertyCollection = new ParameterCollection();
			variableCollection = new ParameterDefinitionCollection();
			instructionCollection = new ProgramInstructionCollection();
			pindata = null;
			
			propertyROCollection = null;
			variableROCollection = null;
			instructionROCollection = null;
		}

		/// <summary>
		/// Constructor with package.
		/// </summary>
		/// <param name="navigator">package</param>
		public	ProgramInstruction( PackageNavigator navigator )
		{
			if ( navigator == null )
				throw new ArgumentNullException();

			initForm();
			
			// The order follows the element layout: attributes first, then the lists, then the
			// plugin data. Any SystemException is rethrown as PackageDataIncorrectException.
			try
			{
				Type		= getTypeFromXml( navigator );
				Subtype		= getSubtypeFromXml( navigator );
				CommentOut	= getCommentOutFromXml( navigator );
				
				propertyCollection = createPropertyCollection( navigator );
				variableCollection = createVariableCollection( navigator );
				// Nested instructions are read recursively through this same constructor, so a
				// failure deep inside fails the whole instruction.
				instructionCollection = createInstructionCollection( navigator );
				
				PluginData = createPluginData( navigator );
			}
			catch ( System.SystemException e )
			{
				throw new ServiceInterface.PackageDataIncorrectException( e );
			}
		}
        
		/// <summary>
		/// Get type from package.
		/// </summary>
		/// <param name="navigator">package</param>
		/// <returns>name</returns>
		private string	getTypeFromXml( PackageNavigator navigator )
		{
			return getTextFromXml( navigator , ProgramInstructionForm.TypePath );
		}

		/// <summary>
		/// Get subtype from package.
		/// </summary>
		/// <param name="navigator">package</param>
		/// <returns>name</returns>
		private string	getSubtypeFromXml( PackageNavigator navigator )
		{
			return getTextFromXml( navigator , ProgramInstructionForm.SubtypePath );
		}

		/// <summary>
		/// Get CommentOut from package.
		/// </summary>
		/// <param name="navigator">package</param>
		/// <returns>CommentOut</returns>
		private bool	getCommentOutFromXml( PackageNavigator navigator )
		{
			// Only the exact text "true" counts; "True", "1", or a missing attribute all give
			// false.
			return getTextFromXml( navigator , ProgramInstructionForm.CommentOutPath ) == "true";
		}
		
		/// <summary>
		/// Get text from package.
		/// </summary>
		/// <param name="navigator">package</param>
		/// <param name="location">XPath</param>
		/// <returns>text</returns>
		private string	getTextFromXml( PackageNavigator navigator , string location )
		{
			string	text = null;
			PackageNavigator	node = navigator.Select( location );

			if ( node != null )
			{
				text = node.Value;
			}

			return text;
		}
		
		/// <summary>
		/// Create plugin data instance from package.
		/// </summary>
		/// <param name="navigator">package</param>
		/// <returns>plugin data instance</returns>
		private PluginData createPluginData( PackageNavigator navigator )
		{
			PluginData data = null;
			// Only the first PluginData element is used, and its absence leaves PluginData null.
			PackageNavigator	element = navigator.Select( ProgramInstructionForm.DataPath );
			
			if ( element != null )
			{
				data = new PluginData( element );
			}
			
			return data;
		}
		
		/// <summary>
		/// Get the form prepared for serializing.
		/// </summary>
		public ProgramInstructionForm Form
		{
			get { return getForm(); }
		}

		/// <summary>
		/// Return the form prepared for serializing.
		/// </summary>
		/// <returns>ProgramInstructionForm</returns>
		private ProgramInstructionForm	getForm()
		{
			buildForm();

			return instructionForm;
		}

		/// <summary>
		/// merge properites of program instructions class to form.
		/// </summary>
		private void	buildForm()
		{
			// Each Form read rebuilds every list from the current collections, recursing into
			// child instructions; empty lists become null and are omitted.
			instructionForm.PropertyList = createParameterFormArray( propertyCollection );
			instructionForm.VariableList = createParameterDefinitionFormArray( variableCollection );
			instructionForm.InstructionList = createProgramInstructionFormArray( instructionCollection );
			
			PluginDataForm	data = null;
			if ( pindata != null )
			{
				data = pindata.Form;
			}

			instructionForm.Data = data;
		}
        
		public string Type 
		{ 
			get { return instructionForm.Type; }
			set { setType( value ); }
		}
		
		/// <summary>
		/// set type.
		/// </summary>
		/// <param name="type">type</param>
		private void	setType( string type )
		{
			// An empty type is rejected the same way as null.
			if ( type == null || type.Length == 0 )
				throw new ArgumentNullException();
			
			instructionForm.Type = type;
		}
		
		public string Subtype
		{
			get { return instructionForm.Subtype ; }
			// Null is normalised to an empty string, so the getter never returns null.
			set { instructionForm.Subtype = value == null ? "" : value ; }
		}
		
		public bool CommentOut
		{
			get { return instructionForm.CommentOut; }
			set { instructionForm.CommentOut = value; }
		}
		
		public PluginData PluginData 
		{ 
			get { return pindata; }
			set { pindata = value; }
		}
		
		/// <summary>
		/// Get read-only properties of ParameterReadOnyCollection type.
		/// </summary>
		public ParameterReadOnlyCollection Properties
		{
			get
			{
				// The read-only view is a cached copy; resetProperties clears it on each add so a
				// newer list is built next time.
				return propertyROCollection == null ?
					propertyROCollection = new ParameterReadOnlyCollection( properties ) :
					propertyROCollection;
			}
		}

		/// <summary>
		/// Get properties of ParameterCollection type.
		/// </summary>
		private ParameterCollection properties
		{
			get { return propertyCollection; }
		}

		/// <summary>
		/// reset properties to null.
		/// </summary>
		private void	resetProperties()
		{
			propertyROCollection = null;
		}

		/// <summary>
		/// get read-only variables.
		/// </summary>
		public ParameterDefinitionReadOnlyCollection Variables
		{
			get
			{
				return variableROCollection == null ?
					variableROCollection = new ParameterDefinitionReadOnlyCollection( variables ) :
					variableROCollection;
			}
		}
        
		/// <summary>
		/// Get variables.
		/// </summary>
		private ParameterDefinitionCollection variables
		{
			get { return variableCollection; }
		}
		
		/// <summary>
		/// reset variables to null.
		/// </summary>
		private void	resetVariables()
		{
			variableROCollection = null;
		}

		/// <summary>
		/// get read-only instructions.
		/// </summary>
		public ProgramInstructionReadOnlyCollection Instructions
		{
			get
			{
				return instructionROCollection == null ?
					instructionROCollection = new ProgramInstructionReadOnlyCollection( instructions ) :
					instructionROCollection;
			}
		}
        
		/// <summary>
		/// Get instructions.
		/// </summary>
		private ProgramInstructionCollection instructions
		{
			get { return instructionCollection; }
		}
		
		/// <summary>
		/// reset instructions to null.
		/// </summary>
		private void	resetInstructions()
		{
			instructionROCollection = null;
		}

		/// <summary>
		/// Add property.
		/// </summary>
		/// <param name="parm">property</param>
		/// <returns>parameter definition class</returns>
		public Parameter	AddProperty( Parameter parm )
		{
			properties.Add( parm );
			// Drops the cached view so Properties reflects the property just added.
			resetProperties();
			return parm;
		}

		/// <summary>
		/// Add property.
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="index">index</param>
		/// <param name="val">value(int type)</param>
		/// <returns>parameter definition class</returns>
		public Parameter	AddProperty( string name , int index , int val )
		{
			Parameter	parm = new Parameter( name , index , val );
			return AddProperty( parm );
		}

		/// <summary>
		/// Add property.
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="index">index</param>
		/// <param name="val">value(double type)</param>
		/// <returns>parameter definition class</returns>
		public Parameter	AddProperty( string name , int index , double val )
		{
			Parameter	parm = new Parameter( name , index , val );
			return AddProperty( parm );
		}

		/// <summary>
		/// Add property.
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="index">index</param>
		/// <param name="val">value(string type)</param>
		/// <returns>parameter definition class</returns>
		public Parameter	AddProperty( string name , int index , string val )
		{
			Parameter	parm = new Parameter( name , index , val );
			return AddProperty( parm );
		}
		
		/// <summary>
		/// Add property.
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="index">index</param>
		/// <param name="val">value(bool type)</param>
		/// <returns>parameter definition class</returns>
		public Parameter	AddProperty( string name , int index , bool val )
		{
			Parameter	parm = new Parameter( name , index , val );
			return AddProperty( parm );
		}

		/// <summary>
		/// Add property.
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="index">index</param>
		/// <param name="val">value(DataTime type)</param>
		/// <returns>parameter class</returns>
		public Parameter	AddProperty( string name , int index , DateTime val )
		{
			Parameter	parm = new Parameter( name , index , val );
			return AddProperty( parm );
		}

		/// <summary>
		/// Add property.
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="index">index</param>
		/// <param name="val">value(unsigned byte[] type)</param>
		/// <returns>parameter definition class</returns>
		public Parameter	AddProperty( string name , int index , byte[] val )
		{
			Parameter	parm = new Parameter( name , index , val );
			return AddProperty( parm );
		}
		
		/// <summary>
		/// Add property.
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="index">index</param>
		/// <param name="val">value(Channel class instance)</param>
		/// <returns>parameter class</returns>
		public Parameter	AddProperty( string name , int index , Channel val )
		{
			Parameter	parm = new Parameter( name , index , val );
			return AddProperty( parm );
		}
		
		/// <summary>
		/// Add variable.
		/// </summary>
		/// <param name="parmdef">variable</param>
		/// <returns>parameter definition class</returns>
		public ParameterDefinition	AddVariableDefinition( ParameterDefinition parmdef )
		{
			variables.Add( parmdef );
			// Drops the cached view so Variables reflects the new definition.
			resetVariables();
			return parmdef;
		}
		
		/// <summary>
		/// Add variable.
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="type">variable's type</param>
		/// <returns>parameter definition class</returns>
		public ParameterDefinition	  AddVariableDefinition( string name , string type )
		{
			return AddVariableDefinition( name , type , null );
		}

		/// <summary>
		/// Add variable.
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="type">variable's type</param>
		/// <param name="description">description</param>
		/// <returns>parameter definition class</returns>
		public ParameterDefinition	  AddVariableDefinition( string name , string type , string description )
		{
			ParameterDefinition	parmdef = new ParameterDefinition( name , type , description );
			return AddVariableDefinition( parmdef );
		}

		/// <summary>
		/// Add instruction.
		/// </summary>
		/// <param name="inst">program instructiion instance</param>
		/// <returns>program instructiion instance</returns>
		public ProgramInstruction AddInstruction(
			ProgramInstruction inst )
		{
			// ProgramInstructionCollection.Add ignores an instance that is already present, yet
			// the instance is still returned.
			instructions.Add( inst );
			resetInstructions();
			return inst;
		}
        
		/// <summary>
		/// Add instruction.
		/// </summary>
		/// <param name="type">type</param>
		/// <returns>program instructiion instance</returns>
		public ProgramInstruction AddInstruction(
			string type )
		{
			return AddInstruction( type , null );
		}

		/// <summary>
		/// Add instruction.
		/// </summary>
		/// <param name="type">type</param>
		/// <param name="subtype">subtype</param>
		/// <returns>program instructiion instance</returns>
		public ProgramInstruction AddInstruction(
			string type,
			string subtype )
		{
			ProgramInstruction	inst = new ProgramInstruction( type , subtype );
			return AddInstruction( inst );
		}
		
		/// <summary>
		/// Create property pack interface.
		/// </summary>
		/// <returns>property pack class</returns>
		public IParameterPack CreatePropertyPack()
		{
			return new PropertyPack( this );
		}

		/// <summary>
		/// Create variable pack interface.
		/// </summary>
		/// <returns>variable pack class</returns>
		public IParameterDefinitionPack CreateVariablePack()
		{
			return new VariablePack( this );
		}

		/// <summary>
		/// Create ParameterForm array from ParameterCollection.
		/// </summary>
		/// <param name="parmc">ParameterCollection</param>
		/// <returns>ParameterForm array</returns>
		private ParameterForm[]	createParameterFormArray( ParameterCollection parmc )
		{
			ParameterForm[]	parmfs = null;
			if ( parmc != null && parmc.Count > 0 )
			{
				parmfs = new ParameterForm[ parmc.Count ];
				for ( int i = 0 ; i < parmc.Count ; i++ )
				{
					parmfs[i] = parmc[i].Form;
				}
			}
			return parmfs;
		}
		
		/// <summary>
		/// Create ParameterCollection from package.
		/// </summary>
		/// <param name="navigator">package</param>
		/// <returns>ParameterCollection</returns>
		private ParameterCollection		createPropertyCollection( PackageNavigator navigator )
		{
			ParameterCollection	parmc = new ParameterCollection();
			
			// Unlike test parameters, a property that fails to parse is not skipped; its exception
			// aborts loading the whole instruction.
			for ( PackageNavigator prop = navigator.Select( ProgramInstructionForm.PropertyPath );
				prop != null;
				prop = navigator.GetNext() )
			{
				parmc.Add( new Parameter( prop ) );
			}

			return parmc;
		}
		
		/// <summary>
		/// Create ParameterDefinitionForm array from ParameterDefinitionCollection.
		/// </summary>
		/// <param name="parmdefc">ParameterDefinitionCollection</param>
		/// <returns>ParameterDefinitionForm array</returns>
		private ParameterDefinitionForm[]	createParameterDefinitionFormArray( ParameterDefinitionCollection parmdefc )
		{
			ParameterDefinitionForm[]	parmdeffs = null;
			if ( parmdefc != null && parmdefc.Count > 0 )
			{
				parmdeffs = new ParameterDefinitionForm[ parmdefc.Count ];
				for ( int i = 0 ; i < parmdefc.Count ; i++ )
				{
					parmdeffs[i] = parmdefc[i].Form;
				}
			}
			return parmdeffs;
		}
		
		/// <summary>
		/// Create ParameterDefinitionCollection from package.
		/// </summary>
		/// <param name="navigator">package</param>
		/// <returns>ParameterDefinitionCollection</returns>
		private ParameterDefinitionCollection	createVariableCollection( PackageNavigator navigator )
		{
			ParameterDefinitionCollection	parmdefc = new ParameterDefinitionCollection();
			
			// Variables are read strictly too: one bad definition fails the instruction.
			for ( PackageNavigator vari = navigator.Select( ProgramInstructionForm.VariablePath );
				vari != null;
				vari = navigator.GetNext() )
			{
				parmdefc.Add( new ParameterDefinition( vari ) );
			}

			return parmdefc;
		}
        
		/// <summary>
		/// Create ProgramInstructionForm array from ProgramInstructionCollection.
		/// </summary>
		/// <param name="instc">ProgramInstructionCollection</param>
		/// <returns>ProgramInstructionForm array</returns>
		private ProgramInstructionForm[]	createProgramInstructionFormArray( ProgramInstructionCollection instc )
		{
			ProgramInstructionForm[]	instfs = null;
			if ( instc != null && instc.Count > 0 )
			{
				instfs = new ProgramInstructionForm[ instc.Count ];
				for ( int i = 0 ; i < instc.Count ; i++ )
				{
					instfs[i] = instc[i].Form;
				}
			}
			return instfs;
		}

		/// <summary>
		/// Create ProgramInstructionCollection from package.
		/// </summary>
		/// <param name="navigator">package</param>
		/// <returns>ProgramInstructionCollection</returns>
		private ProgramInstructionCollection	createInstructionCollection( PackageNavigator navigator )
		{
			ProgramInstructionCollection	instc = new ProgramInstructionCollection();
			
			for ( PackageNavigator inst = navigator.Select( ProgramInstructionForm.InstructionPath );
				inst != null;
				inst = navigator.GetNext() )
			{
				instc.Add( new ProgramInstruction( inst ) );
			}

			return instc;
		}

		/// <summary>
		/// Provides methods for property pack for static class interface.
		/// </summary>
		private class PropertyPack : IParameterPack
		{
			/// <summary>
			/// Prepare instruction.
			/// </summary>
			private ProgramInstruction	instruction;

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="instruction">ProgramInstruction</param>
			public PropertyPack( ProgramInstruction instruction )
			{
				if ( instruction == null )
					throw new ArgumentNullException();

				this.instruction = instruction;
			}
			
			/// <summary>
			/// Get parameters.
			/// </summary>
			ParameterReadOnlyCollection IParameterPack.Parameters
			{
				get { return instruction.Properties; }
			}

			/// <summary>
			/// Add parameter class.
			/// </summary>
			/// <param name="parm">parameter</param>
			/// <returns>parameter class</returns>
			Parameter IParameterPack.AddParameter( Parameter parm )
			{
				return instruction.AddProperty( parm );
			}

			/// <summary>
			/// Add parameter class.
			/// </summary>
			/// <param name="name">name</param>
			/// <param name="index">index</param>
			/// <param name="val">value(int type)</param>
			/// <returns>parameter class</returns>
			Parameter IParameterPack.AddParameter( string name , int index , int val )
			{
				return instruction.AddProperty( name , index , val );
			}
            
			/// <summary>
			/// Add parameter class.
			/// </summary>
			/// <param name="name">name</param>
			/// <param name="index">index</param>
			/// <param name="val">value(double type)</param>
			/// <returns>parameter class</returns>
			Parameter IParameterPack.AddParameter( string name , int index , double val )
			{
				return instruction.AddProperty( name , index , val );
			}

			/// <summary>
			/// Add parameter class.
			/// </summary>
			/// <param name="name">name</param>
			/// <param name="index">index</param>
			/// <param name="val">value(string type)</param>
			/// <returns>parameter class</returns>
			Parameter IParameterPack.AddParameter( string name , int index , string val )
			{
				return instruction.AddProperty( name , index , val );
			}

			/// <summary>
			/// Add parameter class.
			/// </summary>
			/// <param name="name">name</param>
			/// <param name="index">index</param>
			/// <param name="val">value(bool type)</param>
			/// <returns>parameter class</returns>
			Parameter IParameterPack.AddParameter( string name , int index , bool val )
			{
				return instruction.AddProperty( name , index , val );
			}

			/// <summary>
			/// Add parameter class.
			/// </summary>
			/// <param name="name">name</param>
			/// <param name="index">index</param>
			/// <param name="val">value(DateTime type)</param>
			/// <returns>parameter class</returns>
			Parameter IParameterPack.AddParameter( string name , int index , DateTime val )
			{
				return instruction.AddProperty( name , index , val );
			}

			/// <summary>
			/// Add parameter class.
			/// </summary>
			/// <param name="name">name</param>
			/// <param name="index">index</param>
			/// <param name="val">value(unsigned byte[] type)</param>
			/// <returns>parameter class</returns>
			Parameter IParameterPack.AddParameter( string name , int index , byte[] val )
			{
				return instruction.AddProperty( name , index , val );
			}

			/// <summary>
			/// Add parameter class.
			/// </summary>
			/// <param name="name">name</param>
			/// <param name="index">index</param>
			/// <param name="val">value(Channel class instance)</param>
			/// <returns>parameter class</returns>
			Parameter IParameterPack.AddParameter( string name , int index , Channel val )
			{
				return instruction.AddProperty( name , index , val );
			}
		}

		/// <summary>
		/// Provides methods for variable pack for static class interface.
		/// </summary>
		private class VariablePack : IParameterDefinitionPack
		{
			/// <summary>
			/// prepare instruction.
			/// </summary>
			private ProgramInstruction	instruction;
            
			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="instruction">ProgramInstruction</param>
			public VariablePack( ProgramInstruction instruction )
			{
				if ( instruction == null )
					throw new ArgumentNullException();

				this.instruction = instruction;
			}

			/// <summary>
			/// Get parameter defintions.
			/// </summary>
			ParameterDefinitionReadOnlyCollection IParameterDefinitionPack.ParameterDefinitions
			{
				get { return instruction.Variables; }
			}

			/// <summary>
			/// Add parameter definition class.
			/// </summary>
			/// <param name="parmdef">parameter definition</param>
			/// <returns>parameter definition class</returns>
			ParameterDefinition IParameterDefinitionPack.AddParameterDefinition( ParameterDefinition parmdef )
			{
				return instruction.AddVariableDefinition( parmdef );
			}

			/// <summary>
			/// Add parameter definition class.
			/// </summary>
			/// <param name="name">parameter definition name</param>
			/// <param name="type">type</param>
			/// <returns>parameter definition class</returns>
			ParameterDefinition IParameterDefinitionPack.AddParameterDefinition( string name , string type )
			{
				return instruction.AddVariableDefinition( name , type );
			}

			/// <summary>
			/// Add parameter definition class.
			/// </summary>
			/// <param name="name">parameter definition name</param>
			/// <param name="type">type</param>
			/// <param name="description">description</param>
			/// <returns>parameter definition class</returns>
			ParameterDefinition IParameterDefinitionPack.AddParameterDefinition( string name , string type , string description )
			{
				return instruction.AddVariableDefinition( name , type , description );
			}
		}
	}

	/// <summary>
	/// Provides methods for ProgramInstruction collection class.
	/// </summary>
	public class ProgramInstructionCollection : System.Collections.CollectionBase
    {
		/// <summary>
		/// Constructor.
		/// </summary>
		public ProgramInstructionCollection()
		{}
        
		/// <summary>
		/// Add ProgramInstruction instance.
		/// </summary>
		/// <param name="pi">ProgramInstruction instance</param>
		/// <returns>ProgramInstruction instance's index</returns>
        public int Add(ProgramInstruction pi)
        {
			// Duplicates are matched by IndexOf; an instruction that is already present is not
			// added again, and its existing index is returned.
			int	index = IndexOf( pi );
			
			if ( index < 0 )
			    index = List.Add( pi );

			return index;
        }

		/// <summary>
		/// Add ProgramInstructionCollection instance.
		/// </summary>
		/// <param name="pis">ProgramInstructionCollection instance</param>
		public void AddRange( ProgramInstructionCollection pis )
		{
			// AddRange writes to InnerList directly, so unlike Add it performs no duplicate check.
			InnerList.AddRange( pis );
		}

		/// <summary>
		/// Add ProgramInstruction array.
		/// </summary>
		/// <param name="pis">ProgramInstruction array</param>
		public void AddRange( ProgramInstruction[] pis )
		{
			InnerList.AddRange( pis );
		}

		/// <summary>
		/// Return whether or not a specified ProgramInstruction instance is in the collection.
		/// </summary>
		/// <param name="pi">ProgramInstruction instance</param>
		/// <returns>Found:true/Not found:false</returns>
        public bool Contains(ProgramInstruction pi)
        {
            return List.Contains(pi);
        }

		/// <summary>
		/// Return the zero-based index of the specified ProgramInstruction instance in the collection.
		/// </summary>
		/// <param name="pi">ProgramInstruction instance</param>
		/// <returns>0-based index</returns>
        public int IndexOf(ProgramInstruction pi)
        {
            return List.IndexOf(pi);
        }

		/// <summary>
		/// Insert ProgramInstruction instance into the collection.
		/// </summary>
		/// <param name="index">index position</param>
		/// <param name="pi">ProgramInstruction instance</param>
        public void Insert(int index, ProgramInstruction pi)
        {
			// Insert silently does nothing when the instance is already present.
			if ( ! Contains( pi ) )
                List.Insert( index, pi );
        }

		/// <summary>
		/// Remove the specified ProgramInstruction instance from the collection.
		/// </summary>
		/// <param name="pi">ProgramInstruction instance</param>
        public void Remove(ProgramInstruction pi)
        {
            if (Contains(pi))
                List.Remove(pi);
        }

		/// <summary>
		/// Get or Set ProgramInstruction instance value.
		/// </summary>
        public ProgramInstruction this[int index]
        {
            get { return (ProgramInstruction)List[index]; }
            set
            {
                // Assigning an instance that is already present anywhere in the list, even at this
                // same index, leaves the slot unchanged.
                if (!Contains(value)) List[index] = value;
            }
        }
        
		/// <summary>
		/// Copyt the entire collection to ProgramInstruction array.
		/// </summary>
		/// <param name="pis">ProgramInstruction array</param>
        public void CopyTo(ProgramInstruction[] pis)
        {
            InnerList.CopyTo(pis);
        }
	}

	/// <summary>
	/// Provides form for program instructions class.
	/// </summary>
	[XmlType( Namespace = "http://agilent.com/sta" )]
	public class ProgramInstructionForm
	{
		public const string TypeName = "Type";
		public const string SubtypeName = "Subtype";
		public const string CommentOutName = "CommentOut";
		public const string PropertyListName = "PropertyList";
		public const string PropertyName = "Property";
		public const string VariableListName = "VariableList";
		public const string VariableName = "Variable";
		public const string InstructionListName = "InstructionList";
		public const string InstructionName = "Instruction";
		public const string DataName = "PluginData";
		public const string PropertyListQName = "sta:PropertyList";
		public const string PropertyQName = "sta:Property";
		public const string VariableListQName = "sta:VariableList";
		public const string VariableQName = "sta:Variable";
		public const string InstructionListQName = "sta:InstructionList";
		public const string InstructionQName = "sta:Instruction";
		public const string DataQName = "sta:PluginData";
		public const string TypePath = "@Type";
		public const string SubtypePath = "@Subtype";
		public const string CommentOutPath = "@CommentOut";
		public const string PropertyListPath = "sta:PropertyList";
		public const string PropertyPath = "sta:PropertyList/sta:Property";
		public const string VariableListPath = "sta:VariableList";
		public const string VariablePath = "sta:VariableList/sta:Variable";
		public const string InstructionListPath = "sta:InstructionList";
		public const string InstructionPath = "sta:InstructionList/sta:Instruction";
		public const string DataPath = "sta:PluginData";

		/// <summary>
		/// Type of program instructions class.
		/// </summary>
		[XmlAttribute( TypeName )]
		public string	Type;

		/// <summary>
		/// Subtype of program instructions class.
		/// </summary>
		[XmlAttribute( SubtypeName )]
		public string	Subtype;

		/// <summary>
		/// CommentOut of program instructions class.
		/// </summary>
		[XmlAttribute( CommentOutName )]
		public bool		CommentOut;

		/// <summary>
		/// Property list of program instructions class.
		/// </summary>
		[XmlArray(PropertyListName)]
		[XmlArrayItem(PropertyName)]
		public ParameterForm[]	PropertyList;

		/// <summary>
		/// Variable list of program instructions class.
		/// </summary>
		[XmlArray(VariableListName)]
		[XmlArrayItem(VariableName)]
		public ParameterDefinitionForm[]	VariableList;

		/// <summary>
		/// Instruction list of program instructions class.
		/// </summary>
		[XmlArray(InstructionListName)]
		[XmlArrayItem(InstructionName)]
		public ProgramInstructionForm[]		InstructionList;

		/// <summary>
		/// Plugin data of program instructions class.
		/// </summary>
		[XmlElement(DataName)]
		public PluginDataForm	Data;
	}
	
	/// <summary>
	/// Provides methods for ProgramInstruction read-only collection class.
	/// </summary>
	public class ProgramInstructionReadOnlyCollection : System.Collections.ReadOnlyCollectionBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="pis">ProgramInstructionCollection instance</param>
		public ProgramInstructionReadOnlyCollection(
			ProgramInstructionCollection pis )
		{
			// The contents are copied when constructed, so later changes to the source collection
			// are not seen.
			if ( pis == null )
				throw new ArgumentNullException();
            
			addRange( pis );
		}
        
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="pis">ProgramInstruction array</param>
		public ProgramInstructionReadOnlyCollection(
			ProgramInstruction[] pis )
		{
			if ( pis == null )
				throw new ArgumentNullException();
            
			addRange( pis );
		}

		/// <summary>
		/// Add ProgramInstructionCollection instance.
		/// </summary>
		/// <param name="pis">ProgramInstructionCollection instance</param>
		private void	addRange(
			ProgramInstructionCollection pis )
		{
			InnerList.AddRange( pis );
		}
            
		/// <summary>
		/// Add ProgramInstruction array.
		/// </summary>
		/// <param name="pis">ProgramInstruction array</param>
		private void addRange(
			ProgramInstruction[] pis )
		{
			InnerList.AddRange( pis );
		}
        
		/// <summary>
		/// Return whether or not a specified ProgramInstruction instance is in the collection.
		/// </summary>
		/// <param name="pi">ProgramInstruction instance</param>
		public bool Contains(
			ProgramInstruction pi )
		{
			return InnerList.Contains( pi );
		}

		/// <summary>
		/// Return the zero-based index of the specified ProgramInstruction instance in the collection.
		/// </summary>
		/// <param name="pi">ProgramInstruction instance</param>
		/// <returns>zero-based index</returns>
		public int IndexOf(
			ProgramInstruction pi )
		{
			return InnerList.IndexOf( pi );
		}
		
		/// <summary>
		/// Get ProgramInstruction instance.
		/// </summary>
		/// <param name="index">zero-based index</param>
		public ProgramInstruction this[ int index ]
		{
			get { return ( ProgramInstruction ) InnerList[ index ]; }
		}

		/// <summary>
		/// Copy the entire collection to ProgramInstruction array.
		/// </summary>
		/// <param name="pis">ProgramInstruction array</param>
		public void CopyTo( ProgramInstruction[] pis )
		{
			InnerList.CopyTo( pis );
		}
	}
}
