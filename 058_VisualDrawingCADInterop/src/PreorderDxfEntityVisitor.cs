/*
 * Walks DXF entities, calling the subclass's VisitEntity hook on each one before descending into
 * what it contains, so a container is handled before its parts. Most Visit methods only call the
 * hook. Inserts, mesh faces, meshes and polylines also pass the visitor on to their block's
 * entities, corner vertices, faces, vertices, approximation points or control points. A set of
 * visited blocks, compared by reference, means each block's contents are walked once, until Reset
 * clears the set. Visit(DxfHatch) is virtual so a subclass can handle hatches differently.
 */
using System.Collections.Generic;
using Welnevan.Utils;
using WW.Cad.Model.Entities;
using WW.Cad.Model.InventorDrawing;
using WW.Cad.Model.Tables;

namespace VisualDrawing.CADInterop
{
    public abstract class PreorderDxfEntityVisitor : IEntityVisitor
    {
        /// <summary>
        /// Called for each entity reached, always before any of its children.
        /// </summary>
        protected abstract void VisitEntity(DxfEntity entity);

        /// <summary>
        /// Reference comparison keeps two distinct block objects apart even if they compare equal.
        /// The set lasts across walks, so a block seen in one walk is not descended into by a later
        /// one.
        /// </summary>
        private readonly HashSet<DxfBlock> _visitedBlocks =
            new HashSet<DxfBlock>(new ReferenceEqualityComparer<DxfBlock>());

        public void Reset()
        {
            // Call this before walking another drawing, or the same one again; otherwise blocks
            // already seen are skipped.
            _visitedBlocks.Clear();
        }

        public void Visit(Dxf3DFace face)
        {
            VisitEntity(face);
        }

        public void Visit(Dxf3DSolid solid)
        {
            VisitEntity(solid);
        }

        public void Visit(DxfArc arc)
        {
            VisitEntity(arc);
        }

        public void Visit(DxfAttribute attribute)
        {
            VisitEntity(attribute);
        }

        public void Visit(DxfAttributeDefinition attributeDefinition)
        {
            VisitEntity(attributeDefinition);
        }

        public void Visit(DxfCircle circle)
        {
            VisitEntity(circle);
        }

        public void Visit(DxfDimension.Arc dimension)
        {
            VisitEntity(dimension);
        }

        public void Visit(DxfDimension.Aligned dimension)
        {
            VisitEntity(dimension);
        }

        public void Visit(DxfDimension.Angular3Point dimension)
        {
            VisitEntity(dimension);
        }

        public void Visit(DxfDimension.Angular4Point dimension)
        {
            VisitEntity(dimension);
        }

        public void Visit(DxfDimension.Diametric dimension)
        {
            VisitEntity(dimension);
        }

        public void Visit(DxfDimension.Linear dimension)
        {
            VisitEntity(dimension);
        }

        public void Visit(DxfDimension.Ordinate dimension)
        {
            VisitEntity(dimension);
        }

        public void Visit(DxfDimension.Radial dimension)
        {
            VisitEntity(dimension);
        }

        public void Visit(DxfEllipse ellipse)
        {
            VisitEntity(ellipse);
        }

        /// <summary>
        /// The only overridable Visit; by default a hatch is treated as a leaf.
        /// </summary>
        public virtual void Visit(DxfHatch hatch)
        {
            VisitEntity(hatch);
        }

        public void Visit(DxfImage image)
        {
            VisitEntity(image);
        }

        public void Visit(DxfProxyEntity proxyEntity)
        {
            VisitEntity(proxyEntity);
        }

        public void Visit(DxfWipeout image)
        {
            VisitEntity(image);
        }

        public void Visit(DxfInsert insert)
        {
            VisitEntity(insert);
            // The insert itself always reaches VisitEntity, but its block's entities are walked
            // only for the first insert of that block. This also ends recursion through a block
            // that inserts itself, directly or through other blocks.
            if (_visitedBlocks.Add(insert.Block))
            {
                foreach (DxfEntity entity in insert.Block.Entities)
                {
                    entity.Accept(this);
                }
            }
        }

        /// <summary>
        /// Not descended into; only the reference itself reaches VisitEntity.
        /// </summary>
        public void Visit(DxfIDBlockReference insert)
        {
            VisitEntity(insert);
        }

        public void Visit(DxfLeader leader)
        {
            VisitEntity(leader);
        }

        public void Visit(DxfLine line)
        {
            VisitEntity(line);
        }

        public void Visit(DxfLwPolyline polyline)
        {
            VisitEntity(polyline);
        }

        public void Visit(DxfMeshFace meshFace)
        {
            VisitEntity(meshFace);
            // Each corner's vertex is visited as a child of the face.
            foreach (var corner in meshFace.Corners)
            {
                corner.Vertex.Accept(this);
            }
        }

        public void Visit(DxfMLeader mleader)
        {
            VisitEntity(mleader);
        }

        public void Visit(DxfMLine mline)
        {
            VisitEntity(mline);
        }

        public void Visit(DxfMText mtext)
        {
            VisitEntity(mtext);
        }

        public void Visit(DxfPoint point)
        {
            VisitEntity(point);
        }

        public void Visit(DxfPolyfaceMesh mesh)
        {
            VisitEntity(mesh);
            // Faces are walked first, then the vertex list. A vertex that is also a face corner
            // reaches VisitEntity once through the face and again through the list.
            foreach (DxfMeshFace face in mesh.Faces)
            {
                face.Accept(this);
            }
            foreach (DxfVertex3D vertex in mesh.Vertices)
            {
                vertex.Accept(this);
            }
        }

        public void Visit(DxfPolygonMesh mesh)
        {
            VisitEntity(mesh);
            // Vertices are walked in list order after the mesh itself.
            foreach (DxfVertex3D vertex in mesh.Vertices)
            {
                vertex.Accept(this);
            }
        }

        public void Visit(DxfPolygonSplineMesh mesh)
        {
            VisitEntity(mesh);
            // Approximation points come before control points; the 2D and 3D spline polylines use
            // the same order.
            foreach (DxfVertex3D vertex in mesh.ApproximationPoints)
            {
                vertex.Accept(this);
            }
            foreach (DxfVertex3D vertex in mesh.ControlPoints)
            {
                vertex.Accept(this);
            }
        }

        public void Visit(DxfPolyline2D polyline)
        {
            VisitEntity(polyline);
            // Each vertex gets its own VisitEntity call, so a subclass that sets properties
            // reaches the polyline and every vertex.
            foreach (DxfVertex2D vertex in polyline.Vertices)
            {
                vertex.Accept(this);
            }
        }

        public void Visit(DxfPolyline2DSpline polyline)
        {
            VisitEntity(polyline);
            foreach (DxfVertex2D vertex in polyline.ApproximationPoints)
            {
                vertex.Accept(this);
            }
            foreach (DxfVertex2D vertex in polyline.ControlPoints)
            {
                vertex.Accept(this);
            }
        }

        public void Visit(DxfPolyline3D polyline)
        {
            VisitEntity(polyline);
            // Same walk as the 2D polyline, over 3D vertices.
            foreach (DxfVertex3D vertex in polyline.Vertices)
            {
                vertex.Accept(this);
            }
        }

        public void Visit(DxfPolyline3DSpline polyline)
        {
            VisitEntity(polyline);
            foreach (DxfVertex3D vertex in polyline.ApproximationPoints)
            {
                vertex.Accept(this);
            }
            foreach (DxfVertex3D vertex in polyline.ControlPoints)
            {
                vertex.Accept(this);
            }
        }

        public void Visit(DxfRay ray)
        {
            VisitEntity(ray);
        }

        public void Visit(DxfShape shape)
        {
            VisitEntity(shape);
        }

        public void Visit(DxfRegion region)
        {
            VisitEntity(region);
        }

        public void Visit(DxfBody body)
        {
            VisitEntity(body);
        }

        public void Visit(DxfSequenceEnd sequenceEnd)
        {
            VisitEntity(sequenceEnd);
        }

        public void Visit(DxfSolid solid)
        {
            VisitEntity(solid);
        }

        public void Visit(DxfSpline spline)
        {
            VisitEntity(spline);
        }

        public void Visit(DxfTable table)
        {
            VisitEntity(table);
        }

        public void Visit(DxfText text)
        {
            VisitEntity(text);
        }

        public void Visit(DxfTolerance tolerance)
        {
            VisitEntity(tolerance);
        }

        public void Visit(DxfVertex2D vertex)
        {
            // Vertices are leaves, reached either directly or as children of polylines, meshes and
            // faces.
            VisitEntity(vertex);
        }

        public void Visit(DxfVertex3D vertex)
        {
            VisitEntity(vertex);
        }

        public void Visit(DxfViewport viewport)
        {
            VisitEntity(viewport);
        }

        public void Visit(DxfXLine xline)
        {
            VisitEntity(xline);
        }

        public void Visit(DxfOle ole)
        {
            VisitEntity(ole);
        }
    }
}
