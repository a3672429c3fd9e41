/*
 * Connects a sash product's division parameters to a grid polygon held in an editing group.
 * InitGridPolygon registers the profile contour as a grid polygon, shifted into the group's frame.
 * CollectLinesAndArcs turns the stored division parameters into lines and arcs in that frame.
 * CalculateDivisionParameterValues reads the edited grid back and stores new parameter values in
 * ParameterChanges. Offseted and RevOffseted apply opposite shifts, so positions round-trip
 * between product and group coordinates. InitGridPolygon has to run first, because both other
 * methods use _gridPolygon.
 */
using Welnevan.GridManager;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.ProductConfigurator;
using Welnevan.ProductModeling;
using Welnevan.Wireframe;
using System;
using System.Collections.Generic;
using System.Linq;
using RenviRen.Structure.GridManager.GridObjects;
using Welnevan.Math.Topology;

namespace RenviRen.Tools.GridManager {
    public class SashPolygon {
        public ProductInstance Product { get; }

        readonly SashDivisionEditingGridPolygonGroup _group;
        GridPolygon _gridPolygon;
        readonly ProfileShape _profile;
        /// <summary>
        /// Shared data entry for straight divisions; arcs get five-element arrays instead, and
        /// CollectLinesAndArcs treats an empty entry as "read the path".
        /// </summary>
        static readonly object[] EmptyArray = new object[0];

        public Vect2 Offset { get; }

        public bool CustomSashDivisionMode { get; private set; }

        /// <summary>
        /// Read through the group on every access, so both shift helpers follow any change to the
        /// group's offset.
        /// </summary>
        private Vect2 GlobalOffset { get { return _group.GlobalOffset; } }

        public AABB2 BoundingBox { get; internal set; }

        /// <summary>
        /// CollectLinesAndArcs reads any value other than "none" as having divisions.
        /// </summary>
        public static string GetSashDivisionModeParameterValue(bool customSashDivisionMode) {
            return customSashDivisionMode ? "custom" : "none";
        }

        /// <summary>
        /// The cast throws if the stored value has a different type, and the lookup expects the
        /// parameter to exist.
        /// </summary>
        private T GetParameter<T>(string name) {
            return (T)Product.Parameters[name].Value;
        }

        public SashPolygon(ProductInstance product, ProfileShape profile, SashDivisionEditingGridPolygonGroup group, Vect2 offset) {
            this.Product = product;
            this._group = group;
            this._profile = profile;
            this.Offset = offset;
        }

        /// <summary>
        /// Contour vertices are shifted by Offseted before registration, so the grid polygon lives
        /// in the group's frame.
        /// </summary>
        public void InitGridPolygon() {
            Vect2[] vertices = _profile.Contour.Vertices.Select(Offseted).ToArray();
            this._gridPolygon = _group.AddGridPolygon(vertices);
        }

        /// <summary>
        /// Entry i of sash_division_defs pairs with entry i of sash_division_data. A non-empty data
        /// entry is an arc stored as [centerX, centerY, radius, start angle, sweep]. An empty one
        /// means a straight division taken from the path's first two vertices. Lines go into the
        /// shared list, and arcs are grouped under this grid polygon in the shared dictionary.
        /// </summary>
        internal void CollectLinesAndArcs(List<LineBase2> lines, Dictionary<GridPolygon, List<Arc>> arcs) {
            if (GetParameter<string>("sash_division") != "none") {
                var paths = GetParameter<object[]>("sash_division_defs");
                var data = GetParameter<object[]>("sash_division_data");
                if (paths.Length != data.Length) {
                    throw new Exception("Error in product renviRen_sash: sash_division_defs and sash_division_data must have the same size!");
                }
                List<Arc> polyArcs = null;
                for (int i = 0; i < paths.Length; i++) {
                    var currData = (object[])data[i];
                    if (currData.Length != 0) {
                        // The arc list is looked up or created only when the first arc appears, so
                        // a polygon with no arcs adds no dictionary entry. A list already stored
                        // for this polygon is reused.
                        if (polyArcs == null && !arcs.TryGetValue(this._gridPolygon, out polyArcs)) {
                            polyArcs = new List<Arc>();
                            arcs[this._gridPolygon] = polyArcs;
                        }
                        // Worked example: a stored center (100, 200) with Offset (10, 0) and
                        // GlobalOffset (0, 0) becomes (110, 200) in the group frame.
                        var center = new Vect2((double)currData[0], (double)currData[1]);
                        center = Offseted(center);
                        var radius = (double)currData[2];
                        var start = (double)currData[3];
                        var arc = (double)currData[4];
                        var geomArc = new Arc(center, radius, start, arc);
                        polyArcs.Add(geomArc);
                    } else {
                        // Only the first two evaluated path vertices are used, as the segment's
                        // endpoints.
                        var path = ((IPath)paths[i]).EvaluatePath(Product.Library);
                        var start = Offseted(path.PathVertices[0].XY);
                        var end = Offseted(path.PathVertices[1].XY);
                        var divisionDef = new LineSegment2(start, end);
                        lines.Add(divisionDef);
                    }
                }
            }
        }

        public IDictionary<string, object> ParameterChanges { get; private set; }

        /// <summary>
        /// Vertical runs, then other straight segments, then arcs are appended, and each appends a
        /// def and a data entry together. This keeps both arrays index-aligned, which
        /// CollectLinesAndArcs relies on when it reads them back. Infill contours are shifted back
        /// into product coordinates and stored as glass profiles with no holes. The mode is
        /// "custom" only when at least one division was found.
        /// </summary>
        internal void CalculateDivisionParameterValues() {
            _gridPolygon.CalculateInfills();
            List<Path> divisionDefs = new List<Path>();
            var divisionData = new List<object[]>();
            CollectVerticalEdges(divisionDefs, divisionData);
            CollectNonverticalEdges(divisionDefs, divisionData);
            CollectArcData(divisionDefs, divisionData);
            var glassProfiles = new List<object>();
            foreach (var profile in _gridPolygon.Infills) {
                var vts = profile.Vertices.Select(v => RevOffseted(v.Position)).ToArray();
                glassProfiles.Add(new ProfileShape(vts, new IList<Vect2>[0]));
            }
            CustomSashDivisionMode = divisionDefs.Count > 0;
            var value = GetSashDivisionModeParameterValue(CustomSashDivisionMode);
            ParameterChanges = new Dictionary<string, object> {
                { "sash_division", value },
                                { "sash_division_defs", divisionDefs.ToArray() },
                                { "glass_profiles", glassProfiles.ToArray() },
                                { "sash_division_data", divisionData.ToArray() }
                            };
        }

        /// <summary>
        /// Merges each run of consecutive non-contour straight segments along a vertical net
        /// component into one path. Example: nodes A, B, C, D with A–B on the contour and B–C, C–D
        /// inner. At B nothing happens, at C checkNode becomes B, and D ends the component, so one
        /// path B→D is emitted.
        /// </summary>
        private void CollectVerticalEdges(List<Path> divisionDefs, List<object[]> divisionData) {
            foreach (var nc in _gridPolygon.VerticalNetComponents) {
                var e = nc.NetNodes.GetEnumerator();
                e.MoveNext();
                var start = e.Current;
                var prev = e.Current;
                var last = nc.NetNodes.Last();

                NetNode checkNode = null;
                while (e.MoveNext()) {
                    // A missing segment, or a segment on the contour, ends the current run and
                    // emits it if one is open.
                    if (e.Current.FindCommonStraightSegment(prev) == null || e.Current.FindCommonStraightSegment(prev) is ContourSegment) {
                        if (checkNode != null) {
                            Path path = GetPath(checkNode.Position, prev.Position);
                            divisionDefs.Add(path);
                            divisionData.Add(EmptyArray);
                            checkNode = null;
                        }
                    } else {
                        if (checkNode == null)
                            checkNode = prev;
                    }
                    prev = e.Current;
                    // Stops at the component's last node, so the trailing flush below sees that
                    // node as prev.
                    if (e.Current == last) break;
                }
                // Emits a run that reaches the end of the component without being closed by a
                // contour segment.
                if (checkNode != null) {
                    Path path = GetPath(checkNode.Position, prev.Position);
                    divisionDefs.Add(path);
                    divisionData.Add(EmptyArray);
                }
            }
        }

        /// <summary>
        /// Vertical segments are skipped here; vertical divisions come from CollectVerticalEdges
        /// instead.
        /// </summary>
        private void CollectNonverticalEdges(List<Path> divisionDefs, List<object[]> divisionData) {
            foreach (var ss in _gridPolygon.InnerStraightSegments.Where(s => !s.HasOrientation(Orientation.Vertical))) {
                var path = GetPath(ss.Start, ss.End);
                divisionDefs.Add(path);
                divisionData.Add(EmptyArray);
            }
        }

        /// <summary>
        /// Builds a two-vertex path at z = 0 in product coordinates, in the form that
        /// CollectLinesAndArcs later evaluates.
        /// </summary>
        private Path GetPath(Vect2 start, Vect2 end) {
            start = RevOffseted(start);
            end = RevOffseted(end);
            var v1 = new Vect3(start.x, start.y, 0);
            var v2 = new Vect3(end.x, end.y, 0);
            return new Path(new[] { v1, v2 }, SmoothingTechniques.Rude);
        }

        /// <summary>
        /// Each arc becomes a smoothed path through its start node, subdivision nodes and end node.
        /// Its data entry holds the center shifted back, then radius, start angle and sweep, in the
        /// layout CollectLinesAndArcs reads.
        /// </summary>
        private void CollectArcData(List<Path> divisionDefs, List<object[]> divisionData) {
            foreach (var arcSegmnet in _gridPolygon.ArcSegments) {
                var vx = new List<Vect3>();
                AddPathPoint(vx, arcSegmnet.StartNetNode);
                foreach (var node in arcSegmnet.SubdivisionNodes) {
                    AddPathPoint(vx, node);
                }
                AddPathPoint(vx, arcSegmnet.EndNetNode);
                var path = new Path(vx, SmoothingTechniques.Everywhere);
                divisionDefs.Add(path);

                var arc = arcSegmnet.Arc;
                var center = RevOffseted(arc.Center);
                var datum = new object[] {
                    center.x, center.y, arc.Radius,
                    arc.StartAngle, arc.SweepAngle
                };
                divisionData.Add(datum);
            }
        }

        private void AddPathPoint(List<Vect3> points, IVertex2 vertex) {
            var pos = RevOffseted(vertex.Position);
            var v2 = new Vect3(pos.x, pos.y, 0);
            points.Add(v2);
        }

        /// <summary>
        /// Inverse of Offseted: subtracts Offset and adds GlobalOffset, taking a group-frame
        /// position back to product coordinates.
        /// </summary>
        private Vect2 RevOffseted(Vect2 pos) {
            return pos - Offset + GlobalOffset;
        }

        /// <summary>
        /// Adds Offset and subtracts GlobalOffset, taking a product-coordinate position into the
        /// group frame.
        /// </summary>
        private Vect2 Offseted(Vect2 pos) {
            return pos + Offset - GlobalOffset;
        }

    }
}
