using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using GlmSharp;
using Kernel.dotnet.SceneGraph;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using Kernel.StaticConstruction.ModelData;
using Presentation.StaticConstruction.Dialog.Control;
using Presentation.StaticConstruction.View3d.Tool;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Geometry;

namespace Presentation.StaticConstruction.View3d
{
    /// <summary>
    /// The measurements of the framework: of each edge of the members (along the panel), of the
    /// beams of a construction without panels, and the overall measurements between the panels'
    /// corners. A measurement is found by its id (the id its dimension carries) or by its edge.
    /// </summary>
    public class EdgeMeasurmentGroup : StaticGraphElement
    {
        private const float Offset = 300f;
        private readonly Dictionary<int, EdgeMeasurement> _byEdge = new Dictionary<int, EdgeMeasurement>();
        private ShapeType _shape;
        private int _nextId = 1;

        /// <summary>
        /// The framework the measurements change when they are resized: the one the statics wizard
        /// shows (the wizard sets it when it shows a framework).
        /// </summary>
        public static Static3DFramework CurrentFramework { get; set; }

        public Dictionary<int, StaticMeasurment> Measurments { get; } = new Dictionary<int, StaticMeasurment>();

        public void SetShape(ShapeType shape)
        {
            _shape = shape;
        }

        public bool TryGetEdgeMeasurment(int edgeId, out EdgeMeasurement measurment)
        {
            return _byEdge.TryGetValue(edgeId, out measurment);
        }

        private void Register(StaticMeasurment measurment, bool show)
        {
            measurment.Show = show;
            Measurments[measurment.ID] = measurment;
            Add(measurment.Dimension);
            measurment.Refresh();
        }

        /// <summary>A measurement per beam (a construction without panels).</summary>
        public void CreateBeamConstructionMeasurments(List<StaticBeam> beams)
        {
            foreach (StaticBeam beam in beams)
                Register(new BeamMeasurment(_nextId++, beam, CurrentFramework, new Vect3(0, 1, 0), Offset), true);
        }

        /// <summary>
        /// A measurement per edge of the beam, drawn along the direction outside the panel's side
        /// (corner1 to corner2); shown when show is set, else when the edge is selected.
        /// </summary>
        public void CreateMeasurments(StaticBeam beam, List<StaticNode> panelNodes, Vect3 corner1, Vect3 corner2, Vect3 direction, bool show)
        {
            foreach (StaticEdge edge in beam.Edges)
            {
                if (_byEdge.ContainsKey(edge.ID))
                    continue;
                EdgeMeasurement measurment = new EdgeMeasurement(_nextId++, edge, CurrentFramework, direction, Offset);
                _byEdge[edge.ID] = measurment;
                Register(measurment, show);
            }
        }

        /// <summary>
        /// The overall measurements of each panel: between its first corner and each other corner
        /// (none without panels).
        /// </summary>
        public void ConnectMeasurments(List<List<StaticNode>> panelsCorners)
        {
            if (panelsCorners == null)
                return;
            foreach (List<StaticNode> corners in panelsCorners)
            {
                for (int i = 1; i < corners.Count; i++)
                    Register(new ConnectedBeamsMeasurment(_nextId++, corners[0], corners[i], CurrentFramework, new Vect3(0, 1, 0), 2 * Offset), true);
            }
        }

        /// <summary>Shows the measurements again as they are set.</summary>
        public void Refresh()
        {
            foreach (StaticMeasurment measurment in Measurments.Values)
                measurment.Refresh();
        }

        public void Cleanup()
        {
            Measurments.Clear();
            _byEdge.Clear();
            Clear();
        }
    }

    /// <summary>
    /// A measurement between two points of the scene, with a text box over the view where its
    /// length can be typed.
    /// </summary>
    public class PointsMeasurment : StaticGraphElement
    {
        private readonly Scene _scene;
        private readonly vec3 _lockNormal;
        private Dimension _dimension;

        /// <param name="start">The measured line's start.</param>
        /// <param name="end">The measured line's end.</param>
        /// <param name="offset">How far the dimension line is drawn from the measured line.</param>
        /// <param name="lockNormal">The direction the measured line must keep.</param>
        /// <param name="withTextBox">The length is shown in a text box over the view.</param>
        /// <param name="selected">The text box has the focus.</param>
        public PointsMeasurment(vec3 start, vec3 end, float offset, vec3 lockNormal, bool withTextBox, bool selected, Scene scene, StaticCalculation3DControl control)
        {
            _scene = scene;
            _lockNormal = lockNormal;
            TextBox = new TextBox { Width = 60, Visible = withTextBox };
            control?.Controls.Add(TextBox);
            if (selected)
                TextBox.Select();
            UpdatePosition(start, end);
        }

        public TextBox TextBox { get; private set; }

        public vec3 Start { get; private set; }

        public vec3 End { get; private set; }

        public double GetSize()
        {
            return (End - Start).Length;
        }

        /// <summary>Measures from start to end from now on.</summary>
        public void UpdatePosition(vec3 start, vec3 end)
        {
            Start = start;
            End = end;
            if (_dimension != null)
                Remove(_dimension);
            _dimension = new Dimension(start, end);
            Add(_dimension);
            Refresh();
        }

        /// <summary>Puts the text box at the middle of the measured line on the view.</summary>
        public void Refresh()
        {
            if (_scene == null || _scene.Camera == null || !TextBox.Visible)
                return;
            vec2 middle = _scene.Camera.ProjectToViewport((Start + End) * 0.5f);
            TextBox.Left = (int)middle.x - TextBox.Width / 2;
            TextBox.Top = (int)middle.y - TextBox.Height / 2;
        }

        public override void Release()
        {
            TextBox.Parent?.Controls.Remove(TextBox);
            TextBox.Dispose();
            base.Release();
        }
    }

    /// <summary>
    /// The edges being moved by the edge measurement tool: the chain of selected edges, its two
    /// limit measurements (how far it may move each way), the plane it moves in, the fit points it
    /// snaps to and the offset it was moved by; the typed length of the selected measurement.
    /// </summary>
    public class EdgeMovableContext : StaticGraphElement
    {
        /// <summary>How the two limit measurements show their lengths.</summary>
        public enum MeasurmentDisplayType
        {
            /// <summary>In text boxes that can be typed in.</summary>
            TextBox,
            /// <summary>As plain texts, while the edges are dragged.</summary>
            Text
        }

        /// <summary>
        /// A moved edge: the selectable edge of the tool and the line that shows it while it is
        /// dragged (from the edge's start, which the display's transform puts in place).
        /// </summary>
        public class MovablePair
        {
            public MovablePair(StaticSelectableEdge edge)
            {
                Edge = edge;
                Vect3 along = edge.StaticEdge.EndNode.GetPosition() - edge.StaticEdge.BeginNode.GetPosition();
                Display = new Line(vec3.Zero, SConv.Vect(along));
                Display.SetMaterial(new Material(new vec3(1f, 0f, 0f), 1f));
                Display.Pickable = false;
                Display.Visible = false;
                Rotation = mat4.Identity;
            }

            public StaticSelectableEdge Edge { get; private set; }

            /// <summary>The line drawn in place of the edge while it moves.</summary>
            public GraphElement Display { get; private set; }

            /// <summary>The display's orientation (its line already runs along the edge).</summary>
            public mat4 Rotation { get; private set; }
        }

        private readonly EdgeMeasurementTool _tool;
        private int _selected = 1;
        private string _typed = string.Empty;

        public EdgeMovableContext(EdgeMeasurementTool tool)
        {
            _tool = tool;
            MovableEdges = new List<MovablePair>();
            FitPoints = new List<Vect3>();
        }

        public List<MovablePair> MovableEdges { get; private set; }

        public Vect3 AllEdgesBegin { get; set; }

        public Vect3 AllEdgesEnd { get; set; }

        /// <summary>The points the chain snaps to.</summary>
        public List<Vect3> FitPoints { get; set; }

        /// <summary>The plane the chain moves in.</summary>
        public PlaneF Plane { get; set; }

        /// <summary>Where the limit measurements start.</summary>
        public Vect3 measurmentStartPosition;

        public PointsMeasurment measurement1;

        public PointsMeasurment measurement2;

        /// <summary>How far the chain may move towards the first and the second limit.</summary>
        public double MaxLength1 { get; set; }

        public double MaxLength2 { get; set; }

        public Vect3 Offset { get; set; }

        public Vect3 LastOffset { get; set; }

        public Hit LastHit { get; set; }

        public bool MoveHasBegun { get; set; }

        /// <summary>A length is being typed into the selected measurement.</summary>
        public bool TbFocusMode { get; set; }

        public MeasurmentDisplayType DisplayType { get; private set; }

        public void AddMovablePair(StaticSelectableEdge edge)
        {
            MovablePair pair = new MovablePair(edge);
            MovableEdges.Add(pair);
            Add(pair.Display);
        }

        public void SetMeasurmentDisplayType(MeasurmentDisplayType type)
        {
            DisplayType = type;
            foreach (PointsMeasurment measurement in new[] { measurement1, measurement2 })
            {
                if (measurement != null)
                    measurement.TextBox.Visible = type == MeasurmentDisplayType.TextBox;
            }
        }

        /// <summary>The measurement typed into (the first or the second), or null before they are made.</summary>
        public PointsMeasurment SelectedMeasurment()
        {
            return _selected == 1 ? measurement1 : measurement2;
        }

        /// <summary>The other measurement is typed into.</summary>
        public void SwitchSelection()
        {
            _selected = _selected == 1 ? 2 : 1;
            _typed = string.Empty;
            SelectedMeasurment()?.TextBox.Select();
        }

        /// <summary>A digit typed: the selected measurement's length becomes what was typed.</summary>
        public void TypeChar(char c)
        {
            if (!TbFocusMode)
            {
                TbFocusMode = true;
                _typed = string.Empty;
            }
            _typed += c;
            Show();
        }

        public void ExecuteBackspace()
        {
            if (_typed.Length > 0)
                _typed = _typed.Substring(0, _typed.Length - 1);
            Show();
        }

        private void Show()
        {
            PointsMeasurment measurement = SelectedMeasurment();
            if (measurement != null)
                measurement.TextBox.Text = _typed;
        }

        /// <summary>The length typed into the selected measurement (NaN when none is).</summary>
        public double TypedLength
        {
            get
            {
                double value;
                return double.TryParse(_typed, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : double.NaN;
            }
        }

        public override void Release()
        {
            measurement1?.Release();
            measurement2?.Release();
            base.Release();
        }
    }
}
