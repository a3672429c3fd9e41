/*
 * Draws a line load on a beam as 3D scene geometry. Each subclass's Calculate places the four
 * vertices. P1 and P2 lie on the beam between the two segment distances. P3 and P4 are pushed out
 * along Dir by the scaled force. Create calls Calculate first, then removes the geometry it built
 * last time and rebuilds arrows between the two edges, a cylinder along the outer edge, and
 * spheres at its ends. SetSizeFactor only stores the factor, so Refresh must follow for a new size
 * to show.
 */
using Welnevan.Math.LinearAlgebra;
using Kernel.dotnet.SceneGraph;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using Mathematics;
using Presentation.StaticConstruction.View3d.Tool;
using System;
using System.Collections.Generic;

namespace Presentation.StaticConstruction.View3d
{
    /// <summary>
    /// Base class for line load graph visualization.
    /// </summary>
    public abstract class LineLoadView3d : StaticGraphElement, IStaticLoadSynchronizableSize
    {
        /// <summary>
        /// Group that supplies StrongestGroupForce; set by the constructor and replaceable through
        /// SetParent.
        /// </summary>
        private LineLoadView3dGroup _parent;
        /// <summary>
        /// Every scene child this instance added, kept so the next Create can remove exactly these
        /// before rebuilding.
        /// </summary>
        private List<GraphElement> _elements;
        protected StaticMaterialContext _materials;


        /// <summary>
        /// Shape of the line head.
        /// </summary>
        private static List<GlmSharp.vec2> _headBaseShape;
        /// <summary>
        /// Built on first access and then shared by every arrow head of every line load instance.
        /// </summary>
        protected static List<GlmSharp.vec2> HeadBaseShape
        {
            get
            {
                if (_headBaseShape == null)
                {
                    _headBaseShape = StructureHelper.CreateCirclePrismBase(12, 15f);
                }
                return _headBaseShape;
            }
        }


        /// <summary>
        /// Id of the load.
        /// </summary>
        public int ID { get; private set; }

        /// <summary>
        /// Strongest line load's force.
        /// </summary>
        public double StrongestForce { get; protected set; }


        /// <summary>
        /// Group's strongest force.
        /// </summary>
        protected virtual double StrongestGroupForce
        {
            get
            {
                // Reads from whichever group was last assigned, so the value follows a SetParent
                // call.
                return _parent.StrongestForce;
            }
        }

        /// <summary>
        /// Current size factor.
        /// </summary>
        protected double SizeFactor { get; private set; }

        /// <summary>
        /// Affected structure element.
        /// </summary>
        protected StaticBeam Beam { get; private set; }

        /// <summary>
        /// View direction.
        /// </summary>
        protected Vect3 Dir { get; private set; }

        /// <summary>
        /// First line load vertex.
        /// </summary>
        public Vect3 P1 { get; protected set; }

        /// <summary>
        /// Second line load vertex.
        /// </summary>
        public Vect3 P2 { get; protected set; }

        /// <summary>
        /// Third line load vertex.
        /// </summary>
        public Vect3 P3 { get; protected set; }

        /// <summary>
        /// Fourth line load vertex.
        /// </summary>
        public Vect3 P4 { get; protected set; }


        /// <summary>
        /// All vertices start at zero and StrongestForce at 0, so geometry is only meaningful after
        /// Calculate has run inside Create.
        /// </summary>
        protected LineLoadView3d(int id, LineLoadView3dGroup group, StaticBeam beam, Vect3 dir, StaticMaterialContext materials)
        {
            ID = id;
            P1 = Vect3.Zero;
            P2 = Vect3.Zero;
            P3 = Vect3.Zero;
            P4 = Vect3.Zero;
            StrongestForce = 0;
            _parent = group;
            Beam = beam;
            Dir = dir;
            _elements = new List<GraphElement>();
            _materials = materials;
        }

        public void SetParent(LineLoadView3dGroup group)
        {
            _parent = group;
        }

        /// <summary>
        /// Abstract method to calculate line load view points.
        /// </summary>
        protected abstract void Calculate();

        /// <summary>
        /// Visualization of the line load.
        /// </summary>
        public void Create()
        {
            // Must come first, since every length and position below is read from the freshly
            // computed P1 to P4.
            Calculate();

            // Without this removal, each Refresh would stack another copy of the geometry on the
            // scene.
            foreach (GraphElement element in _elements)
            {
                Children.Remove(element);
            }
            _elements.Clear();

            // Create line
            double length = (P3 - P4).Length;

            // Create arrows

            double numberOfArrows = (P1 - P2).Length / 50;
            // Gives one arrow per 50 units of beam segment, truncated. A 230-unit segment gives N
            // = 4, and the loop below draws 5 arrows (i = 0 to 4). A segment under 50 units gives
            // N = 0, and the loop still runs once at t = t2 = 0.
            int N = (int)numberOfArrows;

            // dx walks the outer edge P4 to P3 and dy walks the beam edge P2 to P1. After N steps
            // each has covered the full length of its own edge, so arrows stay paired even when
            // the two edges differ in length.
            double dx = length / (N);
            double dy = (P1 - P2).Length / (N);
            double t = 0;
            double t2 = 0;
            for (int i = 0; i <= N; i++)
            {
                // The head point is on the beam edge and the tail on the outer edge, so arrows
                // point toward the beam.
                CreateArrow(ViewTool.GetPointOnLine(P2, P1, t2), ViewTool.GetPointOnLine(P4, P3, t));
                t += dx;
                t2 += dy;
            }

            // Its length is the outer edge P4 to P3 and it starts at P4. The rotations below tilt
            // it along that edge.
            Cylinder line = new Cylinder(15, (float)(P3 - P4).Length, 16);
            line.SetMaterial(_materials.LineLoadLine);
            line.SetPosition(SConv.Vect(P4));

            //Rotate to direction
            double angle = Math.Asin((P1 - P2).Length / (P3 - P4).Length);
            // The branch depends on whether the outer edge has a z component in view coordinates.
            if (Math.Abs((P4 - P3).z) > 1e-5)
            {
                // Picks angle or π − angle by comparing the two diagonals, which sets the
                // direction the cylinder leans.
                if ((P1 - P4).Length > (P2 - P3).Length)
                {
                    line.Transform *= GlmSharp.mat4.RotateY((float)(Math.PI - angle));
                }
                else
                {
                    line.Transform *= GlmSharp.mat4.RotateY((float)angle);
                }
            }
            else
            {

                // With no z component, the cylinder is first turned a quarter turn about X. The
                // diagonal comparison is then reversed relative to the branch above.
                line.Transform *= GlmSharp.mat4.RotateX((float)(Math.PI / 2));
                if ((P1 - P4).Length < (P2 - P3).Length)
                {
                    line.Transform *= GlmSharp.mat4.RotateY((float)(Math.PI - angle));
                }
                else
                {
                    line.Transform *= GlmSharp.mat4.RotateY((float)angle);
                }
            }

            // The spheres cap both ends of the outer-edge cylinder at P3 and P4.
            Sphere sphere1 = new Sphere(15, 1);
            sphere1.SetMaterial(_materials.LineLoadLine);
            sphere1.SetPosition(SConv.Vect(P3));

            Sphere sphere2 = new Sphere(15, 1);
            sphere2.SetMaterial(_materials.LineLoadLine);
            sphere2.SetPosition(SConv.Vect(P4));

            // Recorded so the next Create removes them along with the arrows.
            _elements.Add(line);
            _elements.Add(sphere1);
            _elements.Add(sphere2);

            Add(line);
            Add(sphere1);
            Add(sphere2);
        }

        /// <summary>
        /// Draw an arrow.
        /// </summary>
        /// <param name="head">Head coordinates.</param>
        /// <param name="end">End coordinates.</param>
        private void CreateArrow(Vect3 head, Vect3 end)
        {
            Vect3 changeVec = (end - head);
            double totalLength = changeVec.Length;
            // Arrows of 60 units or less are skipped, since the 55-unit head offset would leave
            // too little shaft.
            if (totalLength < 60)
            {
                return;
            }
            Vect3 normalized = Vect3.Normalize(changeVec);

            // Moves 55 units from the head toward the tail. The shaft then runs the remaining
            // totalLength − 55; a 200-unit arrow gets a 145-unit shaft.
            head += normalized * 55;

            Cylinder cylinder = new Cylinder(10, (float)(totalLength - 55), 16);
            cylinder.SetMaterial(_materials.LineLoadArrow);
            cylinder.SetPosition(SConv.Vect(head));


            Pyramid pyramid = new Pyramid(HeadBaseShape, 50);
            pyramid.SetMaterial(_materials.LineLoadArrow);
            pyramid.SetPosition(SConv.Vect(head));
            // A half turn about X points the pyramid's apex back toward the original head point on
            // the beam.
            pyramid.Transform *= GlmSharp.mat4.RotateX((float)Math.PI);

            // When the arrow direction has no z component, the shaft and head both get an extra
            // −π/2 turn about X.
            if (Math.Abs(normalized.z) < 1e-5)
            {
                cylinder.Transform *= GlmSharp.mat4.RotateX(-(float)(Math.PI / 2));
                pyramid.Transform *= GlmSharp.mat4.RotateX(-(float)(Math.PI / 2));
            }

            _elements.Add(cylinder);
            _elements.Add(pyramid);

            Add(cylinder);
            Add(pyramid);
        }

        /// <summary>
        /// Returns identifier.
        /// </summary>
        public int GetID()
        {
            return ID;
        }

        /// <summary>
        /// Retrieves the strongest force.
        /// </summary>
        public double GetGreatestForce()
        {
            return StrongestForce;
        }
        #region IStaticLoadSynchronizableSize
        /// <summary>
        /// Set new size factor.
        /// </summary>
        public void SetSizeFactor(double factor)
        {
            // Only stored here. Calculate multiplies forces by it on the next Create, which
            // Refresh triggers.
            SizeFactor = factor;

        }
        /// <summary>
        /// Refresh size.
        /// </summary>
        public void Refresh()
        {
            // Rebuilds all geometry, including recomputing the vertices with the current
            // SizeFactor.
            Create();
        }
        #endregion
    }

    /// <summary>
    /// Line load graph visualization for line loads with the same value for force1 and force2.
    /// </summary>
    public class LineLoadView3dPlain : LineLoadView3d
    {
        private double _segmentDistance1;
        private double _segmentDistance2;
        private double _force;


        public LineLoadView3dPlain(int id, LineLoadView3dGroup group, StaticBeam beam, Vect3 dir, double segmentDistance1, double segmentDistance2, double force, StaticMaterialContext materials)
            : base(id, group, beam, dir, materials)
        {
            // Sorts the distances so _segmentDistance1 is always the smaller, giving P1 the
            // smaller distance along the beam.
            if (segmentDistance1 < segmentDistance2)
            {
                _segmentDistance1 = segmentDistance1;
                _segmentDistance2 = segmentDistance2;
            }
            else
            {
                _segmentDistance1 = segmentDistance2;
                _segmentDistance2 = segmentDistance1;
            }
            _force = force;
            // Stored as a magnitude, while _force keeps its sign for placing P3 and P4.
            StrongestForce = Math.Abs(force);
        }

        protected override void Calculate()
        {
            double force = _force * SizeFactor;

            // Node y and z are swapped to build the view-space points.
            Vect3 start = new Vect3(Beam.BeginNode.x, Beam.BeginNode.z, Beam.BeginNode.y);
            Vect3 end = new Vect3(Beam.EndNode.x, Beam.EndNode.z, Beam.EndNode.y);

            P1 = ViewTool.GetPointOnLine(start, end, _segmentDistance1);
            P2 = ViewTool.GetPointOnLine(start, end, _segmentDistance2);
            // Both offsets use the same scaled force, so the outer edge runs parallel to the beam.
            // A negative force puts it on the opposite side along Dir.
            P3 = P1 + Dir * force;
            P4 = P2 + Dir * force;
        }
    }

    /// <summary>
    /// Line load graph visualization for line loads with different values for force1 and force2.
    /// </summary>
    public class LineLoadView3dTrapezoidal : LineLoadView3d
    {
        private double _segmentDistance1;
        private double _segmentDistance2;
        private double _force1;
        private double _force2;


        public LineLoadView3dTrapezoidal(int id, LineLoadView3dGroup group, StaticBeam beam, Vect3 dir, double segmentDistance1, double segmentDistance2, double force1, double force2, StaticMaterialContext materials)
            : base(id, group, beam, dir, materials)
        {
            // The forces are swapped together with the distances so each force stays at its own
            // position. Distances 4, 1 with forces 10, 20 are stored as 1, 4 with 20, 10.
            if (segmentDistance1 < segmentDistance2)
            {
                _segmentDistance1 = segmentDistance1;
                _segmentDistance2 = segmentDistance2;
                _force1 = force1;
                _force2 = force2;
            }
            else
            {
                _segmentDistance1 = segmentDistance2;
                _segmentDistance2 = segmentDistance1;
                _force1 = force2;
                _force2 = force1;
            }
            // Largest magnitude of the two ends, regardless of sign.
            StrongestForce = Math.Max(Math.Abs(force1), Math.Abs(force2));
        }

        protected override void Calculate()
        {
            double force1 = _force1 * SizeFactor;
            double force2 = _force2 * SizeFactor;

            Vect3 start = new Vect3(Beam.BeginNode.x, Beam.BeginNode.z, Beam.BeginNode.y);
            Vect3 end = new Vect3(Beam.EndNode.x, Beam.EndNode.z, Beam.EndNode.y);

            P1 = ViewTool.GetPointOnLine(start, end, _segmentDistance1);
            P2 = ViewTool.GetPointOnLine(start, end, _segmentDistance2);
            // Each end is offset by its own scaled force, so the outer edge slopes when the forces
            // differ.
            P3 = P1 + Dir * force1;
            P4 = P2 + Dir * force2;
        }
    }
}
