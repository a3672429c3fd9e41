/*
 * Sorts the faces of a building-block wireframe into walls, roofs and horizontal roofs, and sorts
 * a roof's edges into gutters, ridges, verticals, bottom edges and top edges. Each edge test first
 * maps the face's edges into the face's own frame through InverseTransform, then works on their x
 * and y there. IsBottomEdge and IsTopEdge decide by IntersectionCount, which casts a ray upward
 * from a random point on the edge and counts the other edges it crosses.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization.Attributes;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks {
    public class BuildingBlockWireframeFace : WireframeFace {
        /// <summary>
        /// IsBottomEdge and IsTopEdge use the wider tolerance to reject edges with almost no x
        /// extent. The narrower one tests horizontality, and also zero x extent inside
        /// IntersectionCount.
        /// </summary>
        private static ApproximateComparer ComparerWithLargeEps = new ApproximateComparer(0.01);
        private static ApproximateComparer ComparerWithNotSoLargeEps = new ApproximateComparer(0.001);

        public bool IsWall {
            get {return base.IsVertical;}
        }

        /// <summary>
        /// Sloped faces and flat tops both count as roofs.
        /// </summary>
        public bool IsRoof {
            get {return ! this.IsWall && ! this.LiesOnGround;}
        }

        public bool IsHorizontalRoof {
            get {return this.IsRoof && this.IsHorizontal;}
        }

        public bool IsBackFace {
            get {
                if(!this.IsVertical)
                    return false;
                foreach(WireframeEdge wfEdge in this.EdgesVisible) {
                    WireframeFace anotherFace = wfEdge.AnotherFace(this);
                    if(anotherFace == null)
                        continue;
                    // Applies only to vertical faces. The face counts as a back face when a
                    // neighbour with an upward normal meets it at an inner angle below a right
                    // angle. The 1e-5 margins keep exact right angles and level normals from
                    // counting.
                    if(wfEdge.Category.InnerEnclosingAngle < System.Math.PI/2 - 1e-5 &&
                            anotherFace.Normal.z > 1e-5) {
                        return true;
                    }
                }
                return false;
            }
        }

        public IEnumerable<BuildingBlockWireframeEdge> Gutters {
            get {
                // Each roof edge list is empty for a face that is not a roof. A gutter is a bottom
                // edge that is level in the face's frame; a ridge is the matching top edge.
                if(this.IsRoof)
                    foreach(BuildingBlockWireframeEdge wfEdge in this.mEdges)
                        if(wfEdge.GetTransformedEdge2(this.InverseTransform).IsHorizontal(ref ComparerWithNotSoLargeEps) && this.IsBottomEdge(wfEdge))
                            yield return wfEdge;
            }
        }

        public IEnumerable<BuildingBlockWireframeEdge> Ridges {
            get {
                if(this.IsRoof)
                    foreach(BuildingBlockWireframeEdge wfEdge in this.mEdges)
                        if(wfEdge.GetTransformedEdge2(this.InverseTransform).IsHorizontal(ref ComparerWithNotSoLargeEps) && this.IsTopEdge(wfEdge))
                            yield return wfEdge;
            }
        }

        public IEnumerable<BuildingBlockWireframeEdge> RoofVerticals {
            get {
                if(this.IsRoof)
                    foreach(BuildingBlockWireframeEdge wfEdge in this.mEdges)
                        if(wfEdge.GetTransformedEdge2(this.InverseTransform).IsVertical())
                            yield return wfEdge;
            }
        }

        public IEnumerable<BuildingBlockWireframeEdge> RoofBottomEdges {
            get {
                if(this.IsRoof)
                    foreach(BuildingBlockWireframeEdge wfEdge in this.mEdges)
                        if(this.IsBottomEdge(wfEdge))
                            yield return wfEdge;
            }
        }

        public IEnumerable<BuildingBlockWireframeEdge> RoofTopEdges {
            get {
                if(this.IsRoof)
                    foreach(BuildingBlockWireframeEdge wfEdge in this.mEdges)
                        if(this.IsTopEdge(wfEdge))
                            yield return wfEdge;
            }
        }

        public Dictionary<WireframeVertex, WireframeVertex> DirectedEdges {
            get {
                Dictionary<WireframeVertex, WireframeVertex> retVal = new Dictionary<WireframeVertex, WireframeVertex>();
                // Links each vertex to the next one, and the last vertex wraps to the first:
                // vertices A, B, C give A→B, B→C, C→A. A repeated vertex makes Add throw.
                for(int i = 0; i < mVerts.Count; i++)
                    retVal.Add(mVerts[i], mVerts[(i + 1) % mVerts.Count]);
                return retVal;
            }
        }

        protected internal BuildingBlockWireframeFace() : base() {
        }

        public BuildingBlockWireframeFace(IEnumerable<WireframeVertex> pVerts, IEnumerable<WireframeEdge> pEdges, WireframeModel pModel, IViewContext pViewContext, string pCustomId = null) : base(pVerts, pEdges, pModel, pViewContext, pCustomId) {
        }

        /// <summary>
        /// The sequence is lazy, so every enumeration transforms the edges again. The foreach cast
        /// throws if an edge is not a BuildingBlockWireframeEdge.
        /// </summary>
        public IEnumerable<LineSegment3> GetTransformedEdges() {
            foreach(BuildingBlockWireframeEdge wfEdge in this.mEdges)
                yield return wfEdge.GetTransformedEdge3(this.InverseTransform);
        }

        /// <summary>Previous transformation SHOULD BE called. Random X coord is taken on every call, so in case of side orthogonal edge method can work incorrectly.
        /// Returns -1 when the edge has no extent along X.</summary>
        private int IntersectionCount(BuildingBlockWireframeEdge wfEdge) {
            LineSegment3 edge = wfEdge.GetTransformedEdge3(this.InverseTransform);
            IEnumerable<LineSegment3> transformedEdges = this.GetTransformedEdges();

            if(ComparerWithNotSoLargeEps.IsZero(edge.End.x - edge.Start.x))
                return -1;

            int counter = 0;
            bool avoidsEndpoints = false;
            Random rnd = new Random();

            // Picks a fresh point whenever another edge has an endpoint at the point's x. A ray
            // through a vertex shared by two edges would otherwise be miscounted.
            while(! avoidsEndpoints) {
                counter = 0;
                avoidsEndpoints = true;

                double r = rnd.NextDouble();
                Vect3 v = new Vect3(edge.Start.x + r * (edge.End.x - edge.Start.x), edge.Start.y + r*(edge.End.y - edge.Start.y), 0);
                foreach(LineSegment3 lineSegm in transformedEdges) {
                    // Skips the edge itself and vertical edges, since neither crosses the ray at
                    // one height.
                    if(lineSegm.Equals(edge))
                        continue;
                    if(lineSegm.IsVertical())
                        continue;
                    if(ApproximateComparer.Default.IsZero(lineSegm.Start.x - v.x) ||
                            ApproximateComparer.Default.IsZero(lineSegm.End.x - v.x)) {
                        avoidsEndpoints = false;
                        break;
                    }
                    // Counts only segments that strictly straddle v.x and cross it above the
                    // point. Example: in a rectangle with bottom edge (0,0)-(4,0) and top edge
                    // (0,3)-(4,3), a point at x = 2 on the bottom edge meets the top edge at y =
                    // 3, so the count is 1.
                    if(lineSegm.Start.x < v.x && lineSegm.End.x > v.x || lineSegm.Start.x > v.x && lineSegm.End.x < v.x) {
                        double y = lineSegm.Start.y + (v.x - lineSegm.Start.x) * (lineSegm.End.y - lineSegm.Start.y)/(lineSegm.End.x - lineSegm.Start.x);
                        if(y > v.y)
                            counter++;
                    }
                }
            }
            return counter;
        }

        private bool IsBottomEdge(BuildingBlockWireframeEdge edge) {
            // BEWARE - MATH:
            LineSegment3 lineSegm = edge.GetTransformedEdge3(this.InverseTransform);

            if(ComparerWithLargeEps.IsZero(lineSegm.End.x - lineSegm.Start.x))
                return false;

            int intersectionCounter = IntersectionCount(edge);

            // An odd count means the face lies above the edge, as with the rectangle's bottom
            // edge, whose count is 1.
            return intersectionCounter > 0 && intersectionCounter%2 == 1;
        }

        private bool IsTopEdge(BuildingBlockWireframeEdge edge) {
            // BEWARE - MATH:
            LineSegment3 lineSegm = edge.GetTransformedEdge3(this.InverseTransform);

            if(ComparerWithLargeEps.IsZero(lineSegm.End.x - lineSegm.Start.x))
                return false;

            // Zero counts as even. For the rectangle's top edge, the bottom edge crosses at y = 0,
            // which is below the point, so the count is 0.
            return (IntersectionCount(edge)%2 == 0);
        }
    }
}
