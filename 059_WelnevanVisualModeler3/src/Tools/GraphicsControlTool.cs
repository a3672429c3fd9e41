/*
 * Base class for tools that receive input from a GraphicsControl and may draw feedback into a
 * scene. Attach binds a tool to a control and its shared InputState, adds the feedback group to
 * the scene, and resets the tool; Detach undoes these steps in reverse. The internal Handle
 * methods turn WinForms event arguments into positions and call the protected On hooks that
 * derived tools override. DrawFeedback lets a tool rebuild its feedback group and push it to the
 * scene.
 */
namespace Welnevan.VisualModeler3.Tools {
    using MathF.LinearAlgebra;
    using Presentation.UI;
    using SceneGraph;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Welnevan.Utils;

    /// <summary>
    /// Input state taken from the control on Attach; the tool refers to that same object until
    /// Detach.
    /// </summary>
    internal class InputState {
        internal AuxKeys AuxKeys { get; set; }
        internal MouseButtons MouseButtons { get; set; }
        internal Vect2F MouseDownPos { get; set; }
        internal Vect2F LastMousePos { get; set; }
    }

    public abstract class GraphicsControlTool : MarshalByRefObject {
        static readonly ILog Log = Welnevan.Utils.Log.ForClass<GraphicsControlTool>(true);

        InputState _inputState;

        public string DebugName { get; set; }

        /// <summary>
        /// When true, DrawFeedback empties the feedback group before DrawFeedbackCore fills it
        /// again.
        /// </summary>
        protected bool AutoClearFeedbackEntitites { get; set; }
        protected GraphicsControl Control { get; private set; }
        /// <summary>
        /// Renderer and LastMousePos read through Control, so they need an attached tool.
        /// </summary>
        protected Presentation.IRenderer Renderer => Control.Renderer;
        protected VisualScene Scene { get; }
        protected VisualGroup FeedbackGroup { get; }

        /// <summary>
        /// Control is set in Attach and set back to null at the end of Detach.
        /// </summary>
        protected bool IsAttached => Control != null;
        protected Vect2F LastMousePos => Control.LastMousePos;
        /// <summary>
        /// Read in the base constructor to set the feedback group's layer. An override therefore
        /// runs before derived constructors and must not depend on their fields.
        /// </summary>
        protected virtual Flags64 FeedbackLayer => Flags64.Empty;

        /// <summary>
        /// Tools start detached, with auto-clearing on. Without a scene, the feedback group is
        /// never added and DrawFeedback does nothing.
        /// </summary>
        protected GraphicsControlTool(VisualScene scene = null) {
            AutoClearFeedbackEntitites = true;
            Control = null;
            Scene = scene;
            // GetType() returns the derived type, so each feedback group is named after the
            // concrete tool.
            FeedbackGroup = new VisualGroup {
                Name = GetType().Name + " feedback",
                Layer = FeedbackLayer
            };
        }

        /// <summary>
        /// Order matters here: OnAttaching runs before the feedback group enters the scene, and
        /// OnAttached, which resets by default, runs only after the commit.
        /// </summary>
        internal void Attach(GraphicsControl control) {
            Control = control;
            _inputState = control.InputState;
            OnAttaching();
            if (Scene != null) {
                Scene.Add(FeedbackGroup);
                Scene.CommitChanges();
            }
            Log.Info("Tool attached: {0}", GetType().Name);
            OnAttached();
        }
        /// <summary>
        /// Pending scene changes are committed first so the removal is applied on its own. Control
        /// is nulled only after OnDetached, so Reset can still undo what a tool changed on the
        /// control.
        /// </summary>
        internal void Detach(GraphicsControl control) {
            OnDetaching();
            _inputState = null;
            if (Scene != null) {
                Scene.CommitChanges();
                Scene.Remove(FeedbackGroup);
                Scene.CommitChanges();
            }
            OnDetached();
            Control = null;
        }

        protected virtual void OnAttached() {
            Reset();
        }
        protected virtual void OnAttaching() {
        }
        protected virtual void OnDetaching() {
        }
        protected virtual void OnDetached() {
            Reset();
        }

        /// <summary>
        /// Mouse event coordinates are already relative to the control.
        /// </summary>
        protected static Vect2F GetPos(MouseEventArgs e) {
            return new Vect2F(e.X, e.Y);
        }
        /// <summary>
        /// Drag event coordinates are in screen space, so they are converted to the control's
        /// client coordinates; this needs an attached Control.
        /// </summary>
        protected Vect2F GetPos(DragEventArgs e) {
            Point pos = Control.PointToClient(new Point(e.X, e.Y));
            return new Vect2F(pos.X, pos.Y);
        }

        /// <summary>
        /// Called by default from OnAttached and OnDetached; derived tools override it to drop any
        /// state left from an interaction in progress.
        /// </summary>
        public virtual void Reset() {
        }

        /// <summary>
        /// These properties read the current global key and button state, not the state carried by
        /// the event being handled.
        /// </summary>
        protected bool AltKeyPressed => (System.Windows.Forms.Control.ModifierKeys & Keys.Alt) != 0;
        protected bool ControlKeyPressed => (System.Windows.Forms.Control.ModifierKeys & Keys.Control) != 0;
        protected bool ShiftKeyPressed => (System.Windows.Forms.Control.ModifierKeys & Keys.Shift) != 0;
        protected bool SelectionModifierKeyPressed => ControlKeyPressed || ShiftKeyPressed;
        protected bool LeftMouseButtonPressed => (System.Windows.Forms.Control.MouseButtons & MouseButtons.Left) != 0;
        protected bool RightMouseButtonPressed => (System.Windows.Forms.Control.MouseButtons & MouseButtons.Right) != 0;
        protected bool MiddleMouseButtonPressed => (System.Windows.Forms.Control.MouseButtons & MouseButtons.Middle) != 0;

        /// <summary>
        /// Valid only while attached, since _inputState is null before Attach and after Detach.
        /// </summary>
        protected Vect2F MouseDownPos => _inputState.MouseDownPos;

        /// <summary>
        /// Each Handle method forwards to its On hook. The hooks return false by default, and their
        /// result is not used here.
        /// </summary>
        internal virtual void HandleLeftButtonDown(MouseEventArgs e) {
            OnLeftButtonDown(GetPos(e));
        }
        protected virtual bool OnLeftButtonDown(Vect2F mousepos) {
            return false;
        }
        internal virtual void HandleLeftButtonUp(MouseEventArgs e) {
            OnLeftButtonUp(GetPos(e));
        }
        protected virtual bool OnLeftButtonUp(Vect2F mousepos) {
            return false;
        }
        internal virtual void HandleRightButtonDown(MouseEventArgs e) {
            OnRightButtonDown(GetPos(e));
        }
        protected virtual bool OnRightButtonDown(Vect2F mousepos) {
            return false;
        }
        internal virtual void HandleRightButtonUp(MouseEventArgs e) {
            OnRightButtonUp(GetPos(e));
        }
        protected virtual bool OnRightButtonUp(Vect2F mousepos) {
            return false;
        }
        internal virtual void HandleMiddleButtonDown(MouseEventArgs e) {
            OnMiddleButtonDown(GetPos(e));
        }
        protected virtual bool OnMiddleButtonDown(Vect2F mousepos) {
            return false;
        }
        internal virtual void HandleMiddleButtonUp(MouseEventArgs e) {
            OnMiddleButtonUp(GetPos(e));
        }
        protected virtual bool OnMiddleButtonUp(Vect2F mousepos) {
            return false;
        }
        internal virtual void HandleDoubleClick(MouseEventArgs e) {
            OnDoubleClick(GetPos(e));
        }
        protected virtual bool OnDoubleClick(Vect2F mousepos) {
            return false;
        }
        internal virtual void HandleMouseMove(MouseEventArgs e) {
            OnMouseMove(GetPos(e), e.Button);
        }
        protected virtual bool OnMouseMove(Vect2F mousepos, MouseButtons buttons) {
            return false;
        }
        internal virtual void HandleMouseWheel(MouseEventArgs e) {
            OnMouseWheel(e.Delta);
        }
        protected virtual bool OnMouseWheel(int delta) {
            return false;
        }
        internal virtual void HandleKeyDown(KeyEventArgs e) {
            OnKeyDown(e);
        }
        protected virtual bool OnKeyDown(KeyEventArgs e) {
            return false;
        }
        internal virtual void HandleKeyUp(KeyEventArgs e) {
            OnKeyUp(e);
        }
        protected virtual bool OnKeyUp(KeyEventArgs e) {
            return false;
        }
        internal virtual void HandleKeyPress(KeyPressEventArgs e) {
            OnKeyPress(e);
        }
        protected virtual bool OnKeyPress(KeyPressEventArgs e) {
            return false;
        }
        internal virtual void HandleMouseEnter() {
            OnMouseEnter();
        }
        protected virtual bool OnMouseEnter() {
            return false;
        }
        internal virtual void HandleMouseLeave() {
            OnMouseLeave();
        }
        protected virtual bool OnMouseLeave() {
            return false;
        }
        /// <summary>
        /// Drag handlers convert screen coordinates through GetPos(DragEventArgs) before calling
        /// the hook.
        /// </summary>
        internal virtual void HandleDragEnter(DragEventArgs e) {
            OnDragEnter(this.GetPos(e), e);
        }
        protected virtual bool OnDragEnter(Vect2F mousepos, DragEventArgs e) {
            return false;
        }
        internal virtual void HandleDragLeave() {
            OnDragLeave();
        }
        protected virtual bool OnDragLeave() {
            return false;
        }
        internal virtual void HandleDragDrop(DragEventArgs e) {
            OnDragDrop(this.GetPos(e), e);
        }
        protected virtual bool OnDragDrop(Vect2F mouspos, DragEventArgs e) {
            return false;
        }
        internal virtual void HandleDragOver(DragEventArgs e) {
            OnDragOver(this.GetPos(e), e);
        }
        protected virtual bool OnDragOver(Vect2F mousepos, DragEventArgs e) {
            return false;
        }
        internal virtual void HandleResized(Vect2F oldSize, Vect2F newSize) {
            OnResized(oldSize, newSize);
        }
        protected virtual bool OnResized(Vect2F oldSize, Vect2F newSize) {
            return false;
        }

        /// <summary>
        /// Does nothing without a scene. Otherwise it clears the group if auto-clearing is on, lets
        /// DrawFeedbackCore fill it, commits the scene and repaints the control, which must be
        /// attached.
        /// </summary>
        protected void DrawFeedback() {
            if (Scene == null) {
                return;
            }
            if (AutoClearFeedbackEntitites) {
                FeedbackGroup.Clear();
            }
            DrawFeedbackCore();
            Scene.CommitChanges();

            Control.Invalidate();
        }
        /// <summary>
        /// Override this to add feedback entities to FeedbackGroup; the default adds nothing.
        /// </summary>
        protected virtual void DrawFeedbackCore() {
        }
    }
}
