/*
 * Closes the model's current operation by saving its group, clearing it, setting standby and
 * calling the model's end hook; undo does the reverse steps in reverse order.
 */
using Welnevan.Commands;

namespace Welnevan.Wireframe
{
    public class EndOperationCommand : WireframeCommand
    {
        #region Members
        WireframeGroup mOperationGroup;
        #endregion

        #region Constructors

        public EndOperationCommand(WireframeModel pModel) :
            base(pModel, true)
        {

        }
        #endregion




        #region Command Implementation

        protected override Result ExecuteImpl()
        {
            base.ExecuteImpl();

            // Saved so undo can put back the same group after the model's reference is cleared.
            mOperationGroup = mModel.OperationGroup;
            mModel.OperationGroup = null;
            mModel.OperationState = WireframeModel.OperationStates.StandBy;
            mModel.EndOperationImpl();

            return Success();
        }

        protected override void UnexecuteImpl()
        {
            base.UnexecuteImpl();

            // The end hook is undone first, then the state, then the group.
            mModel.BeginOperationImpl();
            mModel.OperationState = WireframeModel.OperationStates.ReceivingOperations;
            mModel.OperationGroup = mOperationGroup;

        }


        #endregion



    }
}
