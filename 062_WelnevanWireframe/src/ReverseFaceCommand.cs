/*
 * Reverses a face's orientation as an undoable command, calling the model's ReverseFaceImpl for
 * the face captured at construction.
 */
using Welnevan.Commands;

namespace Welnevan.Wireframe
{
    /// <summary>
    /// Reverse orienation of a face.
    /// </summary>
    public class ReverseFaceCommand : WireframeCommand
    {
        protected WireframeFace mFace;

        public WireframeFace Face
        {
            get { return mFace; }
        }

        public ReverseFaceCommand(WireframeFace pFace)
            : base(pFace.Model, true)
        {
            mFace = pFace;
        }

        protected override Command.Result ExecuteImpl()
        {
            base.ExecuteImpl();
            mModel.ReverseFaceImpl(mFace);
            return Success();
        }

        protected override void UnexecuteImpl()
        {
            base.UnexecuteImpl();
            // Undo repeats the same call as ExecuteImpl rather than an inverse one, so a second
            // reversal is what restores the face.
            mModel.ReverseFaceImpl(mFace);
        }
    }
}
