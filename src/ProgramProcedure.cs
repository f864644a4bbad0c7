using System;
using System.Xml.Serialization;

namespace Agilent.B1500.Transport
{
	/// <summary>
	/// Provides methods for program procedure class.
	/// </summary>
	public class ProgramProcedure
	{
		/// <summary>
		/// Prepare procedureForm,instructionCollection,instructionROCollection.
		/// </summary>
		private ProgramProcedureForm	procedureForm;
		/// <summary>
		/// Always non-null after initForm; a procedure read from a package must hold at least one
		/// instruction.
		/// </summary>
		private ProgramInstructionCollection	instructionCollection;
		private ProgramInstructionReadOnlyCollection	instructionROCollection;
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public ProgramProcedure()
		{
			initForm();
		}
		
		/// <summary>
		/// Initialize form.
		/// </summary>
		private void	initForm()
		{
			ProgramProcedureForm	form = new ProgramProcedureForm();
			form.InstructionList = null;
			
			procedureForm = form;
			instructionCollection = new ProgramInstructionCollection();
			instructionROCollection = null;
		}
		
		/// <summary>
		/// Constructor with package.
		/// </summary>
		/// <param name="navigator">package</param>
		public ProgramProcedure( PackageNavigator navigator )
		{
			if ( navigator == null )
				throw new ArgumentNullException();

			initForm();
            
			// Any SystemException while reading nested instructions is rethrown as
			// PackageDataIncorrectException.
			try
			{
				instructionCollection = createInstructionCollection( navigator );
			}
			catch ( System.SystemException e )
			{
				throw new ServiceInterface.PackageDataIncorrectException( e );
			}

			// An empty instruction list is a separate error, PackageDataInsufficientException,
			// raised after parsing has succeeded.
			if ( ! verifyPackage() )
				throw new ServiceInterface.PackageDataInsufficientException();
		}
		
		/// <summary>
		/// Verify that the setting is sufficient.
		/// </summary>
		/// <returns>true:sufficient/false:insufficient</returns>
		private Boolean	verifyPackage()
		{
			Boolean	ret = true;
			
			// An empty instruction list is the only condition checked.
			if ( instructionCollection.Count == 0 )
				ret = false;

			return ret;
		}

		/// <summary>
		/// Get the form prepared for serializing.
		/// </summary>
		public ProgramProcedureForm Form
		{
			get { return getForm(); }
		}

		/// <summary>
		/// Return the form prepared for serializing.
		/// </summary>
		/// <returns>ProgramProcedureForm</returns>
		private ProgramProcedureForm	getForm()
		{
			buildForm();

			return procedureForm;
		}

		/// <summary>
		/// Merge properites of program procedure class to form.
		/// </summary>
		private void	buildForm()
		{
			// With no instructions the form's list is null, and the InstructionList element is
			// left out of the serialized output.
			procedureForm.InstructionList = createProgramInstructionFormArray( instructionCollection );
		}

		/// <summary>
		/// Get read-only instructions.
		/// </summary>
		public ProgramInstructionReadOnlyCollection Instructions
		{
			get
			{
				// The view is a cached copy; resetInstructions clears it on each add.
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
		/// Reset instructions to null.
		/// </summary>
		private void	resetInstructions()
		{
			instructionROCollection = null;
		}

		/// <summary>
		/// Add instruction.
		/// </summary>
		/// <param name="inst">program instructiion instance</param>
		/// <returns>program instructiion instance</returns>
		public ProgramInstruction AddInstruction(
			ProgramInstruction inst )
		{
			// Adding an instruction that is already present does not add a duplicate, yet the
			// cached view is still reset.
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
			
			// Only top-level instructions are read here; each one reads its own nested
			// InstructionList.
			for ( PackageNavigator inst = navigator.Select( ProgramProcedureForm.InstructionPath );
				inst != null;
				inst = navigator.GetNext() )
			{
				instc.Add( new ProgramInstruction( inst ) );
			}

			return instc;
		}
	}

	/// <summary>
	/// Provides form for program procedure class.
	/// </summary>
	[XmlType( Namespace = "http://agilent.com/sta" )]
	public class ProgramProcedureForm
	{
		public const string InstructionListName = "InstructionList";
		public const string InstructionName = "Instruction";
		public const string InstructionListQName = "sta:InstructionList";
		public const string InstructionQName = "sta:Instruction";
		public const string InstructionListPath = "sta:InstructionList";
		public const string InstructionPath = "sta:InstructionList/sta:Instruction";
		
		/// <summary>
		/// Instruction list of program procedure class.
		/// </summary>
		[XmlArray(InstructionListName)]
		[XmlArrayItem(InstructionName)]
		public ProgramInstructionForm[]		InstructionList;
	}
}
