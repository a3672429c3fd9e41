/*
 * Wraps a condition command, reading its condition text from native memory on each access and
 * passing ReleaseComponents on to the child commands it holds.
 */
namespace Kernel.dotnet.wrapper
{
	using System.Collections.Generic;

	[ContextClass(TranslateID = 58, DefaultLabel = "Command Condition")]
	public unsafe class CommandCondition : Command
	{
		public unsafe CommandCondition(H_ConstructionCommand* t) : base(t)
		{
		}

		private List<Command> _commands;
		[ContextProperty(TranslateID = 59, DefaultLabel = "Condition")]
		public string Condition
		{
			get
			{
				return new string(Module1.sku(Module1.sme((H_ValueExpression*)Module1.smg((H_ConstructionCondition*)pointer))));
			}
		}
		public override void ReleaseComponents()
		{
			List<Command> commands = _commands;
			// A null list means there are no children to visit; the loop only forwards
			// ReleaseComponents and neither frees nor clears the list.
			if ((commands != null))
			{
				using (System.Collections.Generic.List<Command>.Enumerator it = commands.GetEnumerator())
				{
					while (it.MoveNext())
					{
						it.Current.ReleaseComponents();
					}

				}

			}

		}


        #region Pointeur
        private H_ConstructionCondition* CommandConditionPointer()
        {
            return (H_ConstructionCondition*)pointer;
        }
		#endregion Pointeur
	}
}
