/*
 * Walks a DXF model's entities as a visitor and removes or repairs degenerate geometry:
 * zero-length lines, zero-radius circles, repeated or collinear polyline vertices, and hatch
 * boundary paths that no longer enclose anything. The Visit methods never delete from the model
 * themselves. They append to MarkedForDeletion, and CleanInvalidEntites removes that list once the
 * walk over model.Entities is done. A hatch visit sends the polylines held as its boundary objects
 * through the same visitor, so the handle set ensures each polyline is cleaned only once.
 * LastVisitedEntityIsValid carries each visit's verdict back to the caller, and ChangedAnything
 * accumulates over all visits and is what the static entry point returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VisualDrawing.CADInterop.Import.Dxf2;
using WW.Cad.Base;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using Welnevan.DebugUtils;
using WW.Math;
using Welnevan.Math;
using Welnevan.Utils;
using Welnevan.Math.Geometry;
using Welnevan;

namespace VisualDrawing.CADInterop {
    /// <summary>
    /// Cleans a <see cref="DxfModel"/> of invalid entities.
    /// </summary>
    public class DxfCleaner : BasicEntityVisitor {
        /// <summary>
        /// Tolerance for every point and scalar comparison. Its Eps also drives the 2D vertex test
        /// in AreVerticesEqual.
        /// </summary>
        private readonly ApproximateComparer _apx;
        /// <summary>
        /// Receives one tab-indented line per removal, naming the defect and the entity handle in
        /// hex.
        /// </summary>
        private readonly IDiagnosticOutputWriter _output;
        /// <summary>
        /// Handles of polylines already cleaned. A polyline can be reached both as a hatch boundary
        /// object and as a model entity. The second visit returns early and only reports whether
        /// the first visit marked it.
        /// </summary>
        private readonly HashSet<ulong> _visitedPolylines;

        /// <summary>
        /// Public instances write diagnostics to a new DebugWriter. Only the static
        /// CleanInvalidEntites overloads accept another writer.
        /// </summary>
        public DxfCleaner(ApproximateComparer apx) : this(apx, new DebugWriter()) { }

        private DxfCleaner(ApproximateComparer apx, IDiagnosticOutputWriter output) {
            _apx = apx;
            _output = output;
            _visitedPolylines = new HashSet<ulong>();
            MarkedForDeletion = new List<DxfEntity>();
        }

        /// <summary>
        /// Default is <c>true</c>
        /// </summary>
        public bool Ignore3rdDimension { get; set; } = true;

        /// <summary>
        /// Entities that should be deleted from the enclosing collection.
        /// </summary>
        public List<DxfEntity> MarkedForDeletion { get; }
        /// <summary>
        /// Was the last visited entity valid?
        /// </summary>
        public bool LastVisitedEntityIsValid { get; private set; }
        /// <summary>
        /// Sticky flag: any removal or modification sets it and nothing resets it, so it covers
        /// every entity this instance has visited.
        /// </summary>
        public bool ChangedAnything { get; private set; }
        public bool AutoClosePolylines { get; set; }

        public override void Visit(DxfLine line) {
            LastVisitedEntityIsValid = true;
            // With Ignore3rdDimension, endpoints that differ only in Z, such as (1,2,0) and
            // (1,2,5), count as zero length. The 3D comparison after || is always tried as well,
            // so coincident points are caught either way.
            if ((Ignore3rdDimension && _apx.Equals(Dxf2MathConverter.ToVect2(line.Start), Dxf2MathConverter.ToVect2(line.End))) ||
                Point3D.AreApproxEqual(line.Start, line.End, _apx.Eps)) {
                _output.WriteLine(String.Format("\tZero length DxfLine [{0:X}]: {1} -> {2}", line.Handle, line.Start, line.End));
                // Only marked here; the entity stays in the model until the static entry point
                // removes the marked list.
                MarkedForDeletion.Add(line);
                ChangedAnything = true;
                LastVisitedEntityIsValid = false;
            }
        }

        public override void Visit(DxfCircle circle) {
            LastVisitedEntityIsValid = true;
            // A radius that is zero within the comparer's tolerance makes the circle marked for
            // deletion.
            if (_apx.IsZero(circle.Radius)) {
                _output.WriteLine(String.Format("\tZero radius circle [{0:X}]: Origo = {1}", circle.Handle, circle.Center));
                MarkedForDeletion.Add(circle);
                ChangedAnything = true;
                LastVisitedEntityIsValid = false;
            }
        }

        /// <summary>
        /// Each boundary path is tried in turn as a polyline path, then as boundary objects, then
        /// as a list of edges. The first form that still has usable content after cleaning keeps
        /// the path, and continue skips the later forms. The hatch itself is marked only once no
        /// path remains.
        /// </summary>
        public override void Visit(DxfHatch hatch) {
            LastVisitedEntityIsValid = true;
            for (int i = 0; i < hatch.BoundaryPaths.Count; i++) {
                DxfHatch.BoundaryPath bPath = hatch.BoundaryPaths[i];
                // The style changes only while at least one path is being visited; a hatch with no
                // paths keeps Outer.
                if (hatch.HatchStyle == HatchStyle.Outer) {
                    hatch.HatchStyle = HatchStyle.Normal;
                }
                if (bPath.IsPolyline) {
                    List<DxfHatch.BoundaryPath.Polyline.Vertex> vertices = bPath.PolylineData.Vertices;
                    if (vertices.Count > 0) {
                        for (int j = 0; j < vertices.Count; j++) {
                            DxfHatch.BoundaryPath.Polyline.Vertex current = vertices[j];
                            // The index wraps with modulo, treating the boundary as closed, so the
                            // last vertex is also compared with the first.
                            DxfHatch.BoundaryPath.Polyline.Vertex next = vertices[(j + 1) % vertices.Count];
                            // Coincident neighbours: a zero bulge means a zero-length straight
                            // segment, and a nonzero bulge means an arc from a point back to
                            // itself. In both cases current is removed, and j-- re-examines the
                            // vertex that moved into slot j.
                            if (AreVerticesEqual(current.Position, next.Position)) {
                                if (_apx.IsZero(current.Bulge)) {
                                    _output.WriteLine(String.Format("\tZero segment in hatch boundary polyline [{0:X}]: {1} -> {2}", hatch.Handle, current, next));
                                } else {
                                    _output.WriteLine(String.Format("\tFull circular arc in hatch boundary polyline [{0:X}]: {1} -> {2}", hatch.Handle, current, next));
                                }
                                vertices.RemoveAt(j);
                                j--;
                                ChangedAnything = true;
                            } else {
                                // The line through current and next is the reference for the
                                // collinearity test. It is not rebuilt as next advances; only
                                // vertices lying on it are removed before next moves on.
                                Line2 line = Line2.From2Points(Dxf2MathConverter.ToVect2(current.Position), Dxf2MathConverter.ToVect2(next.Position));
                                DxfHatch.BoundaryPath.Polyline.Vertex nextNext = vertices[(j + 2) % vertices.Count];
                                // Consumes following vertices that lie on the current segment's
                                // line. Example: for (0,0),(1,0),(2,0),(3,1) at j=0, (2,0) lies on
                                // y=0 and both bulges are zero, so (1,0) is removed. Next then
                                // becomes (2,0), (3,1) is off the line, and the loop breaks.
                                while (vertices.Count > 2 && j < vertices.Count) {
                                    if (AreVerticesEqual(current.Position, next.Position)) {
                                        if (_apx.IsZero(current.Bulge)) {
                                            _output.WriteLine(String.Format("\tZero segment in hatch boundary polyline [{0:X}]: {1} -> {2}", hatch.Handle, current, next));
                                        } else {
                                            _output.WriteLine(String.Format("\tFull circular arc in hatch boundary polyline [{0:X}]: {1} -> {2}", hatch.Handle, current, next));
                                        }
                                        current = next;
                                        vertices.RemoveAt(j);
                                    } else {
                                        if (line.ContainsPoint(Dxf2MathConverter.ToVect2(nextNext.Position))) {
                                            // A point on the line is dropped only if it repeats a
                                            // neighbour or both segments are straight. Where a
                                            // bulge is present, the middle vertex shapes an arc
                                            // and stays.
                                            if (AreVerticesEqual(next.Position, nextNext.Position) || AreVerticesEqual(current.Position, nextNext.Position) ||
                                                (_apx.IsZero(current.Bulge) && _apx.IsZero(next.Bulge))) {
                                                _output.WriteLine(String.Format("\tCollinear vertices in in hatch boundary polyline [{0:X}]: {1} -> {2} -> {3}", hatch.Handle, current, next, nextNext));
                                                // Modulo keeps the index valid when j is the last
                                                // slot and next is vertex 0.
                                                vertices.RemoveAt((j + 1) % vertices.Count);
                                            } else {
                                                break;
                                            }
                                        } else {
                                            break;
                                        }
                                    }
                                    next = nextNext;
                                    // After a removal the following vertices have shifted, so (j +
                                    // 2) again addresses the vertex after the new next.
                                    nextNext = vertices[(j + 2) % vertices.Count];
                                    // Reached only after a removal; every break leaves the flag
                                    // untouched.
                                    ChangedAnything = true;
                                }
                            }
                        }
                        // Set even when cleaning left one vertex or none; the checks below decide
                        // whether the path survives.
                        bPath.PolylineData.Closed = true;
                    }
                    if (vertices.Count > 1) {
                        // Check if first and last vertex share the same position
                        DxfHatch.BoundaryPath.Polyline.Vertex first = vertices[0], last = vertices[vertices.Count - 1];
                        // Cleaning can leave first and last vertices coincident, which duplicates
                        // the closing point, so the first one is dropped.
                        if (AreVerticesEqual(first.Position, last.Position)) {
                            if (_apx.IsZero(first.Bulge)) {
                                _output.WriteLine(String.Format("\tZero segment (due to cleaning) in hatch boundary polyline [{0:X}]: {1} -> {2}", hatch.Handle, first, last));
                            } else {
                                _output.WriteLine(String.Format("\tFull circular arc (due to cleaning) in hatch boundary polyline [{0:X}]: {1} -> {2}", hatch.Handle, first, last));
                            }
                            vertices.RemoveAt(0);
                            ChangedAnything = true;
                        }
                    }
                    // More than two vertices form a usable closed boundary, so the path is kept
                    // and its objects and edges are skipped. Smaller polyline paths fall through
                    // to the checks below.
                    if (vertices.Count > 2) {
                        continue;
                    }
                }
                if (bPath.BoundaryObjects.Count > 0) {
                    for (int j = 0; j < bPath.BoundaryObjects.Count; j++) {
                        DxfEntity entity = bPath.BoundaryObjects[j];
                        DxfPolyline2D polyline2D = entity as DxfPolyline2D;
                        if (polyline2D != null) {
                            // Accept dispatches to the polyline Visit overloads, which store their
                            // verdict in LastVisitedEntityIsValid. A polyline already visited only
                            // reports whether it was marked.
                            polyline2D.Accept(this);
                        } else {
                            DxfLwPolyline lwPolyline = entity as DxfLwPolyline;
                            if (lwPolyline != null) {
                                lwPolyline.Accept(this);
                            }
                        }
                        // The flag is read straight after the dispatch. Removing the object shifts
                        // later ones down, and j-- keeps the index on that slot.
                        if (!LastVisitedEntityIsValid) {
                            bPath.BoundaryObjects.RemoveAt(j);
                            j--;
                            ChangedAnything = true;
                        }
                    }
                    // A path that still has boundary objects is kept as it is.
                    if (bPath.BoundaryObjects.Count > 0) {
                        continue;
                    }
                }
                PolylineEdgeCleaner pec = new PolylineEdgeCleaner(_output, _apx.Eps);
                // Clean stands left of || so it runs even when ChangedAnything is already true.
                ChangedAnything = pec.Clean(bPath.Edges) || ChangedAnything;
                // A path of straight edges needs at least three edges left after cleaning, while
                // a single full arc or two edges with an arc can close a boundary. Otherwise it is
                // removed, and i-- re-visits the slot that shifted down.
                if (bPath.Edges.Count < 3 && bPath.Edges.All(e => e is DxfHatch.BoundaryPath.LineEdge)) {
                    // An empty edge list also satisfies All, so a path left with nothing at all is
                    // removed here as well.
                    hatch.BoundaryPaths.RemoveAt(i);
                    i--;
                    ChangedAnything = true;
                }
            }
            // Marked only after every boundary path was removed.
            if (hatch.BoundaryPaths.Count < 1) {
                MarkedForDeletion.Add(hatch);
                LastVisitedEntityIsValid = false;
                ChangedAnything = true;
            }
        }

        public override void Visit(DxfPolyline2D polyline) {
            // A polyline marked earlier reports false at once, which lets a hatch caller drop it
            // from its boundary objects.
            LastVisitedEntityIsValid = !MarkedForDeletion.Contains(polyline);
            if (_visitedPolylines.Contains(polyline.Handle) || !LastVisitedEntityIsValid) {
                return;
            } else {
                _visitedPolylines.Add(polyline.Handle);
            }
            LastVisitedEntityIsValid = true;
            DxfVertex2DCollection vertices = polyline.Vertices;
            if (vertices.Count > 1) {
                // Matching first and last positions mean the outline is geometrically closed.
                // Setting Closed lets the wrap-around checks below treat the last-to-first segment
                // like any other, so the duplicate end vertex can be removed as a zero segment.
                if (Point2D.AreApproxEqual(vertices[0].Position, vertices[vertices.Count - 1].Position, _apx.Eps)) {
                    polyline.Closed = true;
                }
                for (int i = 0; i < vertices.Count; i++) {
                    DxfVertex2D current = vertices[i];
                    DxfVertex2D next = vertices[(i + 1) % vertices.Count];
                    if (AreVerticesEqual(current.Position, next.Position)) {
                        if (_apx.IsZero(current.Bulge)) {
                            _output.WriteLine(String.Format("\tZero segment in DxfPolyline2D [{0:X}]: {1} -> {2}", polyline.Handle, vertices[i], next));
                        } else {
                            _output.WriteLine(String.Format("\tFull circular arc in DxfPolyline2D [{0:X}]: {1} -> {2}", polyline.Handle, vertices[i], next));
                        }
                        vertices.RemoveAt(i);
                        i--;
                        ChangedAnything = true;
                    } else {
                        // An open polyline has no vertex after the second-to-last one's neighbour
                        // to test for collinearity. Once i reaches count - 2, the scan ends
                        // instead of wrapping to vertex 0.
                        if (!polyline.Closed && i >= vertices.Count - 2) {
                            break;
                        }
                        Line2 line = Line2.From2Points(Dxf2MathConverter.ToVect2(current.Position),
                                                      Dxf2MathConverter.ToVect2(next.Position));
                        DxfVertex2D nextNext = vertices[(i + 2) % vertices.Count];
                        while (vertices.Count > 2) {
                            // Bounds stop open polylines from pairing their last vertex with the
                            // first. Coincident removal is allowed while i < count - 1 when open,
                            // or i < count when closed.
                            if (i < (polyline.Closed ? vertices.Count : vertices.Count - 1) && AreVerticesEqual(current.Position, next.Position)) {
                                if (_apx.IsZero(current.Bulge)) {
                                    _output.WriteLine(String.Format("\tZero segment in DxfPolyline2D [{0:X}]: {1} -> {2}", polyline.Handle, current, next));
                                } else {
                                    _output.WriteLine(String.Format("\tFull circular arc in DxfPolyline2D [{0:X}]: {1} -> {2}", polyline.Handle, current, next));
                                }
                                current = next;
                                vertices.RemoveAt(i);
                            } else {
                                // For open polylines the triple i, i+1, i+2 must lie inside the
                                // list. Example: with 4 vertices, i=1 tests vertices 1, 2 and 3,
                                // and i=2 stops. Closed polylines wrap, so any i in range is
                                // accepted.
                                if (i >= (polyline.Closed ? vertices.Count : vertices.Count - 2)) {
                                    break;
                                }
                                if (line.ContainsPoint(Dxf2MathConverter.ToVect2(nextNext.Position))) {
                                    if (AreVerticesEqual(next.Position, nextNext.Position) || AreVerticesEqual(current.Position, nextNext.Position) ||
                                        (_apx.IsZero(current.Bulge) && _apx.IsZero(next.Bulge))) {
                                        _output.WriteLine(String.Format("\tCollinear vertices in DxfPolyline2D [{0:X}]: {1} -> {2} -> {3}", polyline.Handle, current, next, nextNext));
                                        // Modulo handles the closed case where next is vertex 0.
                                        vertices.RemoveAt((i + 1) % vertices.Count);
                                    } else {
                                        break;
                                    }
                                } else {
                                    break;
                                }
                            }
                            next = nextNext;
                            nextNext = vertices[(i + 2) % vertices.Count];
                            ChangedAnything = true;
                        }
                    }
                }
                if (vertices.Count > 1) {
                    // Check if first and last vertex share the same position
                    DxfVertex2D first = vertices[0], last = vertices[vertices.Count - 1];
                    // The same duplicate-closing-point check as for hatch paths, applied after
                    // cleaning.
                    if (AreVerticesEqual(first.Position, last.Position)) {
                        if (_apx.IsZero(first.Bulge)) {
                            _output.WriteLine(String.Format("\tZero segment (due to cleaning) in DxfPolyline2D [{0:X}]: {1} -> {2}", polyline.Handle, first, last));
                        } else {
                            _output.WriteLine(String.Format("\tFull circular (due to cleaning) arc in DxfPolyline2D [{0:X}]: {1} -> {2}", polyline.Handle, first, last));
                        }
                        vertices.RemoveAt(0);
                        ChangedAnything = true;
                    }
                }
            } else {
                // With one vertex or none there is no segment to keep.
                MarkedForDeletion.Add(polyline);
                LastVisitedEntityIsValid = false;
                ChangedAnything = true;
            }
            // A closed shape needs at least three vertices. With fewer, the flag is cleared so the
            // remainder stays an open line.
            if (polyline.Closed && vertices.Count < 3) {
                polyline.Closed = false;
            }
            // Cleaning can reduce a polyline below two vertices, leaving nothing drawable.
            if (vertices.Count < 2) {
                MarkedForDeletion.Add(polyline);
                LastVisitedEntityIsValid = false;
                ChangedAnything = true;
            }
        }

        /// <summary>
        /// Same procedure as the DxfPolyline2D visit, applied to lightweight polyline vertices and
        /// sharing the same handle set. When the polyline was not marked earlier, the flag set on
        /// the first line stays true unless the checks below clear it.
        /// </summary>
        public override void Visit(DxfLwPolyline polyline) {
            LastVisitedEntityIsValid = !MarkedForDeletion.Contains(polyline);
            if (_visitedPolylines.Contains(polyline.Handle) || !LastVisitedEntityIsValid) {
                return;
            } else {
                _visitedPolylines.Add(polyline.Handle);
            }
            DxfLwPolyline.VertexCollection vertices = polyline.Vertices;
            if (vertices.Count > 1) {
                // Coincident ends set Closed, which lets the scan pair the last vertex with the
                // first.
                if (Point2D.AreApproxEqual(
                    vertices[0].Position,
                    vertices[vertices.Count - 1].Position, _apx.Eps)) {
                    polyline.Closed = true;
                }
                for (int i = 0; i < vertices.Count; i++) {
                    DxfLwPolyline.Vertex current = vertices[i];
                    DxfLwPolyline.Vertex next = vertices[(i + 1) % vertices.Count];
                    if (AreVerticesEqual(current.Position, next.Position)) {
                        if (_apx.IsZero(current.Bulge)) {
                            _output.WriteLine(String.Format("\tZero segment in DxfLwPolyline [{0:X}]: {1} -> {2}", polyline.Handle, vertices[i], next));
                        } else {
                            _output.WriteLine(String.Format("\tFull circular arc in DxfLwPolyline [{0:X}]: {1} -> {2}", polyline.Handle, vertices[i], next));
                        }
                        vertices.RemoveAt(i);
                        i--;
                        ChangedAnything = true;
                    } else {
                        // An open polyline ends the scan at count - 2, because no vertex follows
                        // next without wrapping to the start.
                        if (!polyline.Closed && i >= vertices.Count - 2) {
                            break;
                        }
                        Line2 line = Line2.From2Points(Dxf2MathConverter.ToVect2(current.Position), Dxf2MathConverter.ToVect2(next.Position));
                        DxfLwPolyline.Vertex nextNext = vertices[(i + 2) % vertices.Count];
                        while (vertices.Count > 2) {
                            // Removal of coincident vertices is bounded so open polylines never
                            // compare their last vertex with their first.
                            if (i < (polyline.Closed ? vertices.Count : vertices.Count - 1) && AreVerticesEqual(current.Position, next.Position)) {
                                if (_apx.IsZero(current.Bulge)) {
                                    _output.WriteLine(String.Format("\tZero segment in DxfLwPolyline [{0:X}]: {1} -> {2}", polyline.Handle, current, next));
                                } else {
                                    _output.WriteLine(String.Format("\tFull circular arc in DxfLwPolyline [{0:X}]: {1} -> {2}", polyline.Handle, current, next));
                                }
                                current = next;
                                vertices.RemoveAt(i);
                            } else {
                                // Collinearity needs nextNext inside the list for open polylines,
                                // i.e. i + 2 ≤ count - 1.
                                if (i >= (polyline.Closed ? vertices.Count : vertices.Count - 2)) {
                                    break;
                                }
                                if (line.ContainsPoint(Dxf2MathConverter.ToVect2(nextNext.Position))) {
                                    if (AreVerticesEqual(next.Position, nextNext.Position) || AreVerticesEqual(current.Position, nextNext.Position) ||
                                        (_apx.IsZero(current.Bulge) && _apx.IsZero(next.Bulge))) {
                                        _output.WriteLine(String.Format("\tCollinear vertices in DxfLwPolyline [{0:X}]: {1} -> {2} -> {3}", polyline.Handle, current, next, nextNext));
                                        // Modulo keeps the index valid when next wraps to vertex
                                        // 0.
                                        vertices.RemoveAt((i + 1) % vertices.Count);
                                    } else {
                                        break;
                                    }
                                } else {
                                    break;
                                }
                            }
                            next = nextNext;
                            nextNext = vertices[(i + 2) % vertices.Count];
                            ChangedAnything = true;
                        }
                    }
                }
                if (vertices.Count > 1) {
                    // Check if first and last vertex share the same position
                    DxfLwPolyline.Vertex first = vertices[0], last = vertices[vertices.Count - 1];
                    // Drops a duplicate closing point that cleaning can leave behind.
                    if (AreVerticesEqual(first.Position, last.Position)) {
                        if (_apx.IsZero(first.Bulge)) {
                            _output.WriteLine(String.Format("\tZero segment (due to cleaning) in DxfLwPolyline [{0:X}]: {1} -> {2}", polyline.Handle, first, last));
                        } else {
                            _output.WriteLine(String.Format("\tFull circular (due to cleaning) arc in DxfLwPolyline [{0:X}]: {1} -> {2}", polyline.Handle, first, last));
                        }
                        vertices.RemoveAt(0);
                        ChangedAnything = true;
                    }
                }
            } else {
                MarkedForDeletion.Add(polyline);
                LastVisitedEntityIsValid = false;
                ChangedAnything = true;
            }
            // Fewer than three vertices cannot enclose an area, so Closed is cleared.
            if (polyline.Closed && vertices.Count < 3) {
                polyline.Closed = false;
            }
            // Fewer than two vertices leaves no segment, so the polyline is marked.
            if (vertices.Count < 2) {
                MarkedForDeletion.Add(polyline);
                LastVisitedEntityIsValid = false;
                ChangedAnything = true;
            }
        }

        public static bool CleanInvalidEntites(DxfModel model) {
            // Sends diagnostics to a new DebugWriter.
            return CleanInvalidEntites(model, new DebugWriter());
        }

        public static bool CleanInvalidEntites(DxfModel model, IDiagnosticOutputWriter output) {
            // The tolerance is widened to a hundred times the default epsilon, so points this
            // close are treated as coincident.
            ApproximateComparer apx = new ApproximateComparer(ApproximateComparer.Default.Eps * 100);
            return CleanInvalidEntites(model, output, ref apx);
        }

        /// <summary>
        /// Visits each model entity once with a fresh visitor, then deletes what it marked. Returns
        /// true if any entity was removed or changed.
        /// </summary>
        public static bool CleanInvalidEntites(DxfModel model, IDiagnosticOutputWriter output, ref ApproximateComparer apx) {
            DxfCleaner visitor = new DxfCleaner(apx, output);
            foreach (DxfEntity entity in model.Entities) {
                // A hatch visited here may clean and mark polylines that appear later in this same
                // loop. Those later visits then return at once through the handle set.
                entity.Accept(visitor);
            }
            // Deleting after the walk keeps model.Entities unchanged while it is being enumerated.
            // Polylines marked from inside a hatch visit are removed here too.
            model.Entities.RemoveRange(visitor.MarkedForDeletion, true);
            return visitor.ChangedAnything;
        }

        /// <summary>
        /// Compares only X and Y, within the comparer's Eps; the vertex positions here are 2D.
        /// </summary>
        private bool AreVerticesEqual(Point2D posA, Point2D posB) {
            return Point2D.AreApproxEqual(posA, posB, _apx.Eps);
        }
    }
}
