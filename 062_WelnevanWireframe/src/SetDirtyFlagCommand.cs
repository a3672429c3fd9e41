/*
 * Sets a group's dirty flag as an undoable command that remembers the flag's earlier value.
 */
using Welnevan.Commands;

namespace Welnevan.Wireframe
{
    /// <summary>
    /// Marks a group as dirty.
    /// </summary>
    public class SetDirtyFlagCommand: WireframeCommand
    {
        public WireframeGroup Group { get; private set; }
        private bool _prevValue;

        public SetDirtyFlagCommand(WireframeGroup group, WireframeModel model)
            : base(model)
        {
            Group = group;
        }

        protected override Command.Result ExecuteImpl()
        {
            base.ExecuteImpl();
            // The earlier value is captured at execute time, so undo restores it instead of
            // clearing the flag: a group already dirty stays dirty.
            _prevValue = Group.IsDirty;
            Group.SetIsDirtyImpl(true);
            return Success();
        }

        protected override void UnexecuteImpl()
        {
            base.UnexecuteImpl();
            Group.SetIsDirtyImpl(_prevValue);
        }
    }
}
