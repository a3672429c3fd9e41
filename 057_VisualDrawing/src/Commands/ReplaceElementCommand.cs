/*
 * Command that swaps one drawing element for another while keeping the old element's selection
 * state. The state is read once before the first execution. Each execution removes the old
 * element, runs the base add step and selects the new element to match. Undo reverses the base
 * step before re-adding and reselecting the old element.
 */
using System;
using Welnevan.Commands;
using VisualDrawing.Elements;

namespace VisualDrawing.Commands
{
    public class ReplaceElementCommand : AddElementCommand
    {
        internal const String Name = "Replace Element";
        public VisualDrawingElement ElementToRemove { get; }
        private Boolean _oldElementSelected;

        public ReplaceElementCommand(VisualDrawingElement elementToRemove, VisualDrawingElement elementToAdd, VisualDrawingDatabase drawing)
            : base(elementToAdd, drawing, false)
        {
            if (elementToRemove == null)
            {
                throw new ArgumentNullException("elementToRemove", "Cannot remove a null element from a Visual Drawing Database.");
            }
            this.ElementToRemove = elementToRemove;
        }

        protected override Boolean FirstExecuteCore()
        {
            // Read before base.FirstExecuteCore so the flag reflects the old element before this
            // command removes it.
            this._oldElementSelected = this.ElementToRemove.IsSelected;
            return base.FirstExecuteCore();
        }

        protected override Boolean ExecuteCore()
        {
            this._drawing.RemoveElement(this.ElementToRemove);
            if (!base.ExecuteCore())
            {
                return false;
            }

            this._drawing.SelectElement(this.ElementToAdd, this._oldElementSelected);
            return true;
        }

        public override void Unexecute()
        {
            base.Unexecute();
            this._drawing.AddElement(this.ElementToRemove);
            this._drawing.SelectElement(this.ElementToRemove, this._oldElementSelected);
        }

        public override string ToString() => Name;
    }
}
