/*
 * Provides the base for interactive modeler tools that cut wireframe faces with a plane through
 * the point under the mouse. GetSegments picks a face, chooses a cutting plane from the face and
 * Orientation, may snap it to the face's gravity centre or a nearby vertex, and stores the hit
 * face, hit point and culled preview cuts in shared fields. DrawFeedBackSegments,
 * DrawFeedbackDimension and AddSegments read those fields, so they rely on a successful
 * GetSegments first. AddSegments creates the real edges group by group, gathers the new vertices
 * and edges by infill type reference, then runs class analysis and applies edge, node and infill
 * types to the touched topology.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Framework3D.Geometry;
using Kernel.dotnet.Framework;
using FwkEditor3D.Controler;
using Framework3D.VirtualDatabase;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Wireframe;
using Kernel.dotnet.SceneGraph;
using Line = Kernel.dotnet.SceneGraph.Line;
using Framework3D.VirtualDatabase.LockDimensionInfo;
using GlmSharp;

namespace FwkEditor3D.Tools.Modeler
{
    /// <summary>
    /// Single-precision start/end pair, used for the preview geometry built from the
    /// double-precision split results.
    /// </summary>
    public struct LineSegment3D
    {
        public vec3 Start;
        public vec3 End;
        public LineSegment3D(vec3 start, vec3 end)
        {
            Start = start;
            End = end;
        }
    }

    public abstract class AbsModelerTool : FeedbackTool
    {
        /// <summary>
        /// One preview cut: Center is where the edge will be created, Left and Right are offset
        /// copies drawn only as feedback, SubGroup holds cuts found inside the face's infill grid,
        /// and the lock dimension trees are written onto the covering face once the cut is made.
        /// </summary>
        protected class SplittingEdgeInformation
        {
            public LineSegment3D Left;
            public LineSegment3D Center;
            public LineSegment3D Right;
            public bool IsSnapped;
            public HydroWireframeFace SplittedFace;
            public WireframeGroup SplittedGroup;

            public List<SplittingEdgeInformation> SubGroup;

            public LockDimensionTree HorizontalLockDimensionTree;
            public LockDimensionTree VerticalLockDimensionTree;
        }

        public ModelerSegmentOrientation Orientation { get; set; }

        #region Protected Fields

        protected Framework3D.VirtualDatabase.Framework mFramework;

        protected Vect3F mHitPoint;
        protected HydroWireframeFace mLastHitFace;
        /// <summary>
        /// When true, only the picked face is cut; otherwise every eligible top-level face of the
        /// operation group is tested against the cutting plane.
        /// </summary>
        public  bool                 LimitedToFace;
        /// <summary>
        /// Filled by GetSegments with the culled cuts; read by both feedback drawing and
        /// AddSegments.
        /// </summary>
        protected List<SplittingEdgeInformation> mSegments;

        #endregion Protected Fields

        #region Public Properties

        /// <summary>
        /// The camera
        /// </summary>
        public Camera Camera { get; set; }

        public HydroWireframeFace LastHitFace
        {
            get { return mLastHitFace; }
        }
        protected MouserPicker picker = new MouserPicker();

        #endregion Public Properties

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AbsModelerTool" /> class.
        /// </summary>
        /// <param name="framework">The framework.</param>
        /// <param name="scene">The scene.</param>
        /// <param name="camera"></param>
        /// <param name="orientation"></param>
        public AbsModelerTool(
            Framework3D.VirtualDatabase.Framework           framework,
            Framework3D.VirtualDatabase.FrameworkScene      scene,
            Camera                                          camera,
            ModelerSegmentOrientation                       orientation
        ) : base(scene)
        {
            mFramework = framework;
            Orientation = orientation;
            Camera = camera;

        }

        #endregion Public Constructors

        #region Protected Methods

        /// <summary>
        /// Draws each cut as two solid side lines around a stippled centre line, in green when
        /// snapping succeeded, and reports whether there was anything to draw.
        /// </summary>
        protected bool DrawFeedBackSegments()
        {
            foreach (SplittingEdgeInformation segment in mSegments)
            {
                vec4 ccolor = segment.IsSnapped ? new vec4(0, 1, 0.13f, 1) : FeedbackColor;
                
                Line rightLine = new Line(segment.Right.Start, segment.Right.End, ccolor);
                AddFeedback(rightLine);

                Line leftLine = new Line(segment.Left.Start, segment.Left.End, ccolor);
                AddFeedback(leftLine);

                StippledLine lineStart = new StippledLine(segment.Center.Start, segment.Center.End, ccolor);
                AddFeedback(lineStart);
            }
            return mSegments.Count() > 0;
        }

        /// <summary>
        /// Relies on mLastHitFace and mHitPoint from a successful GetSegments; shows the distances
        /// from the hit point to both ends of the cut on the picked face.
        /// </summary>
        protected void DrawFeedbackDimension()
        {
            Vect3 cuttingPlaneNormal;
            // Horizontal faces start from a Y normal, other faces from Z; for orientations other
            // than Vertical the cross product with the face normal gives a plane normal lying in
            // the face. Example: a face with normal X gives Cross(Z, X) = Y.
            if (mLastHitFace.IsHorizontal)
                cuttingPlaneNormal = Vect3.UnitY;
            else
                cuttingPlaneNormal = Vect3.UnitZ;
            if (Orientation != ModelerSegmentOrientation.Vertical)
            {
                cuttingPlaneNormal = Vect3.Cross(cuttingPlaneNormal, mLastHitFace.Normal);
            }

            Plane3 cuttingPlane = new Plane3(mHitPoint, cuttingPlaneNormal);
            List<LineSegment3> segments = mLastHitFace.SplitByPlane(cuttingPlane, true);
            if (segments == null)
            {
                return;
            }

            LineSegment3 lineSeg = segments.FirstOrDefault();
            Matrix4x4 invMat = mLastHitFace.InverseTransform;
            // A face can yield several segments, as a concave outline cut by one plane does; the
            // segment that holds the hit point is found in face-local 2D coordinates, and the
            // first segment is kept when none matches.
            if (segments.Count > 1)
            {
                
                foreach (var segment in segments)
                {
                    Vect2 start = Vect3.Transform(segment.Start, invMat).XY;
                    Vect2 end = Vect3.Transform(segment.End, invMat).XY;
                    Vect2 split = Vect3.Transform(mHitPoint, invMat).XY;
                    if (Framework3D.Utility.PointsAlignedAndInOrder(start, split, end))
                    {
                        lineSeg = segment;
                        break;
                    }
                }
            }

            if (lineSeg != null)
            {

               
                
                // Two dimensions split at the hit point, one for each side of the cut.
                Dimension startZone = new Dimension(
                    new vec3((float) lineSeg.Start.x, (float) lineSeg.Start.y, (float) lineSeg.Start.z),
                    new vec3(mHitPoint.x, mHitPoint.y, mHitPoint.z)
                );
                AddFeedback(startZone);

                Dimension endZone = new Dimension(
                    new vec3(mHitPoint.x, mHitPoint.y, mHitPoint.z),
                    new vec3((float) lineSeg.End.x, (float) lineSeg.End.y, (float) lineSeg.End.z)
                );
                AddFeedback(endZone);
            }
        }

        protected void AddSegments()
        {
            ApplySplitEdgeInformation(mSegments);
        }

        /// <summary>
        /// Segments that carry a SubGroup are not cut themselves; only their nested cuts are
        /// applied, through recursion. The type classification is deferred until all edges of this
        /// level exist, so each key's bin holds every edge created for it.
        /// </summary>
        private void ApplySplitEdgeInformation(List<SplittingEdgeInformation> splitEdgeInfo, InfillTypeReferencePtr typeReferences = null)
        {
            if (splitEdgeInfo.Count == 0)
            {
                return;
            }

            Dictionary<InfillTypeReferencePtr, Tuple<Framework3D.VirtualDatabase.BuildingTypeEnum, HashSet<WireframeVertex>, HashSet<WireframeEdge>>> cutZoneInfo 
                = new Dictionary<InfillTypeReferencePtr, Tuple<Framework3D.VirtualDatabase.BuildingTypeEnum, HashSet<WireframeVertex>, HashSet<WireframeEdge>>>();
            // Shared key for every segment outside a sash-in-infill, so all of their new vertices
            // and edges land in one bin.
            InfillTypeReferencePtr commonInfill = new InfillTypeReferencePtr();
            foreach (SplittingEdgeInformation segment in splitEdgeInfo)
            {
                // First, do subsegment
                if (segment.SubGroup != null)
                {
                    ApplySplitEdgeInformation(segment.SubGroup, segment.SplittedFace.InfillType);
                }
                else
                {

                    BuildingTypeEnum currentModelType = Framework3D.VirtualDatabase.BuildingTypeEnum.Undefined;
                    // Edge creation happens inside the segment's own group, and this push is
                    // matched by the pop at the end of the branch.
                    mFramework.Wireframe.PushOperationGroup(segment.SplittedGroup);
                    // A sash nested in an infill group takes its type references from the infill's
                    // parent face and keeps an Undefined model type; any other group uses the
                    // framework building type.
                    if (mFramework.Wireframe.OperationGroup is HydroWireframeSash && segment.SplittedGroup.ParentGroup is HydroWireframeInfillGroup)
                    {
                        typeReferences = (segment.SplittedGroup.ParentGroup as HydroWireframeInfillGroup).ParentFace.InfillType;
                    }
                    else
                    {
                        currentModelType = mFramework.BuildingType;
                        typeReferences = commonInfill;
                    }
                    // Created from the float Center line, so the edge matches the previewed
                    // position.
                    Vect3 startPointOfCutZone = new Vect3(segment.Center.Start.x, segment.Center.Start.y, segment.Center.Start.z);
                    Vect3 endPointOfCutZone = new Vect3(segment.Center.End.x, segment.Center.End.y, segment.Center.End.z);
                    // Render edge subdividing Wireframe 
                    HydroWireframeEdge cutEdge = mFramework.Wireframe.CreateEdgeAndSplitFace(startPointOfCutZone, endPointOfCutZone, segment.SplittedFace);
                    ((HydroWireframeFace)cutEdge.AllFaces.First()).CoveringFace.HorizontalLockDimTree = segment.HorizontalLockDimensionTree;
                    ((HydroWireframeFace)cutEdge.AllFaces.First()).CoveringFace.VerticalLockDimTree   = segment.VerticalLockDimensionTree;

                    // check parent effect
                    if (cutZoneInfo.ContainsKey(typeReferences))
                    {
                        // update bin for this grid
                        Tuple<BuildingTypeEnum, HashSet<WireframeVertex>, HashSet<WireframeEdge>> update = cutZoneInfo[typeReferences];
                        update.Item2.UnionWith(new HashSet<WireframeVertex>() { cutEdge.StartVertex, cutEdge.EndVertex });
                        update.Item3.UnionWith(new HashSet<WireframeEdge>() { cutEdge });
                    }
                    else
                    {
                        // add cut zone information
                        cutZoneInfo.Add(typeReferences, new Tuple<BuildingTypeEnum, HashSet<WireframeVertex>, HashSet<WireframeEdge>>(
                            currentModelType,
                            new HashSet<WireframeVertex>() { cutEdge.StartVertex, cutEdge.EndVertex },
                            new HashSet<WireframeEdge>() { cutEdge }
                            )
                        );
                    }
                    mFramework.Wireframe.PopOperationGroup(true);
                }
            }
            // Apply classes and types for each cut zone
            foreach (KeyValuePair<InfillTypeReferencePtr, Tuple<Framework3D.VirtualDatabase.BuildingTypeEnum, HashSet<WireframeVertex>, HashSet<WireframeEdge>>> infillSplitWork in cutZoneInfo)
            {
                FindClassAndApplyRessource(
                    infillSplitWork.Key,
                    infillSplitWork.Value.Item1,
                    infillSplitWork.Value.Item2,
                    infillSplitWork.Value.Item3
                );
            }
        }

        /// <summary>
        /// Find class and apply ressource.
        /// </summary>
        /// <param name="modelType"></param>
        /// <param name="createdVertices">The created vertices.</param>
        /// <param name="createdEdges"></param>
        private void FindClassAndApplyRessource(InfillTypeReferencePtr typeReferences, BuildingTypeEnum modelType, HashSet<WireframeVertex> createdVertices, HashSet<WireframeEdge> createdEdges)
        {
            // Every edge and face touching a new vertex is collected, so the existing edges that
            // were split and both halves of the cut face are retyped too.
            HashSet<WireframeEdge> modifiedEdges = new HashSet<WireframeEdge>();
            HashSet<WireframeFace> modifiedFaces = new HashSet<WireframeFace>();
            foreach (var vertex in createdVertices)
            {
                vertex.AllEdges.ToList().ForEach(e => modifiedEdges.Add(e));
                vertex.AllFaces.ToList().ForEach(f => modifiedFaces.Add(f));
            }

            EdgeTypeReferenceList edgeTypes;
            NodeTypeReferenceList nodeTypes;
            InfillTypeReferenceList infillTypes;
            // Type lists come from the infill's references when they point to a valid model
            // object, otherwise from the framework-wide lists.
            if (typeReferences.IsModelObjectValid)
            {
                edgeTypes = typeReferences.EdgeTypes;
                nodeTypes = typeReferences.NodeTypes;
                infillTypes = typeReferences.InfillTypes;
            }
            else
            {
                edgeTypes = mFramework.EdgeTypes;
                nodeTypes = mFramework.NodeTypes;
                infillTypes = mFramework.InfillTypes;
            }
            // Class analysis runs only on the created edges and vertices, but edge and infill
            // types are then applied to the wider modified sets.
            Framework3D.Geometry.EdgeClass.ModelAnalysis(createdEdges, modelType);
            Framework3D.Geometry.NodeClass.ModelAnalysis(createdVertices, modelType);

            mFramework.ApplyEdgeTypeFromEdgeClass(
                modifiedEdges,
                edgeTypes,
                true
            );
            mFramework.ApplyNodeTypeFromNodeClass(
                createdVertices,
                nodeTypes,
                true
            );
            mFramework.ApplyInfillTypeFromInfillClass(
                modifiedFaces,
                infillTypes,
                true
            );
        }

        /// <summary>
        /// Returns false and clears mLastHitFace when the pick hits an edge or an unusable face;
        /// returns true once mSegments is rebuilt, even if it ends up empty.
        /// </summary>
        protected bool GetSegments(Point pMousepos, bool exploreSubLevel = false)
        {
            picker.Pick(pMousepos, Camera, Scene);

            // A pick that includes an edge takes priority, so no cut is offered while hovering an
            // edge.
            if (picker.ContainsType<HydroWireframeEdge>())
            {
                mLastHitFace = null;
                return false;
            }

            // Candidate faces are those of the operation group with no infill, plus the empty
            // faces inside their infill grids; Union removes duplicates.
            List<WireframeFace> allDoor =
                mFramework.Wireframe.OperationGroup.FacesRecursive.Where(f => (f as HydroWireframeFace).InfillGrid.IsEmpty) // faces without infill
                .Union( // or infill grid faces without infill
                    mFramework.Wireframe.OperationGroup.FacesRecursive.SelectMany(
                            f => (f as HydroWireframeFace).InfillGrid.FacesRecursive)
                        .Where(f => (f as HydroWireframeFace).InfillGrid.IsEmpty))
                .ToList();

            vec3 hitpoint = default(vec3);
            HydroWireframeFace hitedFace = picker.RetrieveOneFiltered(ref hitpoint, allDoor) as HydroWireframeFace;
            // The hit point is stored even when no face qualifies below.
            mHitPoint = new Vect3F(hitpoint.x, hitpoint.y, hitpoint.z);

            if (hitedFace != null && !hitedFace.LiesOnGround && !hitedFace.IsHidden)
            {
                mLastHitFace = hitedFace;
                Vect3 cuttingPlaneNormal;
                if (mLastHitFace.IsHorizontal)
                    cuttingPlaneNormal = Vect3.UnitY;
                else
                    cuttingPlaneNormal = Vect3.UnitZ;
                // Vertical keeps the base axis (negated); other orientations use the in-face
                // normal, as in DrawFeedbackDimension.
                if (Orientation == ModelerSegmentOrientation.Vertical)
                {
                    cuttingPlaneNormal = -cuttingPlaneNormal;
                }
                else
                {
                    cuttingPlaneNormal = Vect3.Cross(cuttingPlaneNormal, mLastHitFace.Normal);
                }

                Plane3 cuttingPlane = new Plane3(mHitPoint, cuttingPlaneNormal);
                // Snapping can move mHitPoint and replace cuttingPlane, so both must be set before
                // the faces are split.
                bool isSnapped = TrySnapToCenterOrCloseVertex(ref mHitPoint, cuttingPlaneNormal, ref cuttingPlane);
                // Without LimitedToFace, only top-level faces with empty infill grids that also
                // belong to the operation group are cut.
                var faces =
                    LimitedToFace ?
                    new List<WireframeFace>() { hitedFace } : 
                    mFramework.Wireframe.Faces.Where(f => (f as HydroWireframeFace).InfillGrid.IsEmpty && mFramework.Wireframe.OperationGroup.FacesRecursive.Contains(f));
                mSegments = GetSplittingLines(cuttingPlane, faces, isSnapped, exploreSubLevel);
                return true;
            }
            else
            {
                mLastHitFace = null;
                return false;
            }
        }

        /// <summary>
        /// Cuts every face that is not on the ground, descending into infill grids when
        /// exploreSubLevel is set, then culls the results to those linked to the picked face.
        /// </summary>
        protected List<SplittingEdgeInformation> GetSplittingLines(Plane3 cuttingPlane, IEnumerable<WireframeFace> faces, bool isSnapped, bool exploreSubLevel)
        {
            List<SplittingEdgeInformation> result = new List<SplittingEdgeInformation>();
            foreach (HydroWireframeFace f in faces)
            {
                if (!f.LiesOnGround)
                {
                    List<SplittingEdgeInformation> sub = null;
                    // The recursive call also culls against mLastHitFace, so sub cuts survive only
                    // when they lie on that face or connect to a cut that does.
                    if (!f.InfillGrid.IsEmpty & exploreSubLevel)
                    {
                        sub = GetSplittingLines(cuttingPlane, f.InfillGrid.FacesRecursive, isSnapped, exploreSubLevel);
                    }

                    List<LineSegment3> splits = f.SplitByPlane(cuttingPlane, true);
                    if (splits != null)
                    {
                        foreach (LineSegment3 seg in splits)
                        {

                            LineSegment3D center = new LineSegment3D(
                                new vec3((float)seg.Start.x, (float)seg.Start.y, (float)seg.Start.z),
                                new vec3((float)seg.End.x, (float)seg.End.y, (float)seg.End.z)

                            );
                            // The side lines sit 20 units away, in the face plane and
                            // perpendicular to the cut. Example: a cut along Y on a face with
                            // normal X gives Cross(Y, X) = -Z, so Left is shifted by (0, 0, -20)
                            // and Right by (0, 0, 20).
                            Vect3 dist = Vect3.Cross(seg.DirectionVector, f.Normal).Normalized * 20;
                            vec3 offset = new vec3((float)dist.x, (float)dist.y, (float)dist.z);

                            result.Add(new SplittingEdgeInformation()
                            {
                                Left = new LineSegment3D(
                                center.Start + offset,
                                center.End + offset
                                    ),
                                Center = center,
                                Right = new LineSegment3D(
                                center.Start - offset,
                                center.End - offset

                                ),
                                IsSnapped = isSnapped,
                                SplittedFace = f,
                                SplittedGroup = f.Group,
                                SubGroup = sub,
                                HorizontalLockDimensionTree=new LockDimensionTree(f.CoveringFace.HorizontalLockDimTree),
                                VerticalLockDimensionTree=new LockDimensionTree(f.CoveringFace.VerticalLockDimTree)
                            });
                        }
                    }
                }
            }
            List<SplittingEdgeInformation> clearSegments = CullSegments(result);
            return clearSegments;
        }

        /// <summary>
        /// Starts from the cuts on the picked face and keeps adding cuts linked to any chosen one,
        /// either by sharing a face or covering face, or by having an end point within 300 units of
        /// a chosen end point; cuts linked to none are dropped. If no cut lies on the picked face,
        /// the result is empty.
        /// </summary>
        private List<SplittingEdgeInformation> CullSegments(List<SplittingEdgeInformation> segments)
        {
            List<SplittingEdgeInformation> croppedSegments = new List<SplittingEdgeInformation>(segments);
            List<SplittingEdgeInformation> choosenSegments = new List<SplittingEdgeInformation>();
            // From current pick face
            foreach (SplittingEdgeInformation segment in croppedSegments)
            {
                if (segment.SplittedFace == mLastHitFace)
                    choosenSegments.Add(segment);
            }
            foreach (SplittingEdgeInformation segment in choosenSegments)
            {
                croppedSegments.Remove(segment);
            }

            // gather segments connected to the chosen ones
            for (int i = croppedSegments.Count - 1; i >= 0; --i)
            {
                SplittingEdgeInformation split = croppedSegments[i];
                foreach (SplittingEdgeInformation segment in choosenSegments)
                {
                    if (split.SplittedFace == segment.SplittedFace || split.SplittedFace.CoveringFace == segment.SplittedFace.CoveringFace)
                    {
                        // The break right after Add is needed because choosenSegments is being
                        // enumerated; setting i to Count makes the next --i restart the scan from
                        // the end, so newly chosen cuts can pull in further ones.
                        choosenSegments.Add(split);
                        croppedSegments.Remove(split);
                        i = croppedSegments.Count;
                        break;
                    }
                    else if (
                        vec3.ApproxEqual(split.Center.Start, segment.Center.Start, 300) ||
                        vec3.ApproxEqual(split.Center.Start, segment.Center.End, 300) ||
                        vec3.ApproxEqual(split.Center.End, segment.Center.Start, 300) ||
                        vec3.ApproxEqual(split.Center.End, segment.Center.End, 300)
                        )
                    {
                        choosenSegments.Add(split);
                        croppedSegments.Remove(split);
                        i = croppedSegments.Count;
                        break;
                    }
                }
            }

            return choosenSegments;
        }

        /// <summary>
        /// Tries each cut of the picked face in turn and stops at the first that snaps; on success
        /// the hit point is projected onto the cut line, shifted by the snap offset, and the plane
        /// is rebuilt through it with the same normal.
        /// </summary>
        private bool TrySnapToCenterOrCloseVertex(ref Vect3F pHitPoint, Vect3 cuttingPlaneNormal, ref Plane3 cuttingPlane)
        {
            List<LineSegment3> possibleSegments = mLastHitFace.SplitByPlane(cuttingPlane, true);
            if (possibleSegments == null)
                return false;
            foreach (LineSegment3 seg in possibleSegments)
            {
                bool testOk = false;
                Matrix4x4 offset = Matrix4x4.Identity;
                Vect3 proj = seg.Line.Project(mLastHitFace.GravityCenter);
                // Snaps to the centre when the gravity centre lies within 50 units of the cut
                // line. Example: a centre 30 units away translates the cut by those 30 units onto
                // it.
                if (Vect3.Distance(mLastHitFace.GravityCenter, proj) < 50)
                {
                    offset = Matrix4x4.CreateTranslation(mLastHitFace.GravityCenter - proj);
                    testOk = true;
                }
                else
                {
                    // Otherwise a cut end within 50 units of a neighbouring vertex is moved onto
                    // that vertex, with start tested before end.
                    IEnumerable<WireframeVertex> LockDimmable = CollectNeighborVerticesIncludingInfillGrid(ref mLastHitFace);

                    foreach (WireframeVertex vert in LockDimmable)
                    {
                        if (Vect3.Distance(seg.Start, vert.Coords) < 50)
                        {
                            offset = Matrix4x4.CreateTranslation(vert.Coords - seg.Start);
                            testOk = true;
                            break;
                        }
                        if (Vect3.Distance(seg.End, vert.Coords) < 50)
                        {
                            offset = Matrix4x4.CreateTranslation(vert.Coords - seg.End);
                            testOk = true;
                            break;
                        }
                    }
                }
                if (testOk)
                {
                    Vect3 projHitPoint = seg.Line.Project(pHitPoint);
                    pHitPoint = (Vect3F)offset.HomogeneTransform(projHitPoint);
                    cuttingPlane = new Plane3(pHitPoint, cuttingPlaneNormal);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Gathers the vertices of faces next to the picked face, or next to its enclosing infill
        /// face when the picked face belongs to a sash, including the vertices of their infill
        /// grids.
        /// </summary>
        private IEnumerable<WireframeVertex> CollectNeighborVerticesIncludingInfillGrid(ref HydroWireframeFace face)
        {
            HashSet<WireframeVertex> results = new HashSet<WireframeVertex>();
            HydroWireframeFace hitsash = face;
            if (face.Group is HydroWireframeSash)
            {
                // This climbs from a sash face to the infill face that holds it, repeating through
                // nested sashes. The exit test only runs when the parent group is not an infill
                // group. Any parent group that is not an infill group ends the loop.
                while (hitsash.Group is HydroWireframeSash)
                {
                    if (hitsash.Group.ParentGroup is HydroWireframeInfillGroup)
                    {
                        // The loop carries on from this parent face, so nested sashes are climbed
                        // until a face outside a sash is reached.
                        hitsash = (hitsash.Group.ParentGroup as HydroWireframeInfillGroup).ParentFace;
                    }
                    else if (hitsash.Group.ParentGroup.Parent == null || hitsash.Group.ParentGroup.Parent is HydroWireframeModel)
                        break;
                    else
                        break;
                }
            }
            HashSet<WireframeFace> inspectable = new HashSet<WireframeFace>();
            // Vertical uses faces on the horizontal edges and Horizontal uses faces on the
            // vertical edges; any other orientation leaves the set empty, so no vertex snapping
            // takes place.
            if (Orientation == ModelerSegmentOrientation.Vertical)
            {
                inspectable.UnionWith(
                    hitsash.AllEdges.Where(ed => ed.IsHorizontal).SelectMany(ed => ed.AllFaces)
                );
            }
            else if (Orientation == ModelerSegmentOrientation.Horizontal)
            {
                inspectable.UnionWith(
                    hitsash.AllEdges.Where(ed => ed.IsVertical).SelectMany(ed => ed.AllFaces)
                );
            }
            foreach (HydroWireframeFace f in inspectable)
            {
                results.UnionWith(f.Verts);
                if (!f.InfillGrid.IsEmpty)
                {
                    results.UnionWith(f.InfillGrid.VerticesRecursive);
                }
            }
            return results;
        }

        #endregion Protected Methods
    }
}
