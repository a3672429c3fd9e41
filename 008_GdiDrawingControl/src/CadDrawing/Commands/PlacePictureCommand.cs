/*
 * Undoable placement of a picture element. Execute adds it to the drawing database and Unexecute
 * removes the same instance.
 */
using VisualDrawing;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;

namespace GdiDrawingControl.CadDrawing.Commands
{
    public class PlacePictureCommand : Welnevan.Commands.Command
    {
        readonly VisualDrawingDatabase _drawing;
        readonly VisualPicture _picture;

        public PlacePictureCommand(VisualPicture picture, VisualDrawingDatabase drawing)
        {
            this._picture = picture;
            this._drawing = drawing;
        }

        public override Result Execute()
        {
            base.Execute();
            // The picture is built by the caller, and this command only adds and removes that one
            // instance.
            _drawing.AddElement(_picture);

            return Success();
        }

        public override void Unexecute()
        {
            base.Unexecute();
            _drawing.RemoveElement(_picture);
        }
    }
}
