/*
 * Wraps a construction macro command, storing its pointer in the base command and offering a
 * private accessor that views it as a macro; the macro and command list fields start null.
 */
namespace Kernel.dotnet.wrapper
{
	using System.Collections.Generic;

	[ContextClass(TranslateID = 0, DefaultLabel = "Command Construction Macro")]
	public unsafe class CommandConstructionMacro : Command
	{
		private HM_ConstructionMacro* _hmMacro = null;
		private List<Command> _commands = null;
		public CommandConstructionMacro(H_ConstructionMacro* p) : base((H_ConstructionCommand*)(p))
		{
		}

        #region Pointeur
        private H_ConstructionMacro* CommandConstructionMacroPointer()
        {
            return (H_ConstructionMacro*)pointer;
        }
		#endregion Pointeur
	}
}
