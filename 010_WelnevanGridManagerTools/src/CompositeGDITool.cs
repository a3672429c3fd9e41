/*
 * Combines several subtools into one GDI drawing tool and routes each input and feedback event to
 * them. While a subtool is out of standby, it alone receives events. Otherwise the subtools are
 * tried in the order they were added, until one leaves standby (the others are then reset) or one
 * marks the event handled. A flag drops events that arrive while a subtool is still running. The
 * tool also owns a tooltip and a command stack, and it can be attached to a control only once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GdiDrawingControl;
using Welnevan.Commands;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;

namespace Welnevan.GridManager.Tools
{
    public class CompositeGDITool : GdiDrawingTool, IEnumerable<GDISubtool>
    {
        protected Matrix3x3 mToWorld;
        internal Matrix3x3 ToWorld
        {
            get { return mToWorld; }
        }

        internal CommandStack CommandStack { get; set; }

        private ToolTip toolTip = new ToolTip();

        /// <summary>
        /// Clears and hides the current tip first, so each call replaces the text rather than
        /// adding a second tip.
        /// </summary>
        internal void ShowToolTip(string text)
        {
            toolTip.RemoveAll();
            toolTip.Hide(GdiDrawingControl);
            toolTip.Show(text, GdiDrawingControl);
        }

        internal void HideToolTip()
        {
            toolTip.RemoveAll();
            toolTip.Hide(GdiDrawingControl);
        }

        private bool mFirstAttached = true;

        /// <summary>
        /// Protected, so creation goes through CreateAndAttach, which also wires up the control's
        /// mouse events.
        /// </summary>
        protected CompositeGDITool(GdiUserControl pControl, CommandStack pCommandStack)
        {
            CommandStack = pCommandStack;
            mDrawing = pControl.Drawing;
        }


        /// <summary>
        /// Registers the tool with the control and subscribes to its MouseEnter and MouseLeave
        /// events, which reach the subtools through the private handlers below.
        /// </summary>
        public static CompositeGDITool CreateAndAttach(GdiUserControl pControl, CommandStack pCommandStack)
        {
            CompositeGDITool tool = new CompositeGDITool(pControl, pCommandStack);
	        pControl.AddTool(tool);
	        pControl.MouseLeave += tool.OnMouseLeave;
	        pControl.MouseEnter += tool.OnMouseEnter;
            return tool;
        }

        /// <summary>
        /// True only when no subtool is out of standby; with no subtools it is true.
        /// </summary>
        public bool IsStandby
        {
	        get { return ! mSubtools.Exists(st => !st.IsStandby); }
        }

        /// <summary>
        /// Allows a single attach; any later attach throws.
        /// </summary>
        protected override void OnAttached()
        {
	        if (mFirstAttached == false)
	        {
	            throw new Exception("A CompositeGDITool tool can be attached only once!");
	        }
	        mFirstAttached = false;
        }

        /// <summary>
        /// Order sets priority: when no subtool is active, events are offered in this order. The 10
        /// is only the initial capacity, not a limit.
        /// </summary>
        protected List<GDISubtool> mSubtools = new List<GDISubtool>(10);

        /// <summary>
        /// Appends to the end of the list, so the new subtool gets lowest priority among those
        /// added so far.
        /// </summary>
        public void AddSubtool(GDISubtool pSubtool)
        {
	        mSubtools.Add(pSubtool);
            pSubtool.AttachComposite(this);
        }

        public void AddSubtools(params GDISubtool[] pSubtools)
        {
            foreach (GDISubtool st in pSubtools)
            {
                AddSubtool(st);
            }
        }

        public bool ContainsSubtool(GDISubtool pSubtool)
        {
            return mSubtools.Contains(pSubtool);
        }

        public IEnumerator<GDISubtool> GetEnumerator()
        {
            return mSubtools.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return mSubtools.GetEnumerator();
        }

        internal bool MouseLeft
        {
	        get { return mMouseLeft; }
        }

        internal Vect2 LastMouseposWorld
        {
            get { return mControl.LastMouseposWorld; }
        }

        protected bool mMouseLeft = false;

        protected enum EventKind
        {
            OnMouseEnter,
            OnMouseLeave,
            DrawFeedback,
            OnDoubleClick,
            OnKeyDown,
            OnKeyPress,
            OnKeyUp,
            OnLeftButtonDown,
            OnLeftButtonUp,
            OnMiddleButtonDown,
            OnMiddleButtonUp,
            OnRightButtonDown,
            OnRightButtonUp,
            OnMouseMove
        }

        /// <summary>
        /// Example with subtools A then B, both in standby. A gets the event first. If A stays in
        /// standby and leaves EventHandled false, B gets the event. If B then leaves standby, A is
        /// reset, and later events go to B alone until B returns to standby.
        /// </summary>
        protected void HandleEvent(EventKind eventKind, params object[] args)
        {
	        // An event raised while a subtool is already running is dropped rather than dispatched
	        // again.
	        if (mExecutingSubtool)
	        {
	            return;
	        }
            GDISubtool tool = FindActive();
            if (tool != null)
            {
	            Invoke(tool, eventKind, args);
            }
	        else
	        {
	            foreach (GDISubtool subtool in mSubtools)
	            {
	                // Cleared before each call, so a flag left over from an earlier event is not
	                // read as handling this one.
	                subtool.EventHandled = false;
		            Invoke(subtool, eventKind, args);
	                if (subtool.IsStandby == false)
	                {
			            ResetExcept(subtool);
			            return;
                    }
                    if (subtool.EventHandled)
                    {
                        return;
                    }
	            }
	        }
        }

        protected bool mExecutingSubtool = false;

        /// <summary>
        /// Each kind unpacks args by position. Mouse events expect a Vect2 at index 0, and
        /// OnMouseMove also expects its buttons at index 1, so callers must pass them in that
        /// order.
        /// </summary>
        void Invoke(GDISubtool subtool, EventKind eventKind, params object[] args)
        {
	        mExecutingSubtool = true;
            switch (eventKind)
            {
                case EventKind.OnMouseEnter:
                    subtool.OnMouseEnter();
                    break;
                case EventKind.OnMouseLeave:
                    subtool.OnMouseLeave();
                    break;
                case EventKind.DrawFeedback:
                    subtool.DrawFeedback();
                    break;
                case EventKind.OnDoubleClick:
                    subtool.OnDoubleClick((Vect2)args[0]);
                    break;
                case EventKind.OnKeyDown:
                    subtool.OnKeyDown((KeyEventArgs)args[0]);
                    break;
                case EventKind.OnKeyPress:
                    subtool.OnKeyPress((KeyPressEventArgs)args[0]);
                    break;
                case EventKind.OnKeyUp:
                    subtool.OnKeyUp((KeyEventArgs)args[0]);
                    break;
                case EventKind.OnLeftButtonDown:
                    subtool.OnLeftButtonDown((Vect2)args[0]);
                    break;
                case EventKind.OnLeftButtonUp:
                    subtool.OnLeftButtonUp((Vect2)args[0]);
                    break;
                case EventKind.OnMiddleButtonDown:
                    subtool.OnMiddleButtonDown((Vect2)args[0]);
                    break;
                case EventKind.OnMiddleButtonUp:
                    subtool.OnMiddleButtonUp((Vect2)args[0]);
                    break;
                case EventKind.OnRightButtonDown:
                    subtool.OnRightButtonDown((Vect2)args[0]);
                    break;
                case EventKind.OnRightButtonUp:
                    subtool.OnRightButtonUp((Vect2)args[0]);
                    break;
                case EventKind.OnMouseMove:
                    subtool.OnMouseMove((Vect2)args[0], (MouseButtons)args[1]);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("eventKind", "Unknown event?");
            }
            mExecutingSubtool = false;
        }

        /// <summary>
        /// Ignored while detached. Otherwise it records that the mouse is inside, forwards the
        /// event and repaints the control.
        /// </summary>
        private void OnMouseEnter(object sender, EventArgs e)
        {
	        if (IsAttached == false)
	        {
	            return;
	        }
	        mMouseLeft = false;
	        HandleEvent(EventKind.OnMouseEnter, e);
	        mControl.Refresh();
        }

        /// <summary>
        /// Sets mMouseLeft before forwarding, so subtools can read MouseLeft as true while handling
        /// the leave.
        /// </summary>
        private void OnMouseLeave(object sender, EventArgs e)
        {
	        if (IsAttached == false)
	        {
	            return;
	        }
	        mMouseLeft = true;
	        HandleEvent(EventKind.OnMouseLeave, e);
        	mControl.Refresh();
        }
        
        /// <summary>
        /// Feedback is routed like input, so an active subtool draws alone.
        /// </summary>
        public override void DrawFeedback()
        {
        	HandleEvent(EventKind.DrawFeedback);
        }

        public override void OnDoubleClick(Vect2 pMousepos)
        {
	        HandleEvent(EventKind.OnDoubleClick, pMousepos);
        }

        public override void OnKeyDown(KeyEventArgs e)
        {
	        HandleEvent(EventKind.OnKeyDown, e);
        }

        public override void OnKeyPress(KeyPressEventArgs e)
        {
            HandleEvent(EventKind.OnKeyPress, e);
        }

        public override void OnKeyUp(KeyEventArgs e)
        {
            HandleEvent(EventKind.OnKeyUp, e);
        }

        public override void OnLeftButtonDown(Vect2 pMousepos)
        {
            HandleEvent(EventKind.OnLeftButtonDown, pMousepos);
        }

        public override void OnLeftButtonUp(Vect2 pMousepos)
        {
            HandleEvent(EventKind.OnLeftButtonUp, pMousepos);
        }

        public override void OnMiddleButtonDown(Vect2 pMousepos)
        {
            HandleEvent(EventKind.OnMiddleButtonDown, pMousepos);
        }

        public override void OnMiddleButtonUp(Vect2 pMousepos)
        {
            HandleEvent(EventKind.OnMiddleButtonUp, pMousepos);
        }

        public override void OnMouseMove(Vect2 pMousepos, MouseButtons pButtons)
        {
            HandleEvent(EventKind.OnMouseMove, pMousepos, pButtons);
        }

        public override void OnRightButtonDown(Vect2 pMousepos)
        {
            HandleEvent(EventKind.OnRightButtonDown, pMousepos);
        }

        public override void OnRightButtonUp(Vect2 pMousepos)
        {
            HandleEvent(EventKind.OnRightButtonUp, pMousepos);
        }

        /// <summary>
        /// Hides the tooltip, then resets the base tool and every subtool.
        /// </summary>
        public override void Reset()
        {
            HideToolTip();
            base.Reset();
            foreach (GDISubtool subtool in mSubtools)
            {
                subtool.Reset();
            }
        }

        /// <summary>
        /// Used when a subtool has just left standby, so stale state in the others does not linger.
        /// </summary>
        protected void ResetExcept(GDISubtool activeTool)
        {
            foreach (GDISubtool subtool in mSubtools)
            {
                if (subtool != activeTool)
                {
                    subtool.Reset();
                }
            }
        }

        /// <summary>
        /// Returns the first subtool in list order that is not in standby, or null if there is
        /// none.
        /// </summary>
        private GDISubtool FindActive()
        {
            return mSubtools.Find(st => !st.IsStandby);
        }

    }
}
