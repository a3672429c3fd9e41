/*
 * Moves a whole object by a matrix inside a dynamic batch command. On first execution it registers
 * itself as the model's command processor, runs the transform between PreOperation and
 * PostOperation, and removes itself again.
 */
using Welnevan.Commands;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Wireframe
{
    /// <summary>
    /// Command to move an object to a new place inside the wireframe.
    /// </summary>
    public class TransformObjectCommand : WireframeDynamicBatchCommand
    {
        private readonly WireframeObject mObject;
        private Matrix4x4 mTransform;
        
        public TransformObjectCommand(WireframeObject pObject, Matrix4x4 pTransform)
            : base(pObject.Wireframe, true)
        {
            mObject = pObject;
            mTransform = pTransform;
        }

        protected override bool FirstExecuteCore()
        {
            // The push here and the pop below bracket PreOperation, the transform and
            // PostOperation in matching order.
            Wireframe.PushCommandProcessor(this);
            Wireframe.PreOperation(mObject);

            // ProcessAction gets the forward transform and its inverse as a redo/undo pair.
            ProcessAction(
                () => Wireframe.TransformObjectImpl(mObject, mTransform),
                () => Wireframe.TransformObjectImpl(mObject, mTransform.Inverse));

            Wireframe.PostOperation();
            Wireframe.PopCommandProcessor();
            return true;
        }
    }
}
