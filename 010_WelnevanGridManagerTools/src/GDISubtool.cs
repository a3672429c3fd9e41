/*
 * Base for drawing tools that run either standalone or inside a composite tool. AttachComposite
 * gives the subtool the composite's command stack, drawing and control. LeaveComposite clears them
 * and releases the control. While attached, the mouse position, world transform, tooltips and
 * standby state are all read through the composite. Commands go through Execute, which raises
 * ModelChanged after each one.
 */
using System;
using Welnevan.Commands;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using GdiDrawingControl;
using VisualDrawing;


namespace Welnevan.GridManager.Tools
{
    public abstract class GDISubtool : GdiDrawingTool
    {
        /// <summary>
        /// Set by the constructor or taken from the composite on attach, and cleared on
        /// LeaveComposite. Until the tool is attached again, Execute throws.
        /// </summary>
        private CommandStack mCommandStack;

        #region Drawing Notification / Events

        public delegate void ModelChangedDelegate(object info);
        public event ModelChangedDelegate ModelChanged;
        /// <summary>
        /// Raises ModelChanged only when a handler is subscribed; info stays null unless a caller
        /// passes one.
        /// </summary>
        protected virtual void NotifyModelChanged(object info = null)
        {
            if (ModelChanged != null)
                ModelChanged(info);
        }

        #endregion

        #region Positional Services

        protected Vect2 MouseposCtrl { get { return mControl.LastMouseposCtrl; } }
        protected Vect2 MouseposWorld { get { return mControl.LastMouseposWorld; } }
        /// <summary>
        /// These forward to CompositeTool, so they can only be used while the subtool is attached;
        /// when detached, CompositeTool is null.
        /// </summary>
        protected Matrix3x3 ToWorld { get { return CompositeTool.ToWorld; } }
        protected bool MouseLeft { get { return CompositeTool.MouseLeft; } }

        #endregion

        public abstract bool IsStandby { get; }

        #region Tool attaching and composite stuff

        protected GDISubtool() : this(null) { }

        protected void ShowToolTip(string message)
        {
            CompositeTool.ShowToolTip(message);
        }

        protected void HideToolTip()
        {
            CompositeTool.HideToolTip();
        }

        protected GDISubtool(CommandStack pCommandStack)
        {
            mCommandStack = pCommandStack;
        }

        protected CompositeGDITool CompositeTool { get; private set; }

        /// <summary>
        /// The command runs on the stack first, and listeners hear of the change only after Execute
        /// on the stack has returned.
        /// </summary>
        protected void Execute(Command pCommand)
        {
            if (mCommandStack == null)
                throw new System.Exception("CommandStack is not set for this command!");

            mCommandStack.Execute(pCommand);
            NotifyModelChanged(null);
        }

        protected internal bool EventHandled { get; set; }

        internal void AttachComposite(CompositeGDITool pComposite)
        {
            CompositeTool = pComposite;
            mCommandStack = pComposite.CommandStack;
            Attach(pComposite.Drawing, pComposite.GdiDrawingControl);
        }

        internal void LeaveComposite()
        {
            CompositeTool = null;
            mCommandStack = null;
            mDrawing = null;
            Release();
        }

        public bool IsAttached
        {
            get { return CompositeTool != null; }
        }

        protected bool AllIsStandby
        {
            get { return CompositeTool.IsStandby; }
        }

        #endregion

        /// <summary>
        /// While attached, the subtool only snaps (when snapping is enabled) and skips the base
        /// handling. Only a standalone subtool gets the base mouse-move behaviour.
        /// </summary>
        public override void OnMouseMove(Vect2 pMousepos, MouseButtons pButton)
        {
            if (CompositeTool != null)
            {
                if (mIsSnapEnabled) 
                    Snap();
            } 
            else
            {
                base.OnMouseMove(pMousepos, pButton);
            }
        }
    }
}
