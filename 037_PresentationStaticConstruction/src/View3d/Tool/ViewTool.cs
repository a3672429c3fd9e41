using System.Collections.Generic;
using System.Windows.Forms;
using GlmSharp;
using Kernel.dotnet.SceneGraph;
using Presentation.StaticConstruction.Dialog.Control;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;

namespace Presentation.StaticConstruction.View3d.Tool
{
    /// <summary>
    /// The elements a MultiTool dispatches to.
    /// </summary>
    public enum MultiToolElementType
    {
        PointLoad,
        LineLoad,
        EdgeSelect,
        EdgeMeasurment,
        MeasurmentEdit,
        SupportsEdit
    }

    /// <summary>
    /// The tools of the statics view, one per kind of editing.
    /// </summary>
    public enum ViewToolType
    {
        None,
        /// <summary>Point and line loads.</summary>
        PointLineLoad,
        /// <summary>Edges, their measurements and the supports.</summary>
        geometryEdit,
        /// <summary>The supports of a single beam.</summary>
        oneBeamEdit
    }

    /// <summary>
    /// A tool of the statics view: the panel's mouse and key events, in view coordinates, for a
    /// scene; the On... methods return true when the view must be drawn again.
    /// </summary>
    public abstract class ViewTool : Presentation.Winforms.GraphicPanel.Tool
    {
        private readonly StaticCalculation3DControl _control;
        private Vect2F _downAt;
        private bool _moved;

        protected ViewTool(Scene scene, StaticCalculation3DControl control)
        {
            Scene = scene;
            _control = control;
        }

        protected Scene Scene { get; private set; }

        public virtual void OnToolStart() { }
        public virtual void OnToolStop() { }
        public virtual bool OnLeftButtonUp(Vect2F mousepos) { return false; }
        public virtual bool OnLeftButtonDown(Vect2F mousepos) { return false; }
        public virtual bool OnMouseMove(Vect2F mousepos, MouseButtons buttons) { return false; }
        public virtual bool OnKeyDown(KeyEventArgs e) { return false; }
        public virtual bool OnKeyUp(KeyEventArgs e) { return false; }
        public virtual bool OnKeyPress(KeyPressEventArgs e) { return false; }
        public virtual bool OnDoubleClick(Vect2F mousepos) { return false; }
        public virtual bool OnMouseWheel(int delta) { return false; }

        /// <summary>Draws the scene again.</summary>
        public void CommitChanges()
        {
            if (Scene != null)
                Scene.Invalidate(Scene.Root);
            _control?.Invalidate();
        }

        /// <summary>Where the scene's point is in the view (pixels).</summary>
        public Vect2 GetPositionOnScreen(vec3 position)
        {
            vec2 onScreen = Scene.Camera.ProjectToViewport(position);
            return new Vect2(onScreen.x, onScreen.y);
        }

        /// <summary>The foot of the perpendicular from the point to the line.</summary>
        public static Vect2F GetIntersectionPointOfLineAndPoint(Vect2F linePoint, Vect2F lineDirection, Vect2F pointToIntersect)
        {
            float length = lineDirection.x * lineDirection.x + lineDirection.y * lineDirection.y;
            if (length == 0f)
                return linePoint;
            float t = ((pointToIntersect.x - linePoint.x) * lineDirection.x + (pointToIntersect.y - linePoint.y) * lineDirection.y) / length;
            return new Vect2F(linePoint.x + t * lineDirection.x, linePoint.y + t * lineDirection.y);
        }

        /// <summary>The point at the distance from the start towards the end.</summary>
        public static Vect3 GetPointOnLine(Vect3 start, Vect3 end, double distance)
        {
            Vect3 direction = end - start;
            double length = direction.Length;
            return length == 0.0 ? start : start + direction * (distance / length);
        }

        /// <summary>True when the point lies on the segment from a to b (within a tenth of a unit).</summary>
        public static bool IsPointOnLine(Vect3 point, Vect3 a, Vect3 b)
        {
            Vect3 closest = LinePointIntersection3D(a, b, point);
            if ((closest - point).Length > 0.1)
                return false;
            double length = (b - a).Length;
            return (closest - a).Length <= length + 0.1 && (closest - b).Length <= length + 0.1;
        }

        /// <summary>The point of the line through a and b nearest to the point.</summary>
        public static Vect3 LinePointIntersection3D(Vect3 a, Vect3 b, Vect3 point)
        {
            Vect3 direction = b - a;
            double squared = direction * direction;
            if (squared == 0.0)
                return a;
            return a + direction * (((point - a) * direction) / squared);
        }

        /// <summary>The plane through the three points.</summary>
        public static Welnevan.MathF.Geometry.PlaneF CreatePlane(Vect3 p1, Vect3 p2, Vect3 p3)
        {
            return new Welnevan.MathF.Geometry.PlaneF(ToF(p1), ToF(p2), ToF(p3));
        }

        private static Welnevan.MathF.LinearAlgebra.Vect3F ToF(Vect3 v)
        {
            return new Welnevan.MathF.LinearAlgebra.Vect3F((float)v.x, (float)v.y, (float)v.z);
        }

        private static Vect2F At(MouseEventArgs e)
        {
            return new Vect2F(e.X, e.Y);
        }

        public override bool OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return false;
            _downAt = At(e);
            _moved = false;
            return OnLeftButtonDown(_downAt);
        }

        public override bool OnMouseUp(object sender, MouseEventArgs e)
        {
            return e.Button == MouseButtons.Left && OnLeftButtonUp(At(e));
        }

        public override bool OnMouseMove(object sender, MouseEventArgs e)
        {
            Vect2F at = At(e);
            if (e.Button == MouseButtons.Left && (at.x != _downAt.x || at.y != _downAt.y))
                _moved = true;
            return OnMouseMove(at, e.Button);
        }

        public override bool OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            return e.Button == MouseButtons.Left && OnDoubleClick(At(e));
        }

        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            return OnMouseWheel(e.Delta);
        }

        public override bool OnKeyPress(object sender, Keys e)
        {
            bool changed = OnKeyDown(new KeyEventArgs(e));
            changed |= OnKeyUp(new KeyEventArgs(e));
            return changed;
        }

        /// <summary>True while the left button moved since it was pressed (a drag, not a click).</summary>
        protected bool Dragged
        {
            get { return _moved; }
        }

        public override void Detach()
        {
            OnToolStop();
        }
    }

    /// <summary>
    /// The tools of the statics view by kind; the active one is the view's user tool.
    /// </summary>
    public class ViewToolsManager
    {
        private readonly StaticCalculation3DControl _control;
        private readonly Dictionary<ViewToolType, ViewTool> _tools = new Dictionary<ViewToolType, ViewTool>();

        public ViewToolsManager(StaticCalculation3DControl control)
        {
            _control = control;
        }

        public ViewToolType ActiveToolType { get; private set; }

        public ViewToolType GetActiveToolType()
        {
            return ActiveToolType;
        }

        public void AddTool(ViewToolType type, ViewTool tool)
        {
            _tools[type] = tool;
        }

        /// <summary>The tool of the kind, or null.</summary>
        public ViewTool GetTool(ViewToolType type)
        {
            ViewTool tool;
            return _tools.TryGetValue(type, out tool) ? tool : null;
        }

        /// <summary>Makes the tool of the kind the view's user tool (None: navigation only).</summary>
        public void ActivateTool(ViewToolType type)
        {
            ViewTool old = _control.UserTool as ViewTool;
            ViewTool tool = GetTool(type);
            if (old == tool)
                return;
            old?.OnToolStop();
            _control.UserTool = tool;
            tool?.OnToolStart();
            ActiveToolType = tool == null ? ViewToolType.None : type;
        }
    }
}
