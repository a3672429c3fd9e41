/*
 * Wraps a native construction command and, through CreateFromHCommand, picks the managed subclass
 * that matches the command's type, so callers get the specific wrapper.
 */
using System;
using System.Runtime.CompilerServices;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 50, DefaultLabel = "Command")]
    public partial class Command : Kernel.dotnet.CommandHandle
    {
        public unsafe Command(H_ConstructionCommand* t) : base(t)
        {
        }

        [ContextProperty(TranslateID = 51, DefaultLabel = "Type")]
        public unsafe CommandType Type
        {
            get
            {
                // The result of Module1.slv is cast to CommandType without a range check, so any
                // value it returns passes through.
                return (CommandType)Module1.slv(pointer);
            }
        }

        /// <summary>
        /// Reads the type with Module1.slv once per test, in a fixed order, and returns on the
        /// first match. For ConstructionIfThen the first five tests fail and the sixth returns a
        /// CommandCondition. Any type not listed falls back to a plain Command.
        /// ConstructionDefinitionFieldType maps to CommandSpecialPieceArticle.
        /// </summary>
        public static unsafe Command CreateFromHCommand(H_ConstructionCommand* command)
        {
            if (Module1.slv(command) == ConstructionCommandType.ConstructionDefinitionFieldType)
            {
                return new CommandSpecialPieceArticle(command);
            }

            if (Module1.slv(command) == ConstructionCommandType.ConstructionDefinitionPieceArticle)
            {
                return new CommandPieceArticle(command);
            }

            if (Module1.slv(command) == ConstructionCommandType.ConstructionDefinitionLengthArticle)
            {
                return new CommandLengthArticle(command);
            }

            if (Module1.slv(command) == ConstructionCommandType.ConstructionDefinitionGlassPane)
            {
                return new CommandGlassPane(command);
            }

            if (Module1.slv(command) == ConstructionCommandType.ConstructionCalculation)
            {
                return new CommandCalculation(command);
            }

            if (Module1.slv(command) == ConstructionCommandType.ConstructionIfThen)
            {
                return new CommandCondition(command);
            }

            if (Module1.slv(command) == ConstructionCommandType.ConstructionDefinitionCodeWord)
            {
                // The last three subclasses take different pointer types, so the same address is
                // cast to the matching struct pointer before construction.
                return new CommandCodeExpression((H_ConstructionDefinitionDoubleTypeId*)command);
            }

            if (Module1.slv(command) == ConstructionCommandType.ConstructionDefinitionConstructionArticle)
            {
                return new CommandConstructionArticle((H_ConstructionDefinitionConstructionArticle*)command);
            }

            if (Module1.slv(command) == ConstructionCommandType.ConstructionMacro)
            {
                return new CommandConstructionMacro((H_ConstructionMacro*)command);
            }

            return new Command(command);
        }

        /// <summary>
        /// Empty here; subclasses can override it to release what they hold.
        /// </summary>
        public virtual void ReleaseComponents()
        {
        }
    }
}
