/*
 * Moves an element into another group. SetGroupCommand builds a batch of up to three steps: mark
 * the old group dirty, then reassign through SetGroupImplCommand, then mark the new group dirty.
 * SetGroupImplCommand records the element's current group when it runs, so undo puts the element
 * back.
 */
using Welnevan.Commands;

namespace Welnevan.Wireframe
{
    /// <summary>
    /// Associate an element with a group.
    /// </summary>
    public class SetGroupCommand : WireframeBatchCommand
    {
        public SetGroupImplCommand ImplCommand { get; private set; }

        public SetGroupCommand(WireframeElement pElement, WireframeGroup pNewGroup)
            : base(pElement.Model, true)
        {
            // The dirty step for the old group is left out when the element has no group, so a
            // batch can hold one to three commands.
            if (pElement.Group != null)
                Commands.Add(new SetDirtyFlagCommand(pElement.Group, mModel));

            ImplCommand = new SetGroupImplCommand(pElement, pNewGroup);
            Commands.Add(ImplCommand);

            // A null new group detaches the element, and then no dirty step is added for it.
            if (pNewGroup != null)
                Commands.Add(new SetDirtyFlagCommand(pNewGroup, mModel));
        }
    }

    /// <summary>
    /// Associate an element with a group.
    /// </summary>
    public class SetGroupImplCommand : WireframeCommand
    {
        private readonly WireframeGroup mGroup;
        public WireframeElement Element { get; private set; }
        private WireframeGroup mPrevGroup;
        
        public SetGroupImplCommand(WireframeElement pElement, WireframeGroup pGroup)
            : base(pElement.Model, true)
        { 
            Element = pElement;
            mGroup = pGroup;
        }

        protected override Command.Result ExecuteImpl()
        {
            base.ExecuteImpl();
            // The previous group is read at execute time, not in the constructor, so undo restores
            // whatever group the element held just before this run.
            mPrevGroup = Element.Group;
            Element.Model.SetGroupImpl(Element, mGroup);
            return Success();
        }

        protected override void UnexecuteImpl()
        {
            base.UnexecuteImpl();
            Element.Model.SetGroupImpl(Element, mPrevGroup);
        }
    }
}
