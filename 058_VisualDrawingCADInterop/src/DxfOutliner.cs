/*
 * Entity visitor that replaces hatches with closed lightweight polylines tracing their boundaries,
 * descending into block inserts. Changes are queued rather than applied during the walk, so no
 * collection is modified while it is being enumerated. Each entity collection gets a stack entry:
 * the root at construction, and each block while its insert is visited. Block changes are applied
 * when the insert visit ends, and root changes only when Dispose runs.
 */
using System;
using System.Collections.Generic;
using Welnevan.MathF.Extrusion;
using WW.Cad.Drawing;
using WW.Cad.Model.Entities;

namespace VisualDrawing.CADInterop
{
    public class DxfOutliner : BasicEntityVisitor, IDisposable
    {
        public DxfEntityFilter Filter { get; }

        /// <summary>
        /// The root entry is pushed first, and it is the last one Dispose pops.
        /// </summary>
        public DxfOutliner(DxfEntityCollection entities, DxfEntityFilter filter = DxfEntityFilter.Hatch)
        {
            Filter = filter;

            _stack.Push(new StackEntry(entities));
        }

        private readonly Stack<StackEntry> _stack = new Stack<StackEntry>();

        private static readonly TransformConfig TransformConfig = new TransformConfig();

        public override void Visit(DxfHatch hatch)
        {
            // Without the Hatch flag, hatches are left untouched and nothing is queued.
            if (!Filter.HasFlag(DxfEntityFilter.Hatch)) //deactivated

                return;

            // The top entry belongs to the collection that holds this hatch, either the root or
            // the block being visited.
            var stackE = _stack.Peek();

            foreach (var boundaryPath in hatch.BoundaryPaths)
            {
                if (boundaryPath.IsPolyline)
                {
                    var polyline = new DxfLwPolyline
                    {
                        Layer = hatch.Layer,
                        Color = hatch.Color,
                        LineType = hatch.LineType,
                        LineWeight = hatch.LineWeight,
                        Closed = true
                    };

                    foreach (var vertex in boundaryPath.PolylineData.Vertices)
                    {
                        // Polyline-type boundaries already carry positions and bulges, so they are
                        // copied over directly.
                        polyline.Vertices.Add(new DxfLwPolyline.Vertex(vertex.Position, vertex.Bulge));
                    }
                    // Boundary data is in the hatch's own coordinates; applying its transform
                    // places the outline where the hatch is drawn.
                    polyline.TransformMe(TransformConfig, hatch.Transform);

                    stackE.ToAdd.Add(polyline);
                }
                else if (boundaryPath.BoundaryObjects.Count > 0)
                {
                    // Associative boundary entities already sit in the drawing and stay there as
                    // the outline, so nothing is queued for them.
                }
                else
                {
                    var polyline = new DxfLwPolyline
                    {
                        Layer = hatch.Layer,
                        Color = hatch.Color,
                        LineType = hatch.LineType,
                        LineWeight = hatch.LineWeight,
                        Closed = true
                    };

                    // Edge-type boundaries are rebuilt edge by edge; fewer than 2 edges makes the
                    // collector throw.
                    var vertexCollector = new DxfEdgeCollector(polyline, boundaryPath.Edges.Count);
                    foreach (var edge in boundaryPath.Edges)
                    {
                        edge.Accept(vertexCollector);
                    }
                    polyline.TransformMe(TransformConfig, hatch.Transform);

                    stackE.ToAdd.Add(polyline);
                }
            }

            // The hatch is queued for removal even when its boundary is associative and no outline
            // was queued.
            stackE.ToRemove.Add(hatch);
        }

        public override void Visit(DxfInsert insert)
        {
            // Block entities get their own entry so that hatches inside the block are replaced in
            // the block itself.
            _stack.Push(new StackEntry(insert.Block.Entities));

            foreach (var entity in insert.Block.Entities)
            {
                entity.Accept(this);
            }

            // Applying after the loop keeps the block collection unchanged while it is enumerated.
            _stack.Pop().Apply();
        }

        public void Dispose()
        {
            // Flushes any entries still open, ending with the root; until this runs, top-level
            // hatches are still present.
            while (_stack.Count > 0)
                _stack.Pop().Apply();
        }

        private class StackEntry
        {
            private readonly DxfEntityCollection _entities;
            public readonly List<DxfEntity> ToAdd = new List<DxfEntity>();
            public readonly List<DxfEntity> ToRemove = new List<DxfEntity>();

            public StackEntry(DxfEntityCollection entities)
            {
                _entities = entities;
            }

            /// <summary>
            /// Removals run before additions, so the new outlines are never affected by the removal
            /// pass.
            /// </summary>
            public void Apply()
            {
                foreach (var old in ToRemove)
                    _entities.Remove(old);
                _entities.AddRange(ToAdd);
            }
        }
    }
}
