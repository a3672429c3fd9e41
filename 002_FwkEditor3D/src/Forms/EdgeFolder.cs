/*
 * Turns part of a frame about one of its edges and previews the result. The constructor builds the
 * controls and runs Compute once. Each change of angle or side runs Compute again, which refills
 * two parallel lists of vertices and their displacements and redraws a preview element under the
 * scene root. Closing the form removes the preview. The form never moves a vertex itself: the
 * caller reads GetVertexToRotate and GetRotations afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Framework3D;
using Framework3D.Geometry;
using Framework3D.VirtualDatabase;
using GlmSharp;
using Kernel.dotnet.SceneGraph;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;

namespace FwkEditor3D.Forms
{
    /// <summary>
    /// Folds the frame along the selected edge: the vertices of the covering faces on one side of
    /// the edge's line (the edge and the edges collinear with it) turn about that line by the
    /// angle. While the user edits, the folded outline is drawn in the scene.
    /// </summary>
    public class EdgeFolder : Form
    {
        private readonly FrameworkScene scene;
        private readonly WireframeEdge axisEdge;
        private readonly Framework framework;
        private readonly Action refresh;
        /// <summary>
        /// Parallel to rotations by index; both are cleared and refilled together only in Compute.
        /// Callers receive these live lists, so the contents change whenever the user edits.
        /// </summary>
        private readonly List<HydroWireframeVertex> vertices = new List<HydroWireframeVertex>();
        private readonly List<Vect3> rotations = new List<Vect3>();
        /// <summary>
        /// Null when nothing is drawn; otherwise the one child this form has added to scene.Root.
        /// </summary>
        private GraphElement preview;

        private NumericUpDown nud_angle;
        private RadioButton rb_positiveSide;
        private RadioButton rb_negativeSide;
        private Button bt_OK;
        private Button bt_Cancel;

        public EdgeFolder(FrameworkScene scene, WireframeEdge axisEdge, Framework framework, Action refresh)
        {
            this.scene = scene;
            this.axisEdge = axisEdge;
            this.framework = framework;
            this.refresh = refresh;
            InitializeComponent();
            // Must follow InitializeComponent, because Compute reads nud_angle and
            // rb_positiveSide.
            Compute();
        }

        public List<HydroWireframeVertex> GetVertexToRotate()
        {
            return vertices;
        }

        /// <summary>
        /// The move of each vertex of GetVertexToRotate, at the same index.
        /// </summary>
        public List<Vect3> GetRotations()
        {
            return rotations;
        }

        /// <summary>
        /// The rotation about the edge direction, in radians.
        /// </summary>
        public double GetRotationAngle()
        {
            // For example, 90 with the first side checked gives π/2 ≈ 1.5708, and with the other
            // side checked it gives -π/2. Checking rb_negativeSide also unchecks rb_positiveSide,
            // which fires its CheckedChanged and so reruns Compute.
            return (rb_positiveSide.Checked ? 1 : -1) * (double)nud_angle.Value * Math.PI / 180.0;
        }

        private void Compute()
        {
            vertices.Clear();
            rotations.Clear();
            List<WireframeEdge> axis = Utility.getColinearEdge(axisEdge);
            Vect3 origin = axisEdge.StartVertex.Coords;
            Vect3 direction = axisEdge.Direction;
            // The cross product is perpendicular to both the face normal and the edge, so the dot
            // product below tells which side of the edge line a vertex lies on. It is zero, and
            // Normalized can fail, if the normal is parallel to the edge.
            Vect3 side = Vect3.Cross(axisEdge.FirstFace.Normal, direction).Normalized;
            // Shifts by -origin, rotates about direction, then shifts back, so the turn happens
            // about the edge's own line and not a line through the world origin.
            Matrix4x4 rotation = Matrix4x4.CreateTranslation(-origin) * Matrix4x4.CreateRotation(direction, GetRotationAngle()) * Matrix4x4.CreateTranslation(origin);
            double sign = rb_positiveSide.Checked ? 1 : -1;
            // Only covering faces that contain the edge or one of its collinear edges take part.
            IEnumerable<HydroWireframeCoveringFace> folded = framework.Wireframe.CoveringFaces.Where(face => face.Edges.Any(edge => axis.Contains(edge)));
            // Distinct keeps a vertex shared by two folded faces from being added twice.
            foreach (HydroWireframeVertex vertex in folded.SelectMany(face => face.Vertices).Distinct())
            {
                // Vertices on the line itself give a dot product near 0 and stay fixed. A vertex
                // 500 away on the side direction gives 500 and is taken when sign is 1, but gives
                // -500 and is skipped when sign is -1.
                if (sign * Vect3.Dot(vertex.Coords - origin, side) > 1e-6)
                {
                    vertices.Add(vertex);
                    // Stores the displacement, not the new position; ShowPreview adds it back to
                    // Coords.
                    rotations.Add(Vect3.Transform(vertex.Coords, rotation) - vertex.Coords);
                }
            }
            ShowPreview();
        }

        private void ShowPreview()
        {
            // Drops the previous preview, so repeated recomputes leave exactly one in the scene.
            RemovePreview();
            preview = new GraphElement();
            Dictionary<WireframeVertex, Vect3> moved = new Dictionary<WireframeVertex, Vect3>();
            for (int i = 0; i < vertices.Count; i++)
            {
                moved[vertices[i]] = vertices[i].Coords + rotations[i];
            }
            // Every edge that touches a moved vertex is drawn. An end that did not move keeps its
            // current position, so hinge edges run from a fixed end to a moved one.
            foreach (WireframeEdge edge in vertices.SelectMany(vertex => vertex.AllEdges).Distinct())
            {
                Vect3 start = moved.TryGetValue(edge.StartVertex, out Vect3 s) ? s : edge.StartVertex.Coords;
                Vect3 end = moved.TryGetValue(edge.EndVertex, out Vect3 e) ? e : edge.EndVertex.Coords;
                preview.Children.Add(new Line(new vec3((float)start.x, (float)start.y, (float)start.z), new vec3((float)end.x, (float)end.y, (float)end.z), new vec4(1, 0.5f, 0, 1)));
            }
            scene.Root.Children.Add(preview);
            scene.Invalidate(preview);
            refresh();
        }

        private void RemovePreview()
        {
            if (preview != null)
            {
                preview.Postrender();
                scene.Root.Children.Remove(preview);
                preview = null;
            }
        }

        /// <summary>
        /// Runs for both OK and Cancel, so the preview never outlives the dialog. The computed
        /// lists are kept for the caller to read.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            RemovePreview();
            refresh();
            base.OnFormClosed(e);
        }

        private void InitializeComponent()
        {
            this.nud_angle = new NumericUpDown();
            this.rb_positiveSide = new RadioButton();
            this.rb_negativeSide = new RadioButton();
            this.bt_OK = new Button();
            this.bt_Cancel = new Button();
            this.SuspendLayout();
            System.Windows.Forms.Label lb_angle = new System.Windows.Forms.Label { AutoSize = true, Location = new System.Drawing.Point(12, 15), Text = "Angle (°)" };
            this.nud_angle.Location = new System.Drawing.Point(90, 12);
            this.nud_angle.Size = new System.Drawing.Size(80, 20);
            this.nud_angle.Minimum = -180;
            this.nud_angle.Maximum = 180;
            this.nud_angle.Value = 90;
            this.nud_angle.ValueChanged += (sender, e) => Compute();
            this.rb_positiveSide.AutoSize = true;
            this.rb_positiveSide.Checked = true;
            this.rb_positiveSide.Location = new System.Drawing.Point(12, 42);
            this.rb_positiveSide.Text = "Fold one side";
            this.rb_positiveSide.CheckedChanged += (sender, e) => Compute();
            this.rb_negativeSide.AutoSize = true;
            this.rb_negativeSide.Location = new System.Drawing.Point(12, 64);
            this.rb_negativeSide.Text = "Fold the other side";
            this.bt_OK.DialogResult = DialogResult.OK;
            this.bt_OK.Location = new System.Drawing.Point(12, 94);
            this.bt_OK.Size = new System.Drawing.Size(75, 23);
            this.bt_OK.Text = "OK";
            this.bt_Cancel.DialogResult = DialogResult.Cancel;
            this.bt_Cancel.Location = new System.Drawing.Point(95, 94);
            this.bt_Cancel.Size = new System.Drawing.Size(75, 23);
            this.bt_Cancel.Text = "Cancel";
            this.AcceptButton = this.bt_OK;
            this.CancelButton = this.bt_Cancel;
            this.ClientSize = new System.Drawing.Size(184, 129);
            this.Controls.Add(lb_angle);
            this.Controls.Add(this.nud_angle);
            this.Controls.Add(this.rb_positiveSide);
            this.Controls.Add(this.rb_negativeSide);
            this.Controls.Add(this.bt_OK);
            this.Controls.Add(this.bt_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "EdgeFolder";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Fold edge";
            this.ResumeLayout(false);
        }
    }
}
