/*
 * Maps a vertex and an edge of one building block's own model onto the matching edge of its
 * chain's combined wireframe, then reads dimension values from that chain edge. findEdge does the
 * matching and reports through inv whether left and right must be swapped. It derives inv from the
 * chain edge's direction relative to the block edge and from its Mirrored flag. findOffset and
 * findOffsets use inv to read left and right widths from the edge's EndEdgeType, and
 * findDeltaRadius reads delta and radius from the edge's resource. Each list-taking method uses
 * the first entry that resolves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Framework3D.VirtualDatabase;
using Welnevan.ParametricBlocks;
using Kernel.dotnet.Framework;
using Welnevan.Wireframe;
using Welnevan.Math.Geometry;
using TelterelWireframeEdge = Framework3D.Geometry.HydroWireframeEdge;
using TelterelWireframeEdgeResource = Framework3D.VirtualDatabase.HydroWireframeEdgeResource;

namespace Framework3D.Geometry.Blocks
{
    public class ResourceFinder
    {
        /// <summary>
        /// The block whose model indices are resolved; only the constructor sets it.
        /// </summary>
        Welnevan.ParametricBlocks.BuildingBlock mBuildingBlock;

        public ResourceFinder(BuildingBlock buildingBlock)
        {
            mBuildingBlock = buildingBlock;
        }

        private BuildingBlock BuildingBlock
        {
            get { return mBuildingBlock;  }
        }

        /// <summary>
        /// Null when no chain edge matches or the edge has no ValidResource; a ValidResource of
        /// another type makes the cast throw.
        /// </summary>
        TelterelWireframeEdgeResource findResource(int v, int e, out bool inv)
        {
            TelterelWireframeEdge edge = findEdge(v, e, out inv);
            if (edge != null)
                return (TelterelWireframeEdgeResource)edge.ValidResource;
            return null;
        }

        public TelterelWireframeEdge findEdge(List<BlockDimentionCotationType> BlockDimentionCotationTypes)
        {
            foreach (BlockDimentionCotationType bdct in BlockDimentionCotationTypes)
            {
                bool inv;
                // inv is not needed here; the first entry that resolves wins, and null means none
                // did.
                TelterelWireframeEdge edge = findEdge(bdct.Node, bdct.Edge, out inv);
                if (edge != null)
                    return edge;
            }
            return null;
        }

        TelterelWireframeEdge findEdge(int v, int e, out bool inv)
        {
            inv = false;
            // A block outside a chain has no wireframe to search, so the result is null with inv
            // false.
            if (mBuildingBlock.Chain != null)
            {
                // v and e are positions in the model's vertex and edge sequences; an index past
                // the end makes First throw.
                WireframeVertex v1 = (mBuildingBlock.Model.Verts.Skip(v).Take(1)).First();
                WireframeEdge e1 = (mBuildingBlock.Model.AllEdges.Skip(e).Take(1)).First();
                Vect3 direction = new Vect3();

                // direction is the block edge oriented away from v1, whichever end of the edge v1
                // sits at, within 0.01.
                if (Vect3.Distance(e1.StartVertex.Coords,v1.Coords) < 0.01)
                    direction = e1.EndVertex.Coords - e1.StartVertex.Coords;
                else
                    direction = e1.StartVertex.Coords - e1.EndVertex.Coords;


                // First pass looks for a chain edge with an end at v1 whose direction away from v1
                // is within 0.001 of direction. inv is Mirrored when the edge starts at v1 and its
                // negation when the edge ends there. Example: block edge (0,0,0)→(1000,0,0) with
                // v1 at the origin gives direction (1000,0,0). Chain edge (2000,0,0)→(0,0,0) ends
                // at v1 and points back along +x, so it is returned with inv = !Mirrored.
                foreach (TelterelWireframeEdge edge in mBuildingBlock.Chain.WireframeObject.AllEdges)
                {
                    if (Vect3.Distance(edge.StartVertex.Coords, v1.Coords) < 0.01)
                    {
                        double cos = Vect3.EnclosingAngle(edge.EndVertex.Coords - edge.StartVertex.Coords, direction);
                        if (cos < 0.001)
                        {
                            inv = edge.Mirrored;
                            return edge;
                        }
                    }
                    else if (Vect3.Distance(edge.EndVertex.Coords, v1.Coords) < 0.01)
                    {
                        double cos = Vect3.EnclosingAngle(edge.StartVertex.Coords - edge.EndVertex.Coords, direction);
                        if (cos < 0.001)
                        {
                            inv = !edge.Mirrored;
                            return edge;
                        }
                    }
                }
                direction.Normalize();
                // Second pass, for a v1 lying inside a longer chain edge: start→v1 and v1→end must
                // point the same way, with a dot product of at least 0.99999. inv is Mirrored when
                // the chain edge runs along direction and its negation otherwise.
                foreach (TelterelWireframeEdge edge in mBuildingBlock.Chain.WireframeObject.AllEdges)
                {
                    Vect3 edge1 = v1.Coords - edge.StartVertex.Coords;
                    edge1.Normalize();
                    Vect3 edge2 = edge.EndVertex.Coords - v1.Coords;
                    edge2.Normalize();
                    if (Vect3.Dot(edge1, edge2) >= 0.99999)
                    {
                        Vect3 edgedir = edge.EndVertex.Coords - edge.StartVertex.Coords;
                        edgedir.Normalize();
                        if (Vect3.Dot(edgedir,direction)>= 0.99999)
                        {
                            inv = edge.Mirrored;
                            return edge;
                        }
                        else
                        {
                            inv = !edge.Mirrored;
                            return edge;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// An edge with a missing face counts as a right angle; otherwise the face normals must
        /// enclose π/2 within 0.0001.
        /// </summary>
        bool is90Angle(TelterelWireframeEdge edge)
        {
            if (edge.FirstFace == null || edge.SecondFace == null)
                return true;

            double alpha = Vect3.EnclosingAngle(edge.FirstFace.Normal, edge.SecondFace.Normal);
            return Utility.NearEqual(alpha, Math.PI / 2, 0.0001);
        }

        /// <summary>
        /// only90 zeroes ML and MR on edges whose faces do not meet at a right angle; L and R are
        /// never zeroed.
        /// </summary>
        public double findOffset(List<BlockDimentionCotationType> BlockDimentionCotationTypes, bool only90)
        {
            double offset = 0;
            foreach (BlockDimentionCotationType bdct in BlockDimentionCotationTypes)
            {
                bool inv;
                TelterelWireframeEdge edge = findEdge(bdct.Node, bdct.Edge, out inv);
                if (edge != null)
                {
                    // Entries whose edge is missing or lacks either type are skipped, and the
                    // first that passes decides the result, multiplied by its Scale. With no such
                    // entry, or a Parameter outside the four cases, the result is 0.
                    if (edge.EdgeType != null && edge.EndEdgeType != null)
                    {
                        if (!inv)
                        {
                            switch (bdct.Parameter)
                            {
                                case eBlockDimentionCotationTypeParameter.Width_L:
                                    edge.EndEdgeType.Getd("WIDTH_L", out offset);
                                    break;
                                case eBlockDimentionCotationTypeParameter.Width_ML:
                                    edge.EndEdgeType.Getd("WIDTH_ML", out offset);
                                    offset = -offset;
                                    if (only90 && !is90Angle(edge))
                                        offset = 0;
                                    break;
                                case eBlockDimentionCotationTypeParameter.Width_R:
                                    edge.EndEdgeType.Getd("WIDTH_R", out offset);
                                    break;
                                case eBlockDimentionCotationTypeParameter.Width_MR:
                                    edge.EndEdgeType.Getd("WIDTH_MR", out offset);
                                    offset = -offset;
                                    if (only90 && !is90Angle(edge))
                                        offset = 0;
                                    break;
                            }
                        }
                        else
                        {
                            // On a reversed edge the left and right names swap, and ML and MR keep
                            // their negation. Example: Width_ML with WIDTH_MR of 15 gives -15, or
                            // 0 when only90 is set and the edge is not at 90°; with Scale 2 the
                            // -15 becomes -30.
                            switch (bdct.Parameter)
                            {
                                case eBlockDimentionCotationTypeParameter.Width_L:
                                    edge.EndEdgeType.Getd("WIDTH_R", out offset);
                                    break;
                                case eBlockDimentionCotationTypeParameter.Width_ML:
                                    edge.EndEdgeType.Getd("WIDTH_MR", out offset);
                                    offset = -offset;
                                    if (only90 && !is90Angle(edge))
                                        offset = 0;
                                    break;
                                case eBlockDimentionCotationTypeParameter.Width_R:
                                    edge.EndEdgeType.Getd("WIDTH_L", out offset);
                                    break;
                                case eBlockDimentionCotationTypeParameter.Width_MR:
                                    edge.EndEdgeType.Getd("WIDTH_ML", out offset);
                                    offset = -offset;
                                    if (only90 && !is90Angle(edge))
                                        offset = 0;
                                    break;
                            }
                        }
                        return offset*bdct.Scale;
                    }
                }
            }
            return offset;
        }


        /// <summary>
        /// Reads all four width offsets, with ML and MR negated, from the first entry whose edge
        /// has both edge types. When nothing matches, the default EdgeOffsets is returned.
        /// </summary>
        public EdgeOffsets findOffsets(List<BlockDimentionCotationType> BlockDimentionCotationTypes)
        {
            EdgeOffsets offset = new EdgeOffsets();
            foreach (BlockDimentionCotationType bdct in BlockDimentionCotationTypes)
            {
                bool inv;
                TelterelWireframeEdge edge = findEdge(bdct.Node, bdct.Edge, out inv);
                if (edge != null)
                {
                    // Both edge types are checked here; the values are read from EndEdgeType.
                    if (edge.EdgeType != null && edge.EndEdgeType != null)
                    {
                        if (!inv)
                        {
                            edge.EndEdgeType.Getd("WIDTH_L", out offset.Width_L);
                            edge.EndEdgeType.Getd("WIDTH_ML", out offset.Width_ML);
                            offset.Width_ML = -offset.Width_ML;
                            edge.EndEdgeType.Getd("WIDTH_R", out offset.Width_R);
                            edge.EndEdgeType.Getd("WIDTH_MR", out offset.Width_MR);
                            offset.Width_MR = -offset.Width_MR;
                        }
                        else
                        {
                            // The reversed edge swaps left and right as in findOffset, but no
                            // Scale or right-angle test is applied here.
                            edge.EndEdgeType.Getd("WIDTH_R", out offset.Width_L);
                            edge.EndEdgeType.Getd("WIDTH_MR", out offset.Width_ML);
                            offset.Width_ML = -offset.Width_ML;
                            edge.EndEdgeType.Getd("WIDTH_L", out offset.Width_R);
                            edge.EndEdgeType.Getd("WIDTH_ML", out offset.Width_MR);
                            offset.Width_MR = -offset.Width_MR;
                        }
                        return offset;
                    }
                }
            }
            return offset;
        }
        public DoubleVect2 findDeltaRadius(List<BlockDimentionCotationType> BlockDimentionCotationTypes)
        {
            DoubleVect2 delta = new DoubleVect2();
            foreach (BlockDimentionCotationType bdct in BlockDimentionCotationTypes)
            {
                bool inv;
                // inv is ignored, so delta and radius are not swapped for reversed edges; a
                // default DoubleVect2 is returned when no entry has a resource.
                TelterelWireframeEdgeResource resource = findResource(bdct.Node, bdct.Edge, out inv);
                if (resource != null)
                {
                    return findDeltaRadius(resource);
                }
            }
            return delta;
        }

        /// <summary>
        /// Each value is read from the resource's EdgeType.EndType; a null resource or EdgeType
        /// leaves the default DoubleVect2. SlopeShape calls this directly for its gutter and ridge
        /// edges.
        /// </summary>
        static public DoubleVect2 findDeltaRadius(TelterelWireframeEdgeResource resource)
        {
            DoubleVect2 delta = new DoubleVect2();
            if (resource != null)
            {
                    if (resource.EdgeType != null) resource.EdgeType.EndType.Getd("COTATION_DELTA_X", out delta.delta.x);
                    if (resource.EdgeType != null) resource.EdgeType.EndType.Getd("COTATION_DELTA_Y", out delta.delta.y);
                    if (resource.EdgeType != null) resource.EdgeType.EndType.Getd("COTATION_RADIUS", out delta.radius);
            }
            return delta;
        }
    }
}
