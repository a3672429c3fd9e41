using System;
using System.Globalization;
using GlmSharp;
using Kernel.dotnet.SceneGraph;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;

namespace Presentation.StaticConstruction.View3d
{
    /// <summary>
    /// A point load on an edge of the framework: an arrow per force component (X red, Y green,
    /// Z blue), drawn to the view's size factor, at its distance from the edge's start; with the
    /// two measurements of its position along the edge.
    /// </summary>
    public class PointsLoadView3d : StaticGraphElement, IStaticLoadSynchronizableSize
    {
        public delegate void ForceEditedHandler(PointsLoadView3d pointLoad);

        private readonly StaticMaterialContext _materials;
        private double _fx, _fy, _fz, _mx, _my, _mz;
        private double _sizeFactor = 1.0;
        private bool _highlighted;
        private bool _selected;
        private GraphElement _edgeGroup;

        /// <summary>Raised when a force or moment was set.</summary>
        public event ForceEditedHandler ForceEdited;

        /// <summary>A load of the framework's, with its forces; it is put on its edge by UpdateEdge.</summary>
        public PointsLoadView3d(StaticMaterialContext materials, StaticPointLoad load)
            : this(materials, load.ID)
        {
            _fx = load.FX;
            _fy = load.FY;
            _fz = load.FZ;
            _mx = load.MX;
            _my = load.MY;
            _mz = load.MZ;
            Distance = load.Distance;
        }

        /// <summary>A new load with the id (-1 for the load under the cursor), of 1 downwards.</summary>
        public PointsLoadView3d(StaticMaterialContext materials, int id)
        {
            _materials = materials;
            ID = id;
            _fy = id < 0 ? -1.0 : 0.0;
            Measurement = new PointLoadMeasurement(this);
            Add(Measurement);
            Measurement.Visible = false;
        }

        public int ID { get; set; }

        /// <summary>The edge the load is on (null before UpdateEdge).</summary>
        public WireframeEdge Edge { get; private set; }

        /// <summary>The number of the edge's id ("edge" + number).</summary>
        public int BeamId
        {
            get
            {
                int id;
                return Edge != null && Edge.CustomId != null && int.TryParse(Edge.CustomId.Id.Replace("edge", string.Empty), out id) ? id : -1;
            }
        }

        /// <summary>The distance from the edge's start.</summary>
        public double Distance { get; private set; }

        /// <summary>Where the load is.</summary>
        public Vect3 Position { get; private set; }

        public double FX { get { return _fx; } set { _fx = value; Edited(); } }
        public double FY { get { return _fy; } set { _fy = value; Edited(); } }
        public double FZ { get { return _fz; } set { _fz = value; Edited(); } }
        public double MX { get { return _mx; } set { _mx = value; Edited(); } }
        public double MY { get { return _my; } set { _my = value; Edited(); } }
        public double MZ { get { return _mz; } set { _mz = value; Edited(); } }

        public PointLoadMeasurement Measurement { get; private set; }

        public bool Highlighted
        {
            get { return _highlighted; }
            set { _highlighted = value; Refresh(); }
        }

        public bool Selected
        {
            get { return _selected; }
            set { _selected = value; Refresh(); }
        }

        /// <summary>The load as the framework keeps it.</summary>
        public StaticPointLoad StaticPointLoad
        {
            get
            {
                return new StaticPointLoad(ID) { EdgeId = BeamId, Distance = Distance, FX = _fx, FY = _fy, FZ = _fz, MX = _mx, MY = _my, MZ = _mz };
            }
        }

        /// <summary>The scene group of the framework's edges (the loads are picked on them).</summary>
        public void SetFrameworkEdgeGroup(GraphElement edgeGroup)
        {
            _edgeGroup = edgeGroup;
        }

        /// <summary>Puts the load on the edge at the distance from its start.</summary>
        public void UpdateEdge(WireframeEdge edge, double distance)
        {
            Edge = edge;
            if (edge == null)
                return;
            Vect3 along = edge.EndVertex.Coords - edge.StartVertex.Coords;
            double length = along.Length;
            Distance = Math.Max(0.0, Math.Min(distance, length));
            Position = length > 0 ? edge.StartVertex.Coords + along * (Distance / length) : edge.StartVertex.Coords;
            SetPosition(SConv.Vect(Position));
            Measurement.UpdateValues();
            Refresh();
        }

        private void Edited()
        {
            ForceEdited?.Invoke(this);
        }

        public int GetID()
        {
            return ID;
        }

        public double GetGreatestForce()
        {
            return Math.Max(Math.Abs(_fx), Math.Max(Math.Abs(_fy), Math.Abs(_fz)));
        }

        public void SetSizeFactor(double factor)
        {
            _sizeFactor = factor;
        }

        /// <summary>Draws the arrows again for the forces, the size factor and the state.</summary>
        public void Refresh()
        {
            foreach (GraphElement child in Children.ToArray())
            {
                if (child != Measurement)
                    Remove(child);
            }
            Arrow(new vec3(1, 0, 0), _fx, _selected ? _materials.PointLoadSelectedX : _highlighted ? _materials.PointLoadHighlightX : _materials.PointLoadX);
            Arrow(new vec3(0, 1, 0), _fy, _selected ? _materials.PointLoadSelectedY : _highlighted ? _materials.PointLoadHighlightY : _materials.PointLoadY);
            Arrow(new vec3(0, 0, 1), _fz, _selected ? _materials.PointLoadSelectedZ : _highlighted ? _materials.PointLoadHighlightZ : _materials.PointLoadZ);
        }

        /// <summary>An arrow that ends at the load and comes from the force's side.</summary>
        private void Arrow(vec3 axis, double force, Material material)
        {
            if (Math.Abs(force) < 1e-12)
                return;
            float length = (float)Math.Max(60.0, Math.Abs(force) * _sizeFactor);
            vec3 tail = axis * (force > 0 ? -length : length);
            Line shaft = new Line(tail, vec3.Zero);
            shaft.SetMaterial(material);
            shaft.WireframeRef = this;
            Add(shaft);
        }
    }

    /// <summary>
    /// The two measurements of a point load: from its edge's start to the load and from the load
    /// to the edge's end.
    /// </summary>
    public class PointLoadMeasurement : StaticGraphElement
    {
        private readonly PointsLoadView3d _load;

        public PointLoadMeasurement(PointsLoadView3d load)
        {
            _load = load;
        }

        public bool Visible
        {
            get { return IsVisible; }
            set { IsVisible = value; }
        }

        /// <summary>Draws the two measurements again for where the load is.</summary>
        public void UpdateValues()
        {
            Clear();
            if (_load.Edge == null)
                return;
            vec3 load = SConv.Vect(_load.Position);
            Add(new Dimension(SConv.Vect(_load.Edge.StartVertex.Coords) - load, vec3.Zero));
            Add(new Dimension(vec3.Zero, SConv.Vect(_load.Edge.EndVertex.Coords) - load));
        }

        /// <summary>Where the first measurement's text is: midway between the edge's start and the load.</summary>
        public Vect3 GetText1Position()
        {
            return _load.Edge == null ? _load.Position : (_load.Edge.StartVertex.Coords + _load.Position) * 0.5;
        }

        /// <summary>Where the second measurement's text is: midway between the load and the edge's end.</summary>
        public Vect3 GetText2Position()
        {
            return _load.Edge == null ? _load.Position : (_load.Position + _load.Edge.EndVertex.Coords) * 0.5;
        }
    }
}
