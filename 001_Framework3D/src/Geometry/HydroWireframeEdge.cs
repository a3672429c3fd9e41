/*
 * Models one structural edge of a wireframe model: its edge type and angles, the cut planes at
 * each end, the widths that come from a generated end-edge object, and a drawing contour.
 * UpdateModelObject collects face, angle, alignment and reference-edge data into a parameter set
 * and asks EdgeType to generate EndEdgeType; when that result changes it marks the geometry
 * invalid. UpdateGeometry then runs RefreshEdgeDrawingData, which copies widths and the ALPHA
 * angle from EndEdgeType into fields and rebuilds the contour. The cut-plane methods read those
 * width fields, on this edge and on the other edge, so they need the refresh to have run first.
 * The Mirrored flag, kept on the edge resource, swaps the oriented vertices, the direction sign
 * and the left/right alignment.
 */
using System;
using System.Collections.Generic;
using Framework3D.Geometry.Blocks;
using static Framework3D.AmadeusInterface.InterfClass;
using Framework3D.VirtualDatabase;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.Serialization.Attributes;
using Welnevan.Wireframe;
using Kernel.dotnet;
using Kernel.dotnet.Framework;
using RenviRen.Structure;
using Edge = Kernel.dotnet.SceneGraph.Edge;
using Error = Framework3D.VirtualDatabase.Error;
using LineSegment3 = Welnevan.Math.Geometry.LineSegment3;
using Plane3 = Welnevan.Math.Geometry.Plane3;

namespace Framework3D.Geometry
{
    // HydroWireframeEdge.cs 

    /// <summary>
    /// The edge in "3DFramework" = two vertices (Start/End) - and associated infill faces
    /// </summary>
    [Serializable]
    public class HydroWireframeEdge : RenviRenWireframeEdge, IHydroWireframeEdge
    {
        /// <summary>
        /// Drops the value held in the base field mCategory; the angle getters below fall back to
        /// Category.InnerEnclosingAngle whenever no input angle is stored.
        /// </summary>
        internal void InvalidateCategory()
        {
            mCategory = null;
        }

        /// <summary>
        /// Starts as an empty EndEdgeType so the first reads do not meet a null reference;
        /// UpdateModelObject replaces it with each generated object and releases the previous one.
        /// </summary>
        [Skip]
        private EndEdgeType mpEndEdgeType =
            new EndEdgeType();

        /// <summary>
        /// Set by SetComplexContour during RefreshEdgeDrawingData and set back to null by
        /// ResetContour when there is no edge type or the model status is ErrorDuringExecution.
        /// </summary>
        [Skip]
        private EdgeComplexContour mComplexContour;

        
        /// <summary>
        /// Both constructors set this to Other; IsJackRafter and the slope-offset branch of
        /// UpdateModelObject branch on its value.
        /// </summary>
        private EdgeClassEnum mEdgeClass;

        [Skip]
        private ModelExecutionStatusEnum mModelStatus;

        /// <summary>
        /// Cut planes for the oriented start vertex, not necessarily StartVertex. The Define*
        /// methods replace the whole list, and IntersectEdges appends to the list that is current
        /// at that moment.
        /// </summary>
        [Skip]
        private List<EdgeCutPlane> beginEdgeCutPlaneList;

        /// <summary>
        /// Cut planes for the oriented end vertex, managed the same way as the begin list.
        /// </summary>
        [Skip]
        private List<EdgeCutPlane> endEdgeCutPlaneList;

        // is end/start running through or not?
        [Skip]
        private bool mbIsEndRunningThrough;

        [Skip]
        private bool mbIsStartRunningThrough;

        /// <summary>
        /// Written by RefreshEdgeDrawingData from ABREITE_R or WIDTH_R and replaced by 5 when
        /// outside (0, 1000]. CalculateOffset and IntersectEdges read this field directly on the
        /// other edge as well as on this one.
        /// </summary>
        [Skip]
        private double abreiteR;

        /// <summary>
        /// Filled from ABREITE_L or WIDTH_L with the same fallback to 5; used as the width on the
        /// other side from abreiteR in the offset and intersection code.
        /// </summary>
        [Skip]
        private double abreiteL;

        /// <summary>
        /// Filled from ABREITE_T only. CalculateOffset divides it by tan(alpha/2) when the other
        /// edge's alpha is below π.
        /// </summary>
        [Skip]
        private double abreiteI;

        /// <summary>
        /// Filled from ABREITE_B only; CalculateOffset uses it instead of abreiteI when the alpha
        /// angle is above π.
        /// </summary>
        [Skip]
        private double abreiteO;

        /// <summary>
        /// Drawing angle named ALPHA, compared with 0 and π in radians with a 0.01 tolerance; a
        /// value near 0 makes CalculateOffset return 0.
        /// </summary>
        [Skip]
        private double alphaAngle;

        /// <summary>
        /// Raw storage only. AlignementR and AlignementL swap the two fields while Mirrored is
        /// true, so always go through the properties.
        /// </summary>
        [Skip]
        private PositionEnum alignementR;

        [Skip]
        private PositionEnum alignementL;

        /// <summary>
        /// Filled from EndEdgeType.GetEdgeCodeName in RefreshEdgeDrawingData whenever an end-edge
        /// type is present.
        /// </summary>
        private string msCodeName;

        /// <summary>
        /// Information, ob ModelObject dem aktuellen Zustand der Draht- und Dachmodells entspricht
        /// </summary>
        [Skip]
        private bool isModelObjectValid;

        /// <summary>
        /// Exposed unchanged through SceneEdge; nothing in this class sets it except that property.
        /// </summary>
        [Skip]
        private Edge sceneEdge;

        /// <summary>
        /// False by default, so the first UpdateGeometry call always refreshes. InvalidateGeometry
        /// clears it, and UpdateModelObject does too when the generated end-edge type changes.
        /// </summary>
        [Skip]
        private bool isGeometryValid;

        public bool IsModelObjectValid => isModelObjectValid;

        public Edge SceneEdge
        {
            get => sceneEdge;
            set => sceneEdge = value;
        }

        /// <summary>
        /// Only clears the flag; the refresh itself waits until UpdateGeometry runs.
        /// </summary>
        public void InvalidateGeometry()
        {
            isGeometryValid = false;
        }

        /// <summary>
        /// The null-conditional skips the call when the model has no scene updater.
        /// </summary>
        public void InvalidateGraphElement()
        {
            Wireframe.Scene_Updater?.Invalidate(this);
        }

        /// <summary>
        /// Null when the owning model is not a HydroWireframeModel.
        /// </summary>
        public HydroWireframeModel Wireframe => mModel as HydroWireframeModel;

        #region Construction

        /// <summary>
        /// Created with the edge and handed out as a live list through Errors.
        /// </summary>
        [Skip]
        private List<Error> mErrors = new List<Error>();

        /// <summary>
        /// Unlike the other constructor, this one calls neither InitProjectElementData nor
        /// SetValidResource. The cut-plane lists therefore stay null until InitProjectElementData
        /// or a Define* method runs, and resource-backed properties return their fallbacks.
        /// </summary>
        public HydroWireframeEdge()
        {
            mEdgeClass = EdgeClassEnum.Other;
        }

        /// <summary>
        /// The base constructor links the vertices and the model first. After that the default cut
        /// planes are built, and only then is the edge resource installed that the Mirrored,
        /// EdgeType, angle and EditId properties read.
        /// </summary>
        public HydroWireframeEdge(
            WireframeVertex vertexStart,
            WireframeVertex vertexEnd,
            WireframeModel wireframeModel,
            Welnevan.AppFwExt.ProjectFramework.IViewContext iviewContext,
            string pCustomId = null)
            : base(vertexStart, vertexEnd, wireframeModel, iviewContext, pCustomId)
        {
            mEdgeClass = EdgeClassEnum.Other;
            InitProjectElementData();
            // From here on every ValidResource lookup in this class finds a
            // HydroWireframeEdgeResource, so the setters stop being silent no-ops.
            HydroWireframeEdgeResource res =
                new HydroWireframeEdgeResource(iviewContext);
            this.ResourceCollection.SetValidResource(res);
        }

        /// <summary>
        /// Public so the edge can be reset later: both running-through flags become false, the
        /// status becomes Undefined, and each end gets exactly one freshly reset cut plane.
        /// </summary>
        public void InitProjectElementData()
        {
            mbIsEndRunningThrough = false;
            mbIsStartRunningThrough = false;

            mModelStatus = ModelExecutionStatusEnum.Undefined;

            // New lists are created rather than cleared, so any list a caller obtained earlier
            // through BeginEdgeCutPlaneList keeps its old contents.
            beginEdgeCutPlaneList = new List<EdgeCutPlane>();
            EdgeCutPlane cutPlane = new EdgeCutPlane(this);
            cutPlane.ResetBeginCutPlane();
            beginEdgeCutPlaneList.Add(cutPlane);

            endEdgeCutPlaneList = new List<EdgeCutPlane>();
            cutPlane = new EdgeCutPlane(this);
            cutPlane.ResetEndCutPlane();
            endEdgeCutPlaneList.Add(cutPlane);
        }

        /// <summary>
        /// Stored on the resource. Without a HydroWireframeEdgeResource it reads false and the
        /// setter does nothing. Flipping it swaps OrientedStartVertex and OrientedEndVertex,
        /// negates OrientedDirection and exchanges the AlignementR and AlignementL values.
        /// </summary>
        public bool Mirrored
        {
            get
            {
                HydroWireframeEdgeResource hydroEdgeRes =
                    ValidResource as HydroWireframeEdgeResource;
                return hydroEdgeRes != null && hydroEdgeRes.Mirrored;
            }
            set
            {
                HydroWireframeEdgeResource hydroEdgeRes =
                    ValidResource as HydroWireframeEdgeResource;
                if (hydroEdgeRes != null)
                {
                    hydroEdgeRes.Mirrored = value;
                }
            }
        }

        #endregion

        /// <summary>
        /// GetBlockReferenceEdge casts Group to BuildingBlockWireframeObject, so it is only called
        /// after this check.
        /// </summary>
        public bool IsInBlock => Group is BuildingBlockWireframeObject;

        #region Inputs

        /// <summary>
        /// A unit vector along the oriented edge. For example, Direction (0,0,3) on a mirrored edge
        /// gives (0,0,-1).
        /// </summary>
        public Vect3 OrientedDirection
        {
            get
            {
                Vect3 res;
                res = Mirrored ? -Direction : Direction;

                res.Normalize();
                return res;
            }
        }

        /// <summary>
        /// The end vertices as the framework's vertices.
        /// </summary>
        public new HydroWireframeVertex StartVertex => (HydroWireframeVertex)base.StartVertex;

        /// <summary>
        /// The cast throws InvalidCastException if the base end vertex is not a
        /// HydroWireframeVertex.
        /// </summary>
        public new HydroWireframeVertex EndVertex => (HydroWireframeVertex)base.EndVertex;

        /// <summary>
        /// Every cut-plane method measures "begin" against this vertex, so on a mirrored edge the
        /// begin list belongs to EndVertex.
        /// </summary>
        public virtual IHydroWireframeVertex OrientedStartVertex =>
            Mirrored ? EndVertex : StartVertex;

        /// <summary>
        /// Counterpart of OrientedStartVertex; IntersectEdges and CalculateOffset take the far end
        /// of an edge from here.
        /// </summary>
        public virtual IHydroWireframeVertex OrientedEndVertex =>
            Mirrored ? StartVertex : EndVertex;

        /// <summary>
        /// Returns the live list. The Define* methods swap in a new list object, so a reference
        /// held across those calls goes stale.
        /// </summary>
        public List<EdgeCutPlane> BeginEdgeCutPlaneList => beginEdgeCutPlaneList;

        public List<EdgeCutPlane> EndEdgeCutPlaneList => endEdgeCutPlaneList;

        /// <summary>
        /// Besides storing the type, the setter copies its Name into the resource, or "---" for
        /// null, so EdgeTypeName follows the type unless it is overwritten later.
        /// </summary>
        public EdgeTypeReferencePtr EdgeType
        {
            get
            {
                HydroWireframeEdgeResource hydroEdgeRes =
                    ValidResource as HydroWireframeEdgeResource;
                return hydroEdgeRes != null ? hydroEdgeRes.EdgeType : null;
            }
            set
            {
                HydroWireframeEdgeResource hydroEdgeRes =
                    ValidResource as HydroWireframeEdgeResource;
                if (hydroEdgeRes != null)
                {
                    hydroEdgeRes.EdgeType = value;
                    // Writing EdgeTypeName afterwards can make the stored name differ from the
                    // type's name; nothing here brings them back in line.
                    if (value != null)
                    {
                        hydroEdgeRes.Name = value.Name;
                    }
                    else
                    {
                        hydroEdgeRes.Name = "---";
                    }
                }
            }
        }

        /// <summary>
        /// Returns "" when the edge has no HydroWireframeEdgeResource.
        /// </summary>
        public virtual string EdgeTypeName
        {
            get
            {
                HydroWireframeEdgeResource hydroEdgeRes =
                    ValidResource as HydroWireframeEdgeResource;
                return hydroEdgeRes != null ? hydroEdgeRes.Name : "";
            }
            set
            {
                HydroWireframeEdgeResource hydroEdgeRes =
                    ValidResource as HydroWireframeEdgeResource;
                if (hydroEdgeRes != null)
                {
                    hydroEdgeRes.Name = value;
                }
            }
        }

        public EdgeClassEnum EdgeClass
        {
            get => mEdgeClass;
            set => mEdgeClass = value;
        }

        /// <summary>
        /// Passed to EdgeType.GenerateModelObject in UpdateModelObject; null when there is no
        /// resource.
        /// </summary>
        public ObjectId EditId
        {
            get
            {
                HydroWireframeEdgeResource hydroEdgeRes =
                    ValidResource as HydroWireframeEdgeResource;
                return hydroEdgeRes != null ? hydroEdgeRes.EditId : null;
            }
            set
            {
                HydroWireframeEdgeResource hydroEdgeRes =
                    ValidResource as HydroWireframeEdgeResource;
                if (hydroEdgeRes != null)
                {
                    hydroEdgeRes.EditId = value;
                }
            }
        }

        /// <summary>
        /// A stored InputAngleR of 0 means "not set". The fallback is half of
        /// EdgeType.EdgeDefaultAngle when there is at most one face, or when there is exactly one
        /// infilled face and the type uses SlopeAngle. Otherwise it is half of
        /// Category.InnerEnclosingAngle.
        /// </summary>
        public double StructAngleR
        {
            get
            {
                double res = 0;
                HydroWireframeEdgeResource hydroEdgeRes =
                    ValidResource as HydroWireframeEdgeResource;
                if (hydroEdgeRes != null)
                {
                    res = hydroEdgeRes.InputAngleR;
                }

                // An exact comparison: only an input of exactly 0 triggers the fallback, so a tiny
                // nonzero input is used as it stands.
                if (res == 0)
                {
                    // && binds tighter than ||. With two faces of which only one has infill, and a
                    // SlopeAngle type whose default angle is π/2, the result is π/4.
                    if (AllFacesCount <= 1 ||
                        AdjacentFaceCount == 1 &&
                        EdgeType.EdgeAngleType == EdgeAngleTypeEnum.SlopeAngle)
                    {
                        res = EdgeType.EdgeDefaultAngle / 2;
                    }
                    else
                    {
                        res = Category.InnerEnclosingAngle / 2;
                    }
                }

                return res;
            }
            set
            {
                HydroWireframeEdgeResource hydroEdgeRes =
                    ValidResource as HydroWireframeEdgeResource;
                if (hydroEdgeRes != null)
                {
                    hydroEdgeRes.InputAngleR = value;
                }
            }
        }

        /// <summary>
        /// Same fallback rule as StructAngleR, applied to InputAngleL. When neither side is set
        /// both return the same half angle, so (R + L) / 2 equals half of StructAngle's own
        /// fallback.
        /// </summary>
        public double StructAngleL
        {
            get
            {
                double res = 0;
                HydroWireframeEdgeResource hydroEdgeRes =
                    ValidResource as HydroWireframeEdgeResource;
                if (hydroEdgeRes != null)
                {
                    res = hydroEdgeRes.InputAngleL;
                }

                // Same half-angle fallback as the right side; the inputs are stored separately, so
                // the two sides can differ once either is set.
                if (res == 0)
                {
                    if (AllFacesCount <= 1 ||
                        AdjacentFaceCount == 1 &&
                        EdgeType.EdgeAngleType == EdgeAngleTypeEnum.SlopeAngle)
                    {
                        res = EdgeType.EdgeDefaultAngle / 2;
                    }
                    else
                    {
                        res = Category.InnerEnclosingAngle / 2;
                    }
                }

                return res;
            }
            set
            {
                HydroWireframeEdgeResource hydroEdgeRes =
                    ValidResource as HydroWireframeEdgeResource;
                if (hydroEdgeRes != null)
                {
                    hydroEdgeRes.InputAngleL = value;
                }
            }
        }

        /// <summary>
        /// Full-angle form of the same rule. When nothing is stored and EdgeType is null it returns
        /// 0; for example, with InnerEnclosingAngle 2.0 and two infilled faces it returns 2.0.
        /// </summary>
        public double StructAngle
        {
            get
            {
                double res = 0;
                HydroWireframeEdgeResource hydroEdgeRes =
                    ValidResource as HydroWireframeEdgeResource;
                if (hydroEdgeRes != null)
                {
                    res = hydroEdgeRes.InputAngle;
                }

                // The EdgeType null test keeps the fallback from reading an absent type; the
                // result then stays at the stored value, 0.
                if (res == 0 && EdgeType != null)
                {
                    if (AllFacesCount <= 1
                        || AdjacentFaceCount == 1
                        && EdgeType.EdgeAngleType == EdgeAngleTypeEnum.SlopeAngle)
                    {
                        res = EdgeType.EdgeDefaultAngle;
                    }
                    else
                    {
                        res = Category.InnerEnclosingAngle;
                    }
                }

                return res;
            }
            set
            {
                HydroWireframeEdgeResource hydroEdgeRes =
                    ValidResource as HydroWireframeEdgeResource;
                if (hydroEdgeRes != null)
                {
                    hydroEdgeRes.InputAngle = value;
                }
            }
        }

        
        /// <summary>
        /// While Mirrored is true, reading and writing go to alignementL. Toggling Mirrored
        /// therefore swaps the sides callers see without touching the stored values.
        /// </summary>
        public PositionEnum AlignementR
        {
            get => Mirrored ? alignementL : alignementR;
            set
            {
                if (Mirrored)
                    alignementL = value;
                else
                    alignementR = value;
            }
        }
        
        
        /// <summary>
        /// Mirror image of AlignementR. UpdateModelObject casts both to int for the generated model
        /// object.
        /// </summary>
        public PositionEnum AlignementL
        {
            get => Mirrored ? alignementR : alignementL;
            set
            {
                if (Mirrored)
                    alignementR = value;
                else
                    alignementL = value;
            }
        }
        
        public string CodeName
        {
            get => msCodeName;
            set => msCodeName = value;
        }

        #endregion

        /// <summary>
        /// Returns -1e10 instead of a distance when the edge has no type.
        /// </summary>
        public double GetMinOffsetInsertLineL =>
            EdgeType != null ? EdgeType.MinOffsetInsertLineL : -1e10;

        public double GetMinOffsetInsertLineR =>
            EdgeType != null ? EdgeType.MinOffsetInsertLineR : -1e10;

        /// <summary>
        /// Counts only faces that carry an infill resource, but falls back to the total when none
        /// do. Two faces with one infill give 1; two faces with no infill give 2; no faces give 0.
        /// </summary>
        public int AdjacentFaceCount
        {
            get
            {
                int res = 0;
                foreach (HydroWireframeFace face in AllFaces)
                {
                    if (face.HasInfillResource())
                    {
                        res++;
                    }
                }

                // Because of this fallback, the "== 1" tests in the angle getters also match a
                // single face that has no infill.
                if (res == 0)
                    res = AllFacesCount;
                return res;
            }
        }

        /// <summary>
        /// Includes faces without infill, unlike AdjacentFaceCount.
        /// </summary>
        public int AllFacesCount => mFaces.Count;

        /// <summary>
        /// Null until RefreshEdgeDrawingData has run with an edge type, and null again after
        /// ResetContour.
        /// </summary>
        public EdgeComplexContour ComplexContour => mComplexContour;

        /// <summary>
        /// Virtual; UpdateModelObject writes through this property, so an override sees every
        /// generated object.
        /// </summary>
        public virtual EndEdgeType EndEdgeType
        {
            get => mpEndEdgeType;
            set => mpEndEdgeType = value;
        }

        public ModelExecutionStatusEnum ModelStatus
        {
            get => mModelStatus;
            set => mModelStatus = value;
        }

        public double Abreite_R
        {
            get => abreiteR;
            set => abreiteR = value;
        }

        public double Abreite_L
        {
            get => abreiteL;
            set => abreiteL = value;
        }

        public double Abreite_I
        {
            get => abreiteI;
            set => abreiteI = value;
        }

        public double Abreite_O
        {
            get => abreiteO;
            set => abreiteO = value;
        }

        public double AlphaAngle
        {
            get => alphaAngle;
            set => alphaAngle = value;
        }

        public bool IsEndRunningThrough
        {
            get => mbIsEndRunningThrough;
            set => mbIsEndRunningThrough = value;
        }

        public bool IsStartRunningThrough
        {
            get => mbIsStartRunningThrough;
            set => mbIsStartRunningThrough = value;
        }

        /// <summary>
        /// Averages the face normals by summing and normalising them. With no faces it returns
        /// (0,1,0).
        /// </summary>
        public Vect3 Normal
        {
            get
            {
                if (FaceCount != 0)
                {
                    Vect3 result = new Vect3(0, 0, 0);
                    foreach (WireframeFace face in AllFaces)
                    {
                        result += face.Normal;
                    }

                    result.Normalize();
                    // Two faces with opposite normals, such as (0,0,1) and (0,0,-1), sum to zero
                    // and normalising gives NaN; the loop then takes the first face's unit normal
                    // instead.
                    if (double.IsNaN(result.x))
                    {
                        foreach (WireframeFace face in AllFaces)
                        {
                            result = face.Normal.Normalized;
                            break;
                        }
                    }

                    return result;
                }

                return new Vect3(0, 1, 0);
            }
        }

        /// <summary>
        /// Compares the angle between the edge and the horizontal plane with 45°. Direction (1,0,2)
        /// has unit z of about 0.894, asin gives about 1.107 rad, which is more than π/4, so the
        /// edge counts as vertical.
        /// </summary>
        public bool IsMostlyVertical
        {
            get
            {
                Vect3 aux = Direction.Normalized;
                // Abs makes edges that point up and edges that point down classify the same way.
                double angle = System.Math.Asin(System.Math.Abs(aux.z));
                return angle > (System.Math.PI / 4.0);
            }
        }

        public bool IsMostlyHorizontal => !IsMostlyVertical;

        public List<Error> Errors => mErrors;

        #region Contour

        /// <summary>
        /// Replaces any earlier contour; the rotation is the angle returned alongside the shape by
        /// the drawing interface.
        /// </summary>
        public void SetComplexContour(ComplexShape aCShape, double aRotation)
        {
            mComplexContour = new EdgeComplexContour(aCShape, aRotation);
        }

        /// <summary>
        /// Used when the edge cannot be drawn, so ComplexContour reads null afterwards.
        /// </summary>
        public void ResetContour()
        {
            mComplexContour = null;
        }

        #endregion

        #region Cut plane

        /// <summary>
        /// Compares against the oriented vertices, so on a mirrored edge StartVertex maps to
        /// EndEdge. A vertex on neither end gives None.
        /// </summary>
        internal EdgeEndEnum GetEdgeEnd(HydroWireframeVertex vertex)
        {
            if (OrientedStartVertex == vertex)
                return EdgeEndEnum.BeginEdge;
            if (OrientedEndVertex == vertex)
                return EdgeEndEnum.EndEdge;
            return EdgeEndEnum.None;
        }

        /// <summary>
        /// Replaces the list at the chosen end with one reset plane. Only None returns false; any
        /// other value outside the two listed cases also returns true and changes nothing.
        /// </summary>
        public bool DefineDefaultCuttingPlane(EdgeEndEnum edgeExtremityTypeEnum)
        {
            switch (edgeExtremityTypeEnum)
            {
                case EdgeEndEnum.BeginEdge:
                {
                    beginEdgeCutPlaneList = new List<EdgeCutPlane>();
                    EdgeCutPlane cutPlane = new EdgeCutPlane(this);
                    cutPlane.ResetBeginCutPlane();
                    beginEdgeCutPlaneList.Add(cutPlane);
                    break;
                }
                case EdgeEndEnum.EndEdge:
                {
                    endEdgeCutPlaneList = new List<EdgeCutPlane>();
                    EdgeCutPlane cutPlane = new EdgeCutPlane(this);
                    cutPlane.ResetEndCutPlane();
                    endEdgeCutPlaneList.Add(cutPlane);
                    break;
                }
                case EdgeEndEnum.None:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Clears the list at the end shared with edge; IntersectEdges then appends one plane that
        /// follows the side line of edge. Only the oriented start is tested, so any other case is
        /// treated as the end.
        /// </summary>
        public bool DefineTeeButtJoint(HydroWireframeEdge edge)
        {
            if (OrientedStartVertex == edge.OrientedStartVertex ||
                OrientedStartVertex == edge.OrientedEndVertex)
            {
                beginEdgeCutPlaneList = new List<EdgeCutPlane>();
            }
            else
            {
                endEdgeCutPlaneList = new List<EdgeCutPlane>();
            }

            // Passes on IntersectEdges' result, which is true only when the two edges leave the
            // shared vertex in opposite directions.
            bool res = IntersectEdges(edge, false);

            return res;
        }

        /// <summary>
        /// The end is chosen from edgeR alone. Both intersections append a plane to the same
        /// cleared list, so that end ends up with two cut planes.
        /// </summary>
        public bool DefineTeeButtJoint(HydroWireframeEdge edgeR,
            HydroWireframeEdge edgeL)
        {
            if (OrientedStartVertex == edgeR.OrientedStartVertex ||
                OrientedStartVertex == edgeR.OrientedEndVertex)
            {
                beginEdgeCutPlaneList = new List<EdgeCutPlane>();
            }
            else
            {
                endEdgeCutPlaneList = new List<EdgeCutPlane>();
            }

            bool res = IntersectEdges(edgeR, false);

            // The method returns true whatever the two intersections yield.
            bool exception = IntersectEdges(edgeL, false);

            return true;
        }

        /// <summary>
        /// At the begin end the offset is applied along OrientedDirection, and at the end end along
        /// its negation; both directions point from the vertex into the edge. For None the lists
        /// stay as they were.
        /// </summary>
        public void DefineOffset(double offset, EdgeEndEnum eeEnu)
        {
            switch (eeEnu)
            {
                case EdgeEndEnum.BeginEdge:
                {
                    beginEdgeCutPlaneList = new List<EdgeCutPlane>();
                    EdgeCutPlane cutPlane = new EdgeCutPlane(this);
                    cutPlane.ResetBeginCutPlane();
                    cutPlane.AddOffset(offset, OrientedDirection);
                    beginEdgeCutPlaneList.Add(cutPlane);
                    break;
                }
                case EdgeEndEnum.EndEdge:
                {
                    endEdgeCutPlaneList = new List<EdgeCutPlane>();
                    EdgeCutPlane cutPlane = new EdgeCutPlane(this);
                    cutPlane.ResetEndCutPlane();
                    cutPlane.AddOffset(offset, -OrientedDirection);
                    endEdgeCutPlaneList.Add(cutPlane);
                    break;
                }
            }
        }

        /// <summary>
        /// Adds the clearance that CalculateOffset derives from the other edge's widths and alpha
        /// to the requested offset. The result replaces the list at the end that the two edges
        /// share.
        /// </summary>
        public void DefineOffset(HydroWireframeEdge edge, double offset)
        {
            double aux = CalculateOffset(this, edge, false);

            if (edge.OrientedStartVertex == OrientedStartVertex ||
                edge.OrientedEndVertex == OrientedStartVertex)
            {
                beginEdgeCutPlaneList = new List<EdgeCutPlane>();
                EdgeCutPlane cutPlane = new EdgeCutPlane(this);
                cutPlane.ResetBeginCutPlane();
                cutPlane.AddOffset(offset + aux, OrientedDirection);
                beginEdgeCutPlaneList.Add(cutPlane);
            }
            else
            {
                endEdgeCutPlaneList = new List<EdgeCutPlane>();
                EdgeCutPlane cutPlane = new EdgeCutPlane(this);
                cutPlane.ResetEndCutPlane();
                cutPlane.AddOffset(offset + aux, -OrientedDirection);
                endEdgeCutPlaneList.Add(cutPlane);
            }
        }

        /// <summary>
        /// Takes the larger of the two clearances: 3 and 7 with an offset of 2 give 9. The end is
        /// decided by edge1 alone.
        /// </summary>
        public void DefineOffset(HydroWireframeEdge edge1,
            HydroWireframeEdge edge2, double offset)
        {
            EdgeCutPlane cutPlane = new EdgeCutPlane(this);
            double aux1 = CalculateOffset(this, edge1, false);
            double aux2 = CalculateOffset(this, edge2, false);

            double aux;
            if (aux1 > aux2)
                aux = aux1;
            else
                aux = aux2;
            // The one cut plane created above is reset for whichever end matches and added to that
            // end's new list.
            if (edge1.OrientedStartVertex == OrientedStartVertex ||
                edge1.OrientedEndVertex == OrientedStartVertex)
            {
                beginEdgeCutPlaneList = new List<EdgeCutPlane>();
                cutPlane.ResetBeginCutPlane();
                cutPlane.AddOffset(aux + offset, OrientedDirection);
                beginEdgeCutPlaneList.Add(cutPlane);
            }
            else
            {
                endEdgeCutPlaneList = new List<EdgeCutPlane>();
                cutPlane.ResetEndCutPlane();
                cutPlane.AddOffset(aux + offset, -OrientedDirection);
                endEdgeCutPlaneList.Add(cutPlane);
            }
        }

        /// <summary>
        /// Uses the mitred form of IntersectEdges. An exception is swallowed, and the result then
        /// stays true.
        /// </summary>
        public bool DefineRunningThrough(HydroWireframeEdge edge)
        {
            if (OrientedStartVertex == edge.OrientedStartVertex ||
                OrientedStartVertex == edge.OrientedEndVertex)
            {
                beginEdgeCutPlaneList = new List<EdgeCutPlane>();
            }
            else
            {
                endEdgeCutPlaneList = new List<EdgeCutPlane>();
            }

            bool res = true;
            // The target list has already been replaced before this call, so after an exception
            // that end keeps an empty or partly filled list.
            try
            {
                res = IntersectEdges(edge, true);
            }
            catch (Exception)
            {
            }

            return res;
        }

        /// <summary>
        /// Same geometry as DefineRunningThrough, but exceptions reach the caller.
        /// </summary>
        public bool DefineMitreCut(HydroWireframeEdge edge)
        {
            if (OrientedStartVertex == edge.OrientedStartVertex ||
                OrientedStartVertex == edge.OrientedEndVertex)
            {
                beginEdgeCutPlaneList = new List<EdgeCutPlane>();
            }
            else
            {
                endEdgeCutPlaneList = new List<EdgeCutPlane>();
            }

            bool res = IntersectEdges(edge, true);

            return res;
        }

        /// <summary>
        /// Computes how far edgeToCut must be cut back at the vertex it shares with cuttingEdge. It
        /// uses the common face, or edgeToCut's first face, to decide which side of cuttingEdge
        /// applies, then picks a width or a width divided by a tangent of the alpha angle. Without
        /// any face it returns 0.
        /// </summary>
        private double CalculateOffset(HydroWireframeEdge edgeToCut,
            HydroWireframeEdge cuttingEdge, bool teeButtOffset)
        {
            double res;
            Vect3 innerPointToCheck, outerPointToCheck, cuttingDir, cutDir;

            WireframeFace commonFace = null;

            // Decides which end of edgeToCut is shared. The outer point is edgeToCut's far vertex
            // and the inner point is cuttingEdge's far vertex.
            if (cuttingEdge.OrientedStartVertex == edgeToCut.OrientedStartVertex ||
                cuttingEdge.OrientedEndVertex == edgeToCut.OrientedStartVertex)
            {
                outerPointToCheck = edgeToCut.OrientedEndVertex.HCoords;
                if (cuttingEdge.OrientedStartVertex ==
                    edgeToCut.OrientedStartVertex)
                {
                    innerPointToCheck = cuttingEdge.OrientedEndVertex.HCoords;
                }
                else
                {
                    innerPointToCheck = cuttingEdge.OrientedStartVertex.HCoords;
                }
            }
            else
            {
                outerPointToCheck = edgeToCut.OrientedStartVertex.HCoords;
                if (cuttingEdge.OrientedStartVertex == edgeToCut.OrientedEndVertex)
                {
                    innerPointToCheck = cuttingEdge.OrientedEndVertex.HCoords;
                }
                else
                {
                    innerPointToCheck = cuttingEdge.OrientedStartVertex.HCoords;
                }
            }

            // Takes the first face that both edges border; the nested loop stops at the first
            // match.
            bool found = false;
            foreach (WireframeFace face in edgeToCut.AllFaces)
            {
                foreach (WireframeFace face2 in cuttingEdge.AllFaces)
                {
                    if (face == face2)
                    {
                        found = true;
                        commonFace = face2;
                        break;
                    }
                }

                if (found)
                {
                    break;
                }
            }

            // With no shared face the side test uses edgeToCut's own first face, which may be
            // null.
            if (found == false)
            {
                commonFace = edgeToCut.FirstFace;
            }

            if (commonFace == null)
            {
                return 0;
            }

            // The negated normal flips the handedness of the rotation test below; the same flip
            // appears in IntersectEdges.
            Vect3 commonFaceNormal = -commonFace.Normal;

            cuttingDir = cuttingEdge.OrientedEndVertex.HCoords -
                         cuttingEdge.OrientedStartVertex.HCoords;
            cutDir = outerPointToCheck - innerPointToCheck;

            // Only the tee-butt branches use this. For example, Abreite_I 5 and alpha π/2 give 5 /
            // tan(π/4) = 5.
            double innerDistance = 0.0;
            if (!Utility.NearEqual(cuttingEdge.AlphaAngle, 0, 0.01))
            {
                innerDistance = cuttingEdge.Abreite_I /
                                System.Math.Tan(cuttingEdge.AlphaAngle / 2);
            }

            // The rotation sign picks the side of cuttingEdge that faces edgeToCut: the first
            // block uses abreiteR for a tee-butt or abreiteL at alpha ≈ π, and the second block
            // uses the opposite widths.
            if (Utility.IsPositiveRotation(cuttingDir, cutDir, commonFaceNormal))
            {
                // The order of the tests matters: alpha ≈ π and alpha ≈ 0 are caught before the
                // tangent formulas, because tan(π/2) and tan(0) would make them unusable. With
                // alpha 3π/2 and abreiteO 5, the last branch gives 5 / tan(π/4) = 5.
                if (teeButtOffset)
                {
                    res = -(cuttingEdge.abreiteR - innerDistance);
                }
                else if (Utility.NearEqual(cuttingEdge.AlphaAngle, System.Math.PI,
                             0.01))
                {
                    res = cuttingEdge.abreiteL;
                }
                else if (Utility.NearEqual(cuttingEdge.AlphaAngle, 0, 0.01))
                {
                    res = 0;
                }
                else if (cuttingEdge.AlphaAngle < System.Math.PI)
                {
                    res = cuttingEdge.abreiteI /
                          System.Math.Tan(cuttingEdge.AlphaAngle / 2);
                }
                else
                {
                    res = cuttingEdge.abreiteO /
                          System.Math.Tan(cuttingEdge.AlphaAngle / 2 -
                                          System.Math.PI / 2);
                }
            }
            else
            {
                if (teeButtOffset)
                {
                    res = -(cuttingEdge.abreiteL - innerDistance);
                }
                else if (Utility.NearEqual(cuttingEdge.AlphaAngle, System.Math.PI,
                             0.01))
                {
                    res = cuttingEdge.abreiteR;
                }
                else if (Utility.NearEqual(cuttingEdge.AlphaAngle, 0, 0.01))
                {
                    res = 0;
                }
                else if (cuttingEdge.AlphaAngle < System.Math.PI)
                {
                    res = cuttingEdge.abreiteI /
                          System.Math.Tan(cuttingEdge.AlphaAngle / 2);
                }
                else
                {
                    res = cuttingEdge.abreiteO /
                          System.Math.Tan(cuttingEdge.AlphaAngle / 2 -
                                          System.Math.PI / 2);
                }
            }

            return res;
        }

        /// <summary>
        /// Appends one cut plane at the end shared with cuttingEdge and, when the geometry allows,
        /// gives it a transformation through two points. Each point is where a width line of
        /// cuttingEdge meets a width line of this edge. It returns true only for opposite
        /// directions and false on every other path, including a successful transformation.
        /// </summary>
        private bool IntersectEdges(HydroWireframeEdge cuttingEdge,
            bool isIntersectionMitred)
        {
            bool res = false;

            Vect3 commonFaceNormal = new Vect3();
            // Records the first face both edges border; res doubles as the "found" flag for the
            // fallback below.
            foreach (HydroWireframeFace face in AllFaces)
            {
                foreach (HydroWireframeFace face2 in cuttingEdge.AllFaces)
                {
                    if (face == face2)
                    {
                        res = true;
                        commonFaceNormal = face.Normal;
                        break;
                    }
                }

                if (res)
                {
                    break;
                }
            }

            // The plane goes into the list before any test below can return, so a failed
            // intersection still leaves a plain reset plane at that end.
            EdgeCutPlane cutPlane = new EdgeCutPlane(this);

            Vect3 cuttingDir = OrientedDirection;
            Vect3 cutDir = cuttingEdge.OrientedDirection;
            cuttingDir.Normalize();
            cutDir.Normalize();
            Vect3 coords;
            Vect3 vdir;
            // Both unit directions are turned to point away from the shared vertex before they are
            // summed. Edges (1,0,0) and (-1,0,0) that both leave the vertex add up to zero.
            if (OrientedStartVertex == cuttingEdge.OrientedStartVertex ||
                OrientedStartVertex == cuttingEdge.OrientedEndVertex)
            {
                coords = OrientedStartVertex.HCoords;
                cutPlane.ResetBeginCutPlane();
                beginEdgeCutPlaneList.Add(cutPlane);
                if (cuttingEdge.OrientedStartVertex == OrientedStartVertex)
                {
                    vdir = OrientedEndVertex.HCoords -
                           cuttingEdge.OrientedEndVertex.HCoords;
                    cuttingDir = cuttingDir + cutDir;
                }
                else
                {
                    vdir = OrientedEndVertex.HCoords -
                           cuttingEdge.OrientedStartVertex.HCoords;
                    cuttingDir = cuttingDir - cutDir;
                }
            }
            else
            {
                coords = OrientedEndVertex.HCoords;
                cutPlane.ResetEndCutPlane();
                endEdgeCutPlaneList.Add(cutPlane);
                if (cuttingEdge.OrientedStartVertex == OrientedEndVertex)
                {
                    vdir = OrientedStartVertex.HCoords -
                           cuttingEdge.OrientedEndVertex.HCoords;
                    cuttingDir = -cuttingDir + cutDir;
                }
                else
                {
                    vdir = OrientedStartVertex.HCoords -
                           cuttingEdge.OrientedStartVertex.HCoords;
                    cuttingDir = -cuttingDir - cutDir;
                }
            }

            // Opposite directions mean the edges continue straight through the vertex; the reset
            // plane is kept and true is returned.
            if (System.Math.Abs(cuttingDir.Length) < 1E-4)
                return true;

            // With no shared face the normal of the plane the two edges span is used, flipped
            // where needed to agree with this edge's first face.
            if (!res)
            {
                commonFaceNormal = Vect3.Cross(OrientedDirection,
                    cuttingEdge.OrientedDirection);
                commonFaceNormal.Normalize();
                // Because of BuildingBlock, edges are not always properly oriented
                // So we check the normal is oriented from inner to outer face
                HydroWireframeFace f = (HydroWireframeFace)FirstFace;
                if (f != null &&
                    Vect3.Dot(commonFaceNormal,
                        ((HydroWireframeFace)FirstFace).Normal) < 0)
                {
                    commonFaceNormal = -commonFaceNormal;
                }
            }

            // Negated for the same handedness as in CalculateOffset.
            commonFaceNormal = -commonFaceNormal;

            Vect3 dir3 = cuttingEdge.OrientedDirection;
            dir3.Normalize();
            Vect3 dir2 = vdir;
            dir2.Normalize();
            // z2 is normal to the plane of the cutting edge and vdir. y2 is the in-plane
            // perpendicular to the cutting edge, turned toward the side where this edge's far end
            // lies, since vdir runs from the cutting edge's far vertex to this edge's far vertex.
            Vect3 z2 = Vect3.Cross(dir3, dir2);
            z2.Normalize();
            // p11 and p21 are the shared vertex moved sideways by the cutting edge's two widths,
            // one on each side; the rotation sign decides which width goes on which side.
            Vect3 y2 = Vect3.Cross(z2, dir3);
            y2.Normalize();

            double mitreOffset;
            if (Utility.NearEqual(cuttingEdge.AlphaAngle, 0, 0.01))
            {
                mitreOffset = 0;
            }
            else
            {
                mitreOffset = 0;
            }

            Vect3 p11;
            Vect3 p21;


            // Same side test as in CalculateOffset: it swaps abreiteL and abreiteR so that p11
            // always lands on the side chosen by the rotation test.
            if (!Utility.IsPositiveRotation(cuttingEdge.OrientedDirection,
                    vdir, commonFaceNormal))
            {
                p11 = coords + (y2 * (cuttingEdge.abreiteL - mitreOffset));
                p21 = coords - (y2 * (cuttingEdge.abreiteR - mitreOffset));
            }
            else
            {
                p11 = coords +
                      y2 * (cuttingEdge.abreiteR - mitreOffset);
                p21 = coords -
                      y2 * (cuttingEdge.abreiteL - mitreOffset);
            }

            if (Utility.NearEqual(AlphaAngle, 0, 0.01))
            {
                mitreOffset = 0;
            }
            else
            {
                mitreOffset = 0;
            }

            // vdir now runs from this edge's far vertex to the cutting edge's far vertex; the
            // frame is rebuilt around this edge to place p1 and p2.
            vdir = -vdir;

            Vect3 p1;
            Vect3 p2;

            dir2 = vdir;
            dir2.Normalize();
            dir3 = OrientedDirection;
            dir3.Normalize();
            z2 = Vect3.Cross(dir3, dir2);
            z2.Normalize();
            y2 = Vect3.Cross(z2, dir3);
            y2.Normalize();

            // Mirrors the placement of p11 and p21, using this edge's own widths.
            if (!Utility.IsPositiveRotation(OrientedDirection, vdir,
                    commonFaceNormal))
            {
                p1 = coords + (y2 * (abreiteL - mitreOffset));
                p2 = coords - (y2 * (abreiteR - mitreOffset));
            }
            else
            {
                p1 = coords + (y2 * (abreiteR - mitreOffset));
                p2 = coords - (y2 * (abreiteL - mitreOffset));
            }

            Vect3 pa1, pb1;
            Vect3 pa2, pb2;

            // Each width line is a segment 1000 units either side of its point. If the lines only
            // cross outside those segments, no point intersection is found and false is returned.
            pa1 = p11 + (1000 * cuttingEdge.OrientedDirection);
            pb1 = p11 - (1000 * cuttingEdge.OrientedDirection);
            pa2 = p1 + (1000 * OrientedDirection);
            pb2 = p1 - (1000 * OrientedDirection);

            LineSegment3 x = new LineSegment3(pa1, pb1);
            LineSegment3 y = new LineSegment3(pa2, pb2);
            // tmp is where the cutting edge's p11 line crosses this edge's p1 line, the first
            // corner of the cut.
            Intersection intersection = IntersectionUtil.Intersect(x, y);
            if (intersection.IntersectionType !=
                IntersectionType.PointIntersection)
            {
                return false;
            }

            Vect3 tmp = intersection.GetVect3();

            // A mitre pairs the cutting edge's opposite side (p21) with p2, which gives a diagonal
            // cut. A butt joint reuses the p11 side, so both corners lie on the cutting edge's
            // near face line.
            if (isIntersectionMitred)
            {
                pa1 = p21 + (1000 * cuttingEdge.OrientedDirection);
                pb1 = p21 - (1000 * cuttingEdge.OrientedDirection);
            }
            else
            {
                pa1 = p11 + (1000 * cuttingEdge.OrientedDirection);
                pb1 = p11 - (1000 * cuttingEdge.OrientedDirection);
            }

            pa2 = p2 + (1000 * OrientedDirection);
            pb2 = p2 - (1000 * OrientedDirection);
            x = new LineSegment3(pa1, pb1);
            y = new LineSegment3(pa2, pb2);
            intersection = IntersectionUtil.Intersect(x, y);
            if (intersection.IntersectionType !=
                IntersectionType.PointIntersection)
            {
                return false;
            }

            Vect3 tmp2 = intersection.GetVect3();

            // The third point is lifted off the face along its normal, so the plane through tmp,
            // tmp2 and pa3 stands perpendicular to the face.
            Vect3 pa3 = tmp2 + (10 * commonFaceNormal);
            Plane3 pl = new Plane3(tmp, tmp2, pa3);

            // A near-zero normal means the three points are collinear, for example tmp equal to
            // tmp2. The plane then keeps its reset state.
            if (!Utility.NearEqual(Vect3.GetLength(pl.Normal), 0, 1e-5))
            {
                Vect3 planeNormal = pl.Normal;
                Vect3 edgeDir = OrientedEndVertex.HCoords -
                                OrientedStartVertex.HCoords;
                edgeDir.Normalize();
                // edgeDir is made to point from the shared vertex into the edge body; the line
                // below then flips the normal so it points away from the edge.
                if (OrientedEndVertex == cuttingEdge.OrientedStartVertex ||
                    OrientedEndVertex == cuttingEdge.OrientedEndVertex)
                {
                    edgeDir *= -1.0;
                }

                // Here the operator * between two Vect3 values is compared with 0 as a dot
                // product.
                if (planeNormal * edgeDir > 0)
                {
                    planeNormal *= -1.0;
                }

                // Row-vector frame: row 1 is the x axis from tmp toward tmp2, row 2 is the y axis
                // as normal × x, row 3 is the plane normal, and row 4 is the translation to tmp.
                Matrix4x4 mat = new Matrix4x4();
                Vect3 vx = tmp2 - tmp;
                vx.Normalize();
                Vect3 vy = Vect3.Cross(planeNormal, vx);
                vy.Normalize();
                mat.m11 = vx.x;
                mat.m12 = vx.y;
                mat.m13 = vx.z;
                mat.m14 = 0;
                mat.m21 = vy.x;
                mat.m22 = vy.y;
                mat.m23 = vy.z;
                mat.m24 = 0;
                mat.m31 = planeNormal.x;
                mat.m32 = planeNormal.y;
                mat.m33 = planeNormal.z;
                mat.m34 = 0;
                mat.m41 = tmp.x;
                mat.m42 = tmp.y;
                mat.m43 = tmp.z;
                mat.m44 = 1;

                cutPlane.Transformation = mat;

                // The transformation has been stored, but the method still returns false.
                return false;
            }

            return false;
        }

        #endregion

        #region inner angle

        /// <summary>
        /// for infill disposition
        /// </summary>
        public virtual Vect3 GetInnerOrientation()
        {
            // Falls back to collinear edges from Utility.getColinearEdge. If none succeeds, res
            // holds the default vector set by the last failed attempt.
            Vect3 res;
            if (GetInnerOrientationSuccess(out res))
            {
                return res;
            }
            else //get one of the vertical or horizontal edges
            {
                // The foreach casts each entry to HydroWireframeEdge and throws if any entry is of
                // another type.
                List<WireframeEdge> l = Utility.getColinearEdge(this);
                foreach (HydroWireframeEdge colinearEdge in l)
                {
                    if (colinearEdge != this &&
                        colinearEdge.GetInnerOrientationSuccess(out res))
                    {
                        return res;
                    }
                }
            }

            // If every attempt failed, this is either (0,-1,0) or (0,0,1), depending on the
            // direction of the edge tried last.
            return res;
        }

        /// <summary>
        /// Computes the direction an infill should take away from this edge, rotating a vector that
        /// lies along a face about the edge by half the structural angle. A near-vertical edge or a
        /// default gets the fallback vector.
        /// </summary>
        private bool GetInnerOrientationSuccess(out Vect3 result)
        {
            Vect3 directionNorm = OrientedDirection;
            directionNorm.Normalize();
            // 0.9999 equals a tilt of about 0.81° from the z axis. Within that tilt the default is
            // (0,-1,0), otherwise (0,0,1), because z would be parallel to a vertical edge.
            if (System.Math.Abs(Vect3.Dot(directionNorm, Vect3.UnitZ)) > 0.9999)
            {
                result = new Vect3(0.0, -1.0, 0.0);
            }
            else
            {
                result = new Vect3(0.0, 0.0, 1.0);
            }


            // The default vector has already been written to result, so callers get a usable
            // vector even when this returns false.
            if (EdgeType == null || AllFacesCount == 0)
                return false;

            // This covers the same one-face or single-infill slope case as the angle getters; all
            // other cases use the bisector of the first two faces.
            if (AllFacesCount == 1 || (AdjacentFaceCount == 1 &&
                                       EdgeType.EdgeAngleType ==
                                       EdgeAngleTypeEnum.SlopeAngle))
            {
                HydroWireframeFace firstFace = (HydroWireframeFace)FirstFace;
                // Prefers the face with infill, so an edge whose first face is bare and whose
                // second face has infill rotates away from the second face.
                if (!firstFace.HasInfillResource() && SecondFace != null &&
                    ((HydroWireframeFace)SecondFace).HasInfillResource())
                {
                    firstFace = (HydroWireframeFace)SecondFace;
                }

                // Angle types other than One_Angle, SlopeAngle and Two_Angle keep the default
                // result, yet the method still returns true.
                if (EdgeType.EdgeAngleType == EdgeAngleTypeEnum.One_Angle ||
                    EdgeType.EdgeAngleType == EdgeAngleTypeEnum.SlopeAngle)
                {
                    Vect3 vectAlongFace1 = Utility.VectAlongFace(this, firstFace);

                    // When the counter-clockwise angle from the along-face vector to the face
                    // normal about the edge is above π, the rotation is positive; otherwise it is
                    // negative.
                    if (Utility.EnclosingAngleCounterClockwise(vectAlongFace1,
                            firstFace.Normal, OrientedDirection) > System.Math.PI)
                    {
                        result = Vect3.Rotate(vectAlongFace1, StructAngle / 2,
                            OrientedDirection);
                    }
                    else
                    {
                        result = Vect3.Rotate(vectAlongFace1,
                            -(StructAngle / 2), OrientedDirection);
                    }
                }
                else if (EdgeType.EdgeAngleType ==
                         EdgeAngleTypeEnum.Two_Angle)
                {
                    // With neither side angle set, (R + L) / 2 equals StructAngle / 2, so the
                    // One_Angle and Two_Angle paths then agree.
                    Vect3 vectAlongFace1 = Utility.VectAlongFace(this, firstFace);

                    if (Utility.EnclosingAngleCounterClockwise(vectAlongFace1,
                            firstFace.Normal, OrientedDirection) > System.Math.PI)
                    {
                        result = Vect3.Rotate(vectAlongFace1,
                            (StructAngleR + StructAngleL) / 2,
                            OrientedDirection);
                    }
                    else
                    {
                        result = Vect3.Rotate(vectAlongFace1,
                            -((StructAngleR + StructAngleL) / 2),
                            OrientedDirection);
                    }
                }
            }
            else
            {
                // Two or more faces with no slope special case: the result is the bisector that
                // Utility.Bisectrix returns for the first two faces.
                HydroWireframeFace face1 = (HydroWireframeFace)FirstFace;
                HydroWireframeFace face2 = (HydroWireframeFace)SecondFace;

                result = Utility.Bisectrix(this, face1, face2);
            }

            return true;
        }

        /// <summary>
        /// Needs at least two faces and returns false with angle 0 otherwise. It orders the faces
        /// by their covering-face side, then measures counter-clockwise about the unoriented
        /// Direction, so Mirrored does not change the result.
        /// </summary>
        public bool EnclosingAngleCounterClockWise(out double angle)
        {
            angle = 0;
            if (FaceCount <= 1)
            {
                return false;
            }

            WireframeFace f1 = FirstFace;
            WireframeFace f2 = SecondFace;
            // If this edge lies on the left or bottom side of the first face's covering face, the
            // two faces swap roles.
            if (((HydroWireframeFace)f1).CoveringFace.EdgeIsOnLeftSide(this) ||
                ((HydroWireframeFace)f1).CoveringFace.EdgeIsOnBottomSide(this))
            {
                f1 = SecondFace;
                f2 = FirstFace;
            }

            // Vertical edges measure from f2 to -f1, and all others from f1 to -f2.
            if (IsVertical)
            {
                angle = Utility.EnclosingAngleCounterClockwise(f2.Normal,
                    -(f1.Normal), Direction);
            }
            else
            {
                angle = Utility.EnclosingAngleCounterClockwise(f1.Normal,
                    -(f2.Normal), Direction);
            }

            return true;
        }

        #endregion

        #region infills

        /// <summary>
        /// Decided only from the first face, so the result may be SecondFace even when that is
        /// null, for example on an edge with one face lying on its right.
        /// </summary>
        public HydroWireframeFace LeftFace
        {
            get
            {
                if (FirstFace == null)
                {
                    return null;
                }

                if (((HydroWireframeFace)FirstFace).IsOnLeftOfEdge(this))
                {
                    return (HydroWireframeFace)FirstFace;
                }
                else
                {
                    return (HydroWireframeFace)SecondFace;
                }
            }
        }

        /// <summary>
        /// Complement of LeftFace: returns the face that LeftFace does not return, which may also
        /// be null.
        /// </summary>
        public HydroWireframeFace RightFace
        {
            get
            {
                if (FirstFace == null)
                {
                    return null;
                }

                if (((HydroWireframeFace)FirstFace).IsOnLeftOfEdge(this))
                {
                    return (HydroWireframeFace)SecondFace;
                }
                else
                {
                    return (HydroWireframeFace)FirstFace;
                }
            }
        }

        /// <summary>
        /// Unlike LeftFace, this scans every face, so a third face on the left with an infill type
        /// also counts.
        /// </summary>
        public bool HasLeftInfill()
        {
            foreach (HydroWireframeFace hydrowireframeface in AllFaces)
            {
                if ((hydrowireframeface.IsOnLeftOfEdge(this)) &&
                    (hydrowireframeface.InfillType != null))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Any face that is not on the left counts as right.
        /// </summary>
        public bool HasRightInfill()
        {
            foreach (HydroWireframeFace hydrowireframeface in AllFaces)
            {
                if ((!hydrowireframeface.IsOnLeftOfEdge(this)) &&
                    (hydrowireframeface.InfillType != null))
                {
                    return true;
                }
            }

            return false;
        }


        #endregion

        /// <summary>
        /// True only for exactly two faces.
        /// </summary>
        public bool isBetweenCoplanarFaces()
        {
            if (AllFacesCount != 2)
                return false;

            Vect3 nFace1 = mFaces[0].Normal;
            nFace1.Normalize();
            Vect3 nFace2 = mFaces[1].Normal;
            nFace2.Normalize();

            // Faces with opposite normals lie in one plane but do not count as coplanar here.
            return nFace1.ApproximateEquals(ref nFace2);
        }
        
        /// <summary>
        /// Walks past collinear continuations: it takes the opposite vertex and, if an edge there
        /// is collinear with this one within the large tolerance, recurses along it. The result is
        /// the far end of the straight chain.
        /// </summary>
        public HydroWireframeVertex Another3DVertex(WireframeVertex pVertex)
        {
            HydroWireframeVertex res = (HydroWireframeVertex)OppositeVertex(pVertex);

            HydroWireframeVertex previousVertex = res;
            foreach (HydroWireframeEdge otherEdge in
                     res.AllEdges)
            {
                // Only the first collinear edge at each vertex is followed.
                if (otherEdge != this && IsCollinear(otherEdge,
                        ref ApproximateComparer.LargeTolerance))
                {
                    res = otherEdge.Another3DVertex(previousVertex);
                    break;
                }
            }

            return res;
        }

        /// <summary>
        /// True only for an edge classed JackRafter whose collinear run of JackRafter edges touches
        /// an Undercroft or Wallplate edge at any vertex of the run.
        /// </summary>
        public bool IsJackRafter()
        {
            if (EdgeClass != EdgeClassEnum.JackRafter)
                return false;

            List<HydroWireframeEdge> colinearJackRafters =
                new List<HydroWireframeEdge>();
            colinearJackRafters.Add(this);

            HydroWireframeVertex s = StartVertex;
            HydroWireframeEdge old = this;
            bool foundSomething = true;
            // Walks from StartVertex through collinear JackRafter edges, taking the first match at
            // each vertex, until a vertex offers none. The second loop does the same from
            // EndVertex.
            while (foundSomething)
            {
                foundSomething = false;
                foreach (HydroWireframeEdge wireframeedge in s.AllEdges)
                {
                    if ((wireframeedge != old) &&
                        (wireframeedge.EdgeClass == EdgeClassEnum.JackRafter) &&
                        wireframeedge.IsCollinear(old,
                            ref ApproximateComparer.LargeTolerance))
                    {
                        // collinear!
                        colinearJackRafters.Add(wireframeedge);
                        foundSomething = true;
                        s = (HydroWireframeVertex)wireframeedge.OppositeVertex(s);
                        old = wireframeedge;
                        break;
                    }
                }
            }

            s = EndVertex;
            old = this;
            foundSomething = true;
            while (foundSomething)
            {
                foundSomething = false;
                foreach (HydroWireframeEdge wireframeedge in s.AllEdges)
                {
                    if ((wireframeedge != old) &&
                        (wireframeedge.EdgeClass == EdgeClassEnum.JackRafter) &&
                        wireframeedge.IsCollinear(old,
                            ref ApproximateComparer.LargeTolerance))
                    {
                        // collinear!
                        colinearJackRafters.Add(wireframeedge);
                        foundSomething = true;
                        s = (HydroWireframeVertex)wireframeedge.OppositeVertex(s);
                        old = wireframeedge;
                        break;
                    }
                }
            }

            // Checks both vertices of every edge in the run, including this edge itself.
            foreach (HydroWireframeEdge wireframeedge1 in colinearJackRafters)
            {
                foreach (HydroWireframeEdge wireframeedge2 in wireframeedge1
                             .StartVertex.AllEdges)
                {
                    if (wireframeedge2.EdgeClass == EdgeClassEnum.Undercroft ||
                        wireframeedge2.EdgeClass == EdgeClassEnum.Wallplate)
                        return true;
                }

                foreach (HydroWireframeEdge wireframeedge3 in wireframeedge1
                             .EndVertex.AllEdges)
                {
                    if (wireframeedge3.EdgeClass == EdgeClassEnum.Undercroft ||
                        wireframeedge3.EdgeClass == EdgeClassEnum.Wallplate)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only vertical edges are considered; every other edge returns None.
        /// </summary>
        public BladeOrientationEnum getInfillsBladeOrientation()
        {
            BladeOrientationEnum res = BladeOrientationEnum.None;
            if (IsVertical)
            {
                // The lower vertex by z is the bottom; equal heights pick EndVertex.
                HydroWireframeVertex bottom = this.StartVertex.Coords.z >
                                    this.EndVertex.Coords.z
                    ? StartVertex
                    : EndVertex;
                foreach (HydroWireframeFace foundface in
                         bottom.AllFaces)
                {
                    if (foundface.InfillType != null)
                    {
                        BladeOrientationEnum orientation =
                            foundface.InfillType.BladeOrientation;
                        // The first infilled face sets the orientation. A later infill with a
                        // different orientation makes the result None, and faces without infill
                        // are ignored.
                        if (res == BladeOrientationEnum.None)
                        {
                            res = orientation;
                        }
                        else if (res != orientation)
                        {
                            return BladeOrientationEnum.None;
                        }
                    }
                }
            }

            return res;
        }

        #region model object

        /// <summary>
        /// Only clears the flag; UpdateModelObject does the rebuild on its next call.
        /// </summary>
        public void InvalidateModelObject()
        {
            isModelObjectValid = false;
        }

        /// <summary>
        /// Does nothing while the geometry is valid. Otherwise it reloads widths, alpha, contour
        /// and code name, and marks both vertices' model objects and each face's geometry invalid.
        /// </summary>
        public void UpdateGeometry()
        {
            if (!isGeometryValid)
            {
                this.RefreshEdgeDrawingData();

                // The vertices and faces depend on this edge's widths and contour, so they are
                // told to rebuild after the refresh.
                StartVertex.InvalidateModelObject();
                EndVertex.InvalidateModelObject();
                foreach (HydroWireframeFace face in this.AllFaces)
                {
                    face.InvalidateGeometry(false);
                }

                isGeometryValid = true;
            }
        }

        /// <summary>
        /// Rebuilds EndEdgeType from the current edge state. It returns false when the model object
        /// was already valid or generation returned null, and true otherwise, which includes the
        /// case with no edge type.
        /// </summary>
        public bool UpdateModelObject(Framework fwk, H_ErrorPtr error)
        {
            // True means rebuild work is pending; a later generation result can still set it to
            // false.
            bool isModelObjectValidated = !isModelObjectValid;

            if (!isModelObjectValid)
            {
                // Marked valid before the work starts, so a failed generation does not trigger
                // another attempt until InvalidateModelObject is called.
                isModelObjectValid = true;

                EndEdgeTypeModelParameter param =
                    new EndEdgeTypeModelParameter();

                param.bInfillL = this.HasLeftInfill();
                param.bInfillR = this.HasRightInfill();
                param.dAlphaR = 0.0;
                param.dAlphaL = 0.0;

                // One_Angle fills only dAlphaR, and Two_Angle fills both sides. Other angle types,
                // or no edge type, leave both angles at 0.
                if (EdgeType != null)
                {
                    if (EdgeType.EdgeAngleType ==
                        EdgeAngleTypeEnum.One_Angle)
                    {
                        param.dAlphaR = this.StructAngle;
                    }
                    else if (EdgeType.EdgeAngleType ==
                             EdgeAngleTypeEnum.Two_Angle)
                    {
                        param.dAlphaR = this.StructAngleR;
                        param.dAlphaL = this.StructAngleL;
                    }
                }

                param.iAlignementLeft = (int)this.AlignementL;
                param.iAlignementRight = (int)this.AlignementR;

                param.dOffsetInsertLineLeft = 0.0;
                param.dOffsetInsertLineRight = 0.0;

                // The side is decided per face. If both faces report the same side, the second
                // face's value overwrites the first.
                if (FirstFace != null)
                {
                    if (((HydroWireframeFace)FirstFace).IsOnLeftOfEdge(this))
                    {
                        param.dOffsetInsertLineLeft =
                            ((HydroWireframeFace)FirstFace)
                            .GetMaxOffsetInsertLine();
                    }
                    else
                    {
                        param.dOffsetInsertLineRight =
                            ((HydroWireframeFace)FirstFace)
                            .GetMaxOffsetInsertLine();
                    }
                }

                // The same rule as for the first face, so at most one value survives per side.
                if (SecondFace != null)
                {
                    if (((HydroWireframeFace)SecondFace).IsOnLeftOfEdge(this))
                    {
                        param.dOffsetInsertLineLeft =
                            ((HydroWireframeFace)SecondFace)
                            .GetMaxOffsetInsertLine();
                    }
                    else
                    {
                        param.dOffsetInsertLineRight =
                            ((HydroWireframeFace)SecondFace)
                            .GetMaxOffsetInsertLine();
                    }
                }

                // Lane edges get a slope offset: the reference edge's offset at the reference
                // angle minus its offset at this edge's angle. Other edge classes leave
                // dSlopeOffset as the new parameter object starts.
                if ((this.EdgeClass == EdgeClassEnum.RidgeLaneLeft)
                    || (this.EdgeClass == EdgeClassEnum.GutterLane)
                    || (this.EdgeClass == EdgeClassEnum.RidgeLaneRight))
                {
                    HydroWireframeEdge gutterEdge = null;
                    HydroWireframeEdge ridgeEdge = null;
                    HydroWireframeEdge ridgeSymetricalEdge = null;
                    SlopeShape slopeShape = null;

                    HydroWireframeModel hydroModel = this.Model as HydroWireframeModel;

                    // Inside a block the references come from the first block's shape and
                    // slopeShape supplies the reference angle. Outside a block the model's
                    // reference edges are used and their own StructAngle applies.
                    if (IsInBlock)
                    {
                        GetBlockReferenceEdge(ref gutterEdge,
                            ref ridgeEdge,
                            ref ridgeSymetricalEdge,
                            ref slopeShape);
                    }
                    else
                    {
                        gutterEdge = hydroModel.edgeGutterReference;
                        ridgeEdge = hydroModel.edgeRidgeReference;
                        ridgeSymetricalEdge = hydroModel.edgeRidgeSymetricalReference;
                    }
                    
                     
                    switch (this.EdgeClass)
                    {
                        // Gutter: with the reference at 0.6 rad and this edge at 0.5 rad, the
                        // offset is GetSlopeOffset(0.6) - GetSlopeOffset(0.5).
                        case EdgeClassEnum.GutterLane:
                            if (gutterEdge != null)
                            {
                                HydroWireframeEdgeResource res =
                                    (HydroWireframeEdgeResource)gutterEdge
                                        .ValidResource;
                                if (res != null)
                                {
                                    double aux;
                                    if (slopeShape != null)
                                    {
                                        aux = res.GetSlopeOffset(slopeShape.SlopeAngle());
                                    }
                                    else
                                    {
                                        aux = res.GetSlopeOffset(gutterEdge.StructAngle);
                                    }

                                    double aux2 =
                                        res.GetSlopeOffset(this.StructAngle);

                                    param.dSlopeOffset = aux - aux2;
                                }
                            }

                            break;

                        // The right ridge measures from π - StructAngle for both the reference
                        // edge and this edge.
                        case EdgeClassEnum.RidgeLaneRight:
                            if (ridgeEdge != null)
                            {
                                HydroWireframeEdgeResource res =
                                    (HydroWireframeEdgeResource)ridgeEdge
                                        .ValidResource;
                                if (res != null)
                                {
                                    double aux;
                                    if (slopeShape != null)
                                    {
                                        aux = res.GetSlopeOffset(slopeShape
                                            .SlopeAngle());
                                    }
                                    else
                                    {
                                        aux = res.GetSlopeOffset(System.Math.PI -
                                            ridgeEdge.StructAngle);
                                    }

                                    double aux2 = res.GetSlopeOffset(System.Math.PI -
                                        this.StructAngle);

                                    param.dSlopeOffset = aux - aux2;
                                }
                            }

                            break;

                        // The left ridge uses π - StructAngle / 2 instead, for both the reference
                        // edge and this edge.
                        case EdgeClassEnum.RidgeLaneLeft:
                            if (ridgeSymetricalEdge != null)
                            {
                                HydroWireframeEdgeResource res =
                                    (HydroWireframeEdgeResource)ridgeSymetricalEdge
                                        .ValidResource;
                                if (res != null)
                                {
                                    double aux;
                                    if (slopeShape != null)
                                    {
                                        aux =
                                            res.GetSlopeOffset(slopeShape
                                                .SlopeAngle());
                                    }
                                    else
                                    {
                                        aux = res.GetSlopeOffset(System.Math.PI -
                                            ridgeSymetricalEdge.StructAngle /
                                            2.0);
                                    }

                                    double aux2 =
                                        res.GetSlopeOffset(System.Math.PI -
                                            this.StructAngle / 2.0);

                                    param.dSlopeOffset = aux - aux2;
                                }
                            }

                            break;
                    }

                    // The OR only ever sets the model's flag to true; this method never clears it.
                    hydroModel.CuttingErrorRisk |=
                        System.Math.Abs(param.dSlopeOffset) > 1e-6;
                }


                param.bIsJackRafter = this.IsJackRafter();
                param.iBladeOrientation = (int)this.getInfillsBladeOrientation();
                
                // A side index of -1 and a null infill stand for a side with no face or no face
                // resource.
                param.InfillR = null;
                param.SideIndexOnRightInfill = -1;
                if (this.RightFace != null && this.RightFace.ValidResource != null)
                {
                    param.InfillR =
                        ((HydroWireframeFaceResource)this.RightFace.ValidResource)
                        .InfillType;
                    param.SideIndexOnRightInfill =
                        this.RightFace.GetEdgeIndexSide(this);
                }

                param.InfillL = null;
                param.SideIndexOnLeftInfill = -1;
                if (this.LeftFace != null && this.LeftFace.ValidResource != null)
                {
                    param.InfillL =
                        ((HydroWireframeFaceResource)this.LeftFace.ValidResource)
                        .InfillType;
                    param.SideIndexOnLeftInfill =
                        this.LeftFace.GetEdgeIndexSide(this);
                }

                // The old object is kept so it can be compared with the new one and released
                // afterwards.
                EndEdgeType oldEndEdgeType = EndEdgeType;
                if (this.EdgeType != null)
                {
                    this.EndEdgeType = this.EdgeType.GenerateModelObject(fwk.CFramework,
                        param, this.EditId, error);
                    isModelObjectValidated = this.EndEdgeType != null;
                }

                // A null result from generation is replaced by an empty EndEdgeType, so later
                // reads never meet null.
                if (!isModelObjectValidated)
                    this.EndEdgeType = new EndEdgeType();

                bool hasChanged;
                // Without an edge type, EndEdgeType stays the old object; any non-null pointer it
                // holds counts as a change, so the geometry is rebuilt.
                if (EdgeType == null && !EndEdgeType.is_nullptr())
                {
                    hasChanged = true;
                }
                else
                {
                    hasChanged = !EndEdgeType.PointersAreEquals(oldEndEdgeType);
                }

                // Releases the previous object only when a different one has replaced it, so a
                // kept object is never released.
                if (oldEndEdgeType != null && !ReferenceEquals(oldEndEdgeType, EndEdgeType))
                    oldEndEdgeType.Release();

                // Only a real change invalidates the geometry, which makes the next UpdateGeometry
                // call reload widths and the contour.
                if (hasChanged)
                {
                    InvalidateGeometry();
                }
            }

            // With EdgeType null and work pending, this stays true.
            return isModelObjectValidated;
        }
        
        
        /// <summary>
        /// Reads the references from the shape of the first block in the group's chain only. If
        /// that block is not an IHydroBlock, all outputs stay null and false is returned.
        /// </summary>
        private bool GetBlockReferenceEdge(ref HydroWireframeEdge gutter, ref HydroWireframeEdge ridge, ref HydroWireframeEdge ridgeSymetrical, ref SlopeShape shape)
        {
            gutter = null;
            ridge = null;
            ridgeSymetrical = null;
            shape = null;

            BuildingBlockChain blockChain = ((BuildingBlockWireframeObject)this.Group).BuildingBlockChain;
            // Only the first element is read, and the return value of MoveNext is not checked.
            System.Collections.Generic.IEnumerator<BuildingBlock> enumerator = blockChain.Blocks.GetEnumerator();
            enumerator.MoveNext();
            IHydroBlock hydroblock = enumerator.Current as IHydroBlock;
            if (hydroblock != null)
            {
                shape = hydroblock.ShapeReference;
                gutter = hydroblock.ShapeReference.edgeGutterReference;
                ridge = hydroblock.ShapeReference.edgeRidgeReference;
                ridgeSymetrical = hydroblock.ShapeReference.edgeRidgeSymetricalReference;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Copies the drawing values out of EndEdgeType. With no edge type, or a status of
        /// ErrorDuringExecution, only the contour is cleared, and the widths, alpha and code name
        /// keep their previous values.
        /// </summary>
        public void RefreshEdgeDrawingData()
        {
            EdgeTypeReferencePtr edgeType = this.EdgeType;

            // Both the edge type and a status other than an execution error are needed before
            // anything is read.
            if (edgeType != null &&
                this.ModelStatus != ModelExecutionStatusEnum.ErrorDuringExecution)
            {
                double d;
                if ((this.EndEdgeType != null) &&
                    (this.EndEdgeType.Getd("ABREITE_L", out d) ||
                     this.EndEdgeType.Getd("WIDTH_L", out d)))
                {
                    this.Abreite_L = d;
                }
                else
                {
                    this.Abreite_L = 0.0;
                }

                if ((this.EndEdgeType != null) &&
                    (this.EndEdgeType.Getd("ABREITE_R", out d) ||
                     this.EndEdgeType.Getd("WIDTH_R", out d)))
                {
                    this.Abreite_R = d;
                }
                else
                {
                    this.Abreite_R = 0.0;
                }

                if ((this.EndEdgeType != null) && this.EndEdgeType.Getd("ABREITE_T", out d))
                {
                    this.Abreite_I = d;
                }
                else
                {
                    this.Abreite_I = 0.0;
                }

                if ((this.EndEdgeType != null) && this.EndEdgeType.Getd("ABREITE_B", out d))
                {
                    this.Abreite_O = d;
                }
                else
                {
                    this.Abreite_O = 0.0;
                }

                // A missing value reads as 0 and is then replaced: 0 gives 5, 1200 gives 5, and 20
                // stays 20. The same applies to all four widths.
                if (this.Abreite_L <= 0 || this.Abreite_L > 1000)
                {
                    this.Abreite_L = 5; // default value
                }

                if (this.Abreite_R <= 0 || this.Abreite_R > 1000)
                {
                    this.Abreite_R = 5; // default value
                }

                if (this.Abreite_I <= 0 || this.Abreite_I > 1000)
                {
                    this.Abreite_I = 5; // default value
                }

                if (this.Abreite_O <= 0 || this.Abreite_O > 1000)
                {
                    this.Abreite_O = 5; // default value
                }

                // Alpha is reset to 0 without an end-edge object, which makes CalculateOffset
                // return 0 for it.
                if (this.EndEdgeType != null)
                {
                    this.AlphaAngle = this.EndEdgeType.GetDrawingAngle("ALPHA");
                }
                else
                {
                    this.AlphaAngle = 0.0;
                }

                ComplexShape aShape = new ComplexShape();
                double angle = 0;

                // amadeusInterface comes from the static InterfClass import; it fills the shape
                // and rotation angle that the new contour is built from.
                amadeusInterface.GetEdgeDrawing(this.EndEdgeType, aShape, ref angle);
                this.SetComplexContour(aShape, angle);

                // The code name is only updated when an end-edge object exists; otherwise the
                // previous name remains.
                if (this.EndEdgeType != null)
                {
                    string aux;
                    this.EndEdgeType.GetEdgeCodeName(out aux);
                    this.CodeName = aux;
                }
            }
            else
            {
                // This also runs when the edge type exists but the model status is
                // ErrorDuringExecution.
                this.ResetContour();
            }
        }

        #endregion
    }
}
