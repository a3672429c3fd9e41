/*
 * Builds the dimension lines shown for a covering face, or for the sashes of a face's infill grid,
 * and stores them in VerticalDimensionInfo and HorizontalDimensionInfo as groups of two-point
 * items with direction, overlap vectors and lock flags. generateDimensions first adds the overall
 * width and height of the covering face. It then turns lists of collinear edges into local
 * dimension chains, which are deduplicated, pruned, completed to the face's bounding box, reduced
 * by inclusion and grouped with the face's own edges. Last, it rebuilds the visual
 * locked-dimension maps level by level from the lock trees. generateSashsDimensions follows the
 * same pattern per sash, each in its own coordinate frame. The two display-direction fields are
 * written by the global-dimension builders and read by every later add step, so in each run the
 * global step must come before the local one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Framework3D.Geometry;
using Framework3D.VirtualDatabase.LockDimensionInfo;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Kernel.dotnet.Framework;
using Vect2 = Welnevan.Math.LinearAlgebra.Vect2;
using Vect3 = Welnevan.Math.LinearAlgebra.Vect3;

namespace Framework3D.VirtualDatabase.Dimensions
{
    /// <summary>
    /// One instance is reused across runs: every generate call clears the two dimension lists
    /// before refilling them, while the display directions carry over until a global build replaces
    /// them.
    /// </summary>
    public class CoveringFaceDimensionGenerator
    {
        #region Properties

        public bool globalDimensionLockable { get; set; } = true;


        /// <summary>
        /// Output of the last run. Each DimensionInfo holds one row or column of items. Global
        /// entries are always added before local ones, so later steps can look back at the globals
        /// already present.
        /// </summary>
        public List<DimensionInfo> VerticalDimensionInfo { get; private set; } = new List<DimensionInfo>();
        public List<DimensionInfo> HorizontalDimensionInfo { get; private set; } = new List<DimensionInfo>();

        /// <summary>
        /// Visual locked items keyed by depth in the vertical lock tree: the root is depth 0 and
        /// each level of children adds one. All nodes of a level share one DimensionInfo. Only
        /// generateDimensions rebuilds this map.
        /// </summary>
        public Dictionary<int, DimensionInfo> VerticalVisualLockedDimensionMap { get; private set; } =
            new Dictionary<int, DimensionInfo>();

        /// <summary>
        /// Same layout as the vertical map, built from the horizontal lock tree.
        /// </summary>
        public Dictionary<int, DimensionInfo> HorizontalVisualLockedDimensionMap { get; private set; } =
            new Dictionary<int, DimensionInfo>();

        public bool globalDimensionLockedDefaultState { get; set; }

        #endregion

        #region Fields

        /// <summary>
        /// Unit vector along which horizontal dimensions are offset from the measured geometry; the
        /// vertical counterpart follows. Both are overwritten by buildGlobalDimension or
        /// buildGlobalSashDimension and read by the overlap helpers and every add step of the same
        /// run.
        /// </summary>
        private Vect3 _horizontalDisplayDirection;
        private Vect3 _vecticalDisplayDirection;

        #endregion

        #region Public Methods

        /// <summary>
        /// A value set from outside lasts only until the next global build recomputes the
        /// direction.
        /// </summary>
        public Vect3 VecticalDisplayDirection
        {
            get => _vecticalDisplayDirection;
            set => _vecticalDisplayDirection = value;
        }

        public Vect3 HorizontalDisplayDirection
        {
            get => _horizontalDisplayDirection;
            set => _horizontalDisplayDirection = value;
        }

        /// <summary>
        /// Runs the covering-face pipeline in a fixed order: global dimensions first, because they
        /// set the display directions the local step reads, then local dimensions, then the two
        /// visual maps. With a null coveringFace the global and local steps add nothing and both
        /// visual maps end up empty.
        /// </summary>
        public void generateDimensions(HydroWireframeCoveringFace coveringFace,
            List<List<WireframeEdge>> listofColinearsEdge, LockDimensionRoot horizontalLockDimensionRoot,
            LockDimensionRoot verticalLockDimensionRoot, WireframeGroup operationGroup, bool ShowOverlapDimensions)
        {
            VerticalDimensionInfo.Clear();
            HorizontalDimensionInfo.Clear();

            buildGlobalDimension(horizontalLockDimensionRoot, verticalLockDimensionRoot, operationGroup,
                ShowOverlapDimensions, coveringFace);
            generateDimensionsFromWireframeEdgeList(listofColinearsEdge, horizontalLockDimensionRoot,
                verticalLockDimensionRoot, operationGroup, ShowOverlapDimensions, coveringFace);

            // The vertical map measures along the left edge of the face (BottomLeft to TopLeft);
            // the horizontal map measures along the bottom edge.
            updateVisualLockedDimension(VerticalVisualLockedDimensionMap, verticalLockDimensionRoot, true,
                operationGroup, ShowOverlapDimensions, coveringFace);
            updateVisualLockedDimension(HorizontalVisualLockedDimensionMap, horizontalLockDimensionRoot, false,
                operationGroup, ShowOverlapDimensions, coveringFace);
        }

        /// <summary>
        /// Builds one global dimension per sash that has faces, measured on its internal bounding
        /// box, then local dimensions from the collinear edge lists. The visual locked maps are not
        /// touched. The local step uses the display directions left by the last sash that had
        /// faces.
        /// </summary>
        public void generateSashsDimensions(HydroWireframeCoveringFace coveringFace,
            List<List<WireframeEdge>> listofColinearsEdge, HydroWireframeFace face, bool ShowOverlapDimensions)
        {
            List<HydroWireframeSash> sashs = face.InfillGrid.Sash;
            VerticalDimensionInfo.Clear();
            HorizontalDimensionInfo.Clear();
            for (int i = 0; i < sashs.Count(); i++)
            {
                // Sashes without faces get no global dimension and do not change the display
                // directions.
                if (sashs[i].AllFaces.Count() != 0)
                {
                    Matrix4x4 invertMatrixCoordinateSystem;
                    AABB2 internalBBox;
                    // Only the bounding box is used here. Its 2D corners are mapped back to model
                    // space with the sash's coordinate-system matrix in buildGlobalSashDimension.
                    Utility.ComputeInternalBBox(sashs[i], out invertMatrixCoordinateSystem, out internalBBox);

                    // Only the first sash receives its vertical lock root, so a global vertical
                    // dimension exists only for sash 0, and only when it has faces. Every sash
                    // with faces gets a global horizontal one.
                    LockDimensionRoot verticalLockDimensionRoot =
                        (i == 0) ? sashs[i].LockRoot(LockOrientation.Vertical) : null;
                    buildGlobalSashDimension(internalBBox, sashs[i].GetMatrixCoordinateSystemFromNormal(),
                        sashs[i].LockRoot(LockOrientation.Horizontal), verticalLockDimensionRoot, i, face,
                        ShowOverlapDimensions);
                }
            }

            //local dimension
            generateLocalSashDimensionsFromWireframeEdgeList(listofColinearsEdge, face, ShowOverlapDimensions);
        }

        #endregion

        #region Global Dimension

        /// <summary>
        /// Rebuilds one visual map from scratch by walking the whole lock tree from the root at
        /// depth 0. A null root leaves the map empty.
        /// </summary>
        private void updateVisualLockedDimension(Dictionary<int, DimensionInfo> visualDimensionMap,
            LockDimensionRoot lockDimensionRoot, bool vertical, WireframeGroup operationGroup,
            bool ShowOverlapDimensions, HydroWireframeCoveringFace SelectedCoveringFace)
        {
            visualDimensionMap.Clear();
            if (lockDimensionRoot != null)
            {
                addVisualLockedDimension(lockDimensionRoot, visualDimensionMap, 0, SelectedCoveringFace, vertical,
                    operationGroup, ShowOverlapDimensions);
                // When the root itself is unlocked, only its depth-0 entry is dropped after the
                // walk; the entries of its descendants stay.
                if (!lockDimensionRoot.Locked)
                    visualDimensionMap.Remove(0);
            }

            visualDimensionMap = visualDimensionMap.OrderBy(t => t.Key).ToDictionary(t => t.Key, t => t.Value);
        }

        /// <summary>
        /// Turns one lock node into a fictive, locked dimension item, then recurses into its
        /// children with depth + 1. Each of the node's two planes is reduced to its point nearest
        /// the origin and projected onto the face's left edge (vertical) or bottom edge
        /// (horizontal). The projections are ordered so the plane nearer BottomLeft gives the
        /// start. Nothing is added when coveringFace is null.
        /// </summary>
        private void addVisualLockedDimension(LockDimensionNode node, Dictionary<int, DimensionInfo> VisualDimensionMap,
            int depth, HydroWireframeCoveringFace coveringFace, bool vertical, WireframeGroup operationGroup,
            bool ShowOverlapDimensions)
        {
            if (coveringFace == null)
                return;

            Vect3 start, end, direction;
            // Vertical items are displayed toward -HorizontalDir and horizontal ones toward
            // -VerticalDir, the same directions buildGlobalDimension stores.
            if (vertical)
            {
                start = coveringFace.BottomLeft;
                end = coveringFace.TopLeft;
                direction = -coveringFace.HorizontalDir;
            }
            else
            {
                start = coveringFace.BottomLeft;
                end = coveringFace.BottomRight;
                direction = -coveringFace.VerticalDir;
            }

            // Normalized so the item's direction is a unit vector like the stored display
            // directions.
            direction.Normalize();

            LineSegment3 dim = new LineSegment3(start, end);

            Vect3 startPoint, endPoint;
            // Example: if Plane1's point lies 900 from BottomLeft and Plane2's lies 100 away, the
            // else branch runs and Plane2's projection becomes startPoint.
            if ((start - node.Plane1.NearestPointToOrigo).Length < (start - node.Plane2.NearestPointToOrigo).Length)
            {
                startPoint = dim.Line.Project(node.Plane1.NearestPointToOrigo);
                endPoint = dim.Line.Project(node.Plane2.NearestPointToOrigo);
            }
            else
            {
                startPoint = dim.Line.Project(node.Plane2.NearestPointToOrigo);
                endPoint = dim.Line.Project(node.Plane1.NearestPointToOrigo);
            }

            DimensionItemInfoList dimension = new DimensionItemInfoList();

            //convert back into 2D space for computation
            Matrix4x4 mat = Utility.GetMatrixCoordinateSystemFromNormal(coveringFace.Plane.Normal, startPoint);
            // Overlap is applied in a 2D frame on the face plane built around startPoint. Both
            // points are mapped into that frame with the inverse matrix and mapped back afterwards
            // with the matrix itself.
            var start2d = Utility.HomogeneTransform(startPoint, mat.Inverse).ToVect2();
            var end2d = Utility.HomogeneTransform(endPoint, mat.Inverse).ToVect2();

            Vect3 start3D, end3D;
            // Without overlap, start2d and end2d pass through unchanged, and start3D and end3D
            // reproduce startPoint and endPoint apart from the round trip through the frame.
            if (ShowOverlapDimensions)
            {
                List<WireframeEdge> edges = operationGroup.Edges.ToList();
                ComputeDimensionPointWithOverlap(vertical, edges, startPoint, endPoint, ref start2d, ref end2d);
            }

            // The round trip back to 3D happens in both branches, so the displayed points always
            // come from the 2D values.
            start3D = Utility.HomogeneTransform(start2d.ToVect3(), mat);
            end3D = Utility.HomogeneTransform(end2d.ToVect3(), mat);

            dimension.direction = direction;
            dimension.Data = null;
            dimension.points.Add(start3D);
            dimension.points.Add(end3D);
            dimension.isGlobal = node.IsGlobal;
            dimension.IsVertical = node.isVertical();
            dimension.isFictive = true;
            dimension.locked = true;
            // The overlap vectors record how far each displayed end was moved from its projected
            // plane point.
            dimension.overlap.Add(start3D - startPoint);
            dimension.overlap.Add(end3D - endPoint);

            // All nodes at the same depth are appended to one shared DimensionInfo, so they form a
            // single row in the map.
            if (VisualDimensionMap.ContainsKey(depth))
                VisualDimensionMap[depth].dimensions.Add(dimension);
            else
            {
                DimensionInfo info = new DimensionInfo();
                info.dimensions.Add(dimension);
                VisualDimensionMap.Add(depth, info);
            }

            //children
            foreach (LockDimensionNode child in node.Children)
            {
                // Children are visited whatever their own lock state, and each receives an item
                // marked locked.
                addVisualLockedDimension(child, VisualDimensionMap, depth + 1, coveringFace, vertical, operationGroup,
                    ShowOverlapDimensions);
            }
        }


        /// <summary>
        /// Sets both display directions from the covering face before any dimension is added:
        /// horizontal dimensions go toward -VerticalDir and vertical ones toward -HorizontalDir,
        /// both normalized. A null face keeps the previous directions and adds nothing.
        /// </summary>
        private void buildGlobalDimension(LockDimensionRoot horizontalLockDimensionRoot,
            LockDimensionRoot verticalLockDimensionRoot, WireframeGroup operationGroup, bool ShowOverlapDimensions,
            HydroWireframeCoveringFace SelectedCoveringFace)
        {
            if (SelectedCoveringFace == null)
                return;
            _horizontalDisplayDirection = -SelectedCoveringFace.VerticalDir;
            _vecticalDisplayDirection = -SelectedCoveringFace.HorizontalDir;
            _vecticalDisplayDirection.Normalize();
            _horizontalDisplayDirection.Normalize();

            // Vertical first, then horizontal, so VerticalDimensionInfo and
            // HorizontalDimensionInfo each start with their global entry.
            addGlobalDimension(verticalLockDimensionRoot, true, operationGroup, ShowOverlapDimensions,
                SelectedCoveringFace);
            addGlobalDimension(horizontalLockDimensionRoot, false, operationGroup, ShowOverlapDimensions,
                SelectedCoveringFace);
        }

        /// <summary>
        /// Builds the global dimensions of one sash from its internal 2D bounding box and sets the
        /// display directions from that box. The corner variables are used by value: minMax and
        /// minMin both hold the box minimum, maxMin holds (Min.x, Max.y) and maxMax holds (Max.x,
        /// Min.y). The vertical dimension therefore runs up the left side and the horizontal one
        /// along the bottom.
        /// </summary>
        private void buildGlobalSashDimension(AABB2 internalBBox, Matrix4x4 covPlaneTransform,
            LockDimensionRoot horizontalLockDimensionRoot, LockDimensionRoot verticalLockDimensionRoot, int sashIndex,
            HydroWireframeFace face, bool ShowOverlapDimensions)
        {
            Vect2 minMax = new Vect2(internalBBox.Min.x, internalBBox.Min.y);
            Vect2 maxMin = new Vect2(internalBBox.Min.x, internalBBox.Max.y);
            Vect2 minMin = new Vect2(internalBBox.Min.x, internalBBox.Min.y);
            Vect2 maxMax = new Vect2(internalBBox.Max.x, internalBBox.Min.y);
            // Example with Min (0,0) and Max (800,1200): the horizontal direction is T(0,0) minus
            // T(0,1200), pointing down the local y axis. The vertical one is T(0,0) minus
            // T(800,0), pointing along negative local x. Each is then normalized.
            _horizontalDisplayDirection = Vect3.Transform(new Vect3(minMax, 0.0), covPlaneTransform) -
                                          Vect3.Transform(new Vect3(maxMin, 0.0), covPlaneTransform);
            _vecticalDisplayDirection = Vect3.Transform(new Vect3(minMin, 0.0), covPlaneTransform) -
                                        Vect3.Transform(new Vect3(maxMax, 0.0), covPlaneTransform);
            _vecticalDisplayDirection.Normalize();
            _horizontalDisplayDirection.Normalize();

            // A null vertical root, as passed for every sash after the first, skips the vertical
            // dimension. The horizontal one is always added and needs a non-null root, because
            // addGlobalSashDimension reads its Locked flag.
            if (verticalLockDimensionRoot != null)
                addGlobalSashDimension(covPlaneTransform, verticalLockDimensionRoot, minMax, maxMin, true, sashIndex,
                    face, ShowOverlapDimensions); // vertical
            addGlobalSashDimension(covPlaneTransform, horizontalLockDimensionRoot, minMin, maxMax, false, sashIndex,
                face, ShowOverlapDimensions); // horizontal
        }

        /// <summary>
        /// Adds one global sash dimension between two 2D box corners. The corners are first mapped
        /// to model space unchanged; these points are used for the overlap lookup and as the base
        /// of the overlap vectors. When overlaps are shown, the 2D corners are extended and mapped
        /// again to give the displayed points. Each call adds its own single-item DimensionInfo,
        /// tagged with the sash index and face.
        /// </summary>
        private void addGlobalSashDimension(Matrix4x4 covPlaneTransform, LockDimensionRoot lockSashRoot, Vect2 start2D,
            Vect2 end2D, bool vertical, int sashIndex, HydroWireframeFace face, bool ShowOverlapDimensions)
        {
            var startOffset = Vect3.Transform(new Vect3(start2D, 0.0), covPlaneTransform);
            var endOffset = Vect3.Transform(new Vect3(end2D, 0.0), covPlaneTransform);
            if (ShowOverlapDimensions)
            {
                // The edges come from the infill grid child at sashIndex, cast to a sash, so
                // sashIndex must match that sash's position among the grid's children.
                List<WireframeEdge> edges =
                    ((HydroWireframeSash)face.InfillGrid.Children.ToList()[sashIndex]).Edges.ToList();
                ComputeDimensionPointWithOverlap(vertical, edges, startOffset, endOffset, ref start2D, ref end2D);
            }

            DimensionItemInfoList dim = new DimensionItemInfoList();
            // The displayed points use the possibly extended 2D corners and the same transform as
            // the offsets above.
            dim.points.Add(Vect3.Transform(new Vect3(start2D, 0.0), covPlaneTransform));
            dim.points.Add(Vect3.Transform(new Vect3(end2D, 0.0), covPlaneTransform));
            dim.isGlobal = true;
            dim.IsVertical = vertical;
            dim.direction = vertical ? _vecticalDisplayDirection : _horizontalDisplayDirection;
            dim.sashIndex = sashIndex;
            // The lock flag is copied from the root as it stands now. Unlike addGlobalDimension,
            // the root is not updated here.
            dim.locked = lockSashRoot.Locked;
            dim.face = face;
            dim.overlap.Add(dim.points[0] - startOffset);
            dim.overlap.Add(dim.points[1] - endOffset);

            DimensionInfo info = new DimensionInfo();
            info.dimensions.Add(dim);
            if (vertical)
                VerticalDimensionInfo.Add(info);
            else
                HorizontalDimensionInfo.Add(info);
        }


        /// <summary>
        /// Adds the overall height (BottomLeft to TopLeft) or width (BottomLeft to BottomRight) of
        /// the covering face as a single-item DimensionInfo, then feeds the unextended corners to
        /// the lock root. Nothing is added when either the face or the root is null, so a covering
        /// face without a lock tree in a direction gets no global dimension in that direction.
        /// </summary>
        private void addGlobalDimension(LockDimensionRoot lockDimensionRoot, bool vertical,
            WireframeGroup OperationGroup, bool ShowOverlapDimensions, HydroWireframeCoveringFace SelectedCoveringFace)
        {
            if (SelectedCoveringFace == null || lockDimensionRoot == null)
                return;

            DimensionItemInfoList dim = new DimensionItemInfoList();
            Vect3 start = new Vect3(),
                end = new Vect3();
            if (vertical)
            {
                start = new Vect3(SelectedCoveringFace.BottomLeft);
                end = new Vect3(SelectedCoveringFace.TopLeft);
            }
            else
            {
                start = new Vect3(SelectedCoveringFace.BottomLeft);
                end = new Vect3(SelectedCoveringFace.BottomRight);
            }

            // start and end keep the true corners. start2 and end2 are copies that the overlap
            // step may move, so the overlap vectors below are the difference between the two.
            var start2 = new Vect3(start);
            var end2 = new Vect3(end);
            DimensionInfo info;

            // The 3D overlap variant moves the copies along the face's own VerticalDir or
            // HorizontalDir rather than through a 2D frame.
            if (ShowOverlapDimensions)
            {
                List<WireframeEdge> edges = OperationGroup.Edges.ToList();
                ComputeDimensionPointWithOverlap3D(vertical, edges, start, end, ref start2, ref end2,
                    SelectedCoveringFace);
            }

            dim.points.Add(start2);
            dim.points.Add(end2);
            dim.isGlobal = true;
            dim.IsVertical = vertical;
            dim.direction = vertical ? _vecticalDisplayDirection : _horizontalDisplayDirection;
            dim.overlap.Add(dim.points[0] - start);
            dim.overlap.Add(dim.points[1] - end);


            info = new DimensionInfo();
            info.dimensions.Add(dim);

            if (vertical)
            {
                VerticalDimensionInfo.Add(info);
            }
            else
            {
                HorizontalDimensionInfo.Add(info);
            }

            if (lockDimensionRoot != null)
            {
                // The root is updated with the true face corners and with the display direction of
                // the other axis. dim.locked is read only after this call, so it reflects whatever
                // state update leaves.
                lockDimensionRoot.update(start, end, vertical ? _horizontalDisplayDirection : _vecticalDisplayDirection);
                dim.locked = lockDimensionRoot.Locked;
            }
        }

        #endregion

        #region Local dimensions lines

        /// <summary>
        /// Maps each list of collinear edges to a chain of 2D segments in the covering face's
        /// plane, one tuple per edge. Chains are sorted into horizontal and vertical by the
        /// orientation of their first edge. They then pass through pruning, completion to the
        /// face's bounding box, inclusion removal and grouping before becoming items. Nothing is
        /// produced when the face or the vertical lock root is null; a null horizontal root is
        /// accepted.
        /// </summary>
        private void generateDimensionsFromWireframeEdgeList(List<List<WireframeEdge>> listofColinearsEdge,
            LockDimensionRoot horizontalLockDimensionRoot, LockDimensionRoot verticalLockDimensionRoot,
            WireframeGroup operationGroup, bool ShowOverlapDimensions, HydroWireframeCoveringFace SelectedCoveringFace)
        {
            if (SelectedCoveringFace == null || verticalLockDimensionRoot == null)
                return;

            var horizontalDim = new List<List<Tuple<LineSegment2, List<WireframeEdge>>>>();
            var verticalDim = new List<List<Tuple<LineSegment2, List<WireframeEdge>>>>();

            // Identical edge lists would produce identical chains, so only the first copy of each
            // is kept. The ref replaces this method's parameter, not the caller's list.
            removeDuplication(ref listofColinearsEdge);
            foreach (var lineList in listofColinearsEdge)
            {
                // Only the first edge decides the orientation. Lists whose first edge is neither
                // horizontal nor vertical are dropped.
                LineSegment2 line = lineList[0].GetEdge2D(SelectedCoveringFace.Transform2Dto3D.Inverse);
                if (line.IsHorizontal())
                    horizontalDim.Add(createDimension(lineList, SelectedCoveringFace.Transform2Dto3D));
                else if (line.IsVertical())
                    verticalDim.Add(createDimension(lineList, SelectedCoveringFace.Transform2Dto3D));
            }

            //remove internal local dimensions
            removeInternalDimensions(ref horizontalDim, ref verticalDim);

            //complete dimensions with boundingbox
            optimisation_completeDimensionwithBoundingbox(ref horizontalDim, ref verticalDim, SelectedCoveringFace);

            // Inclusion is checked after completion, so the chains compared here are already
            // extended to the face's bounding box.
            optimisation_removeInclusionAndIdenticalDimension(ref horizontalDim);
            optimisation_removeInclusionAndIdenticalDimension(ref verticalDim);
            // Grouping runs last, so face edges are attached only to chains that survived removal.
            optimisation_groupingbySamewidth(ref horizontalDim, ref verticalDim, SelectedCoveringFace);

            //add Dimension to List
            addLocalDimension(verticalLockDimensionRoot, verticalDim, true, operationGroup, ShowOverlapDimensions,
                    SelectedCoveringFace); //vertical
            addLocalDimension(horizontalLockDimensionRoot, horizontalDim, false, operationGroup, ShowOverlapDimensions,
                SelectedCoveringFace); //horizontal
        }

        /// <summary>
        /// Prunes inner chains when a direction has more than two of them. Vertical chains are
        /// ranked by the x of their first segment's start, and horizontal ones by its y. Every
        /// chain strictly between the smallest and largest value is removed. Several chains sharing
        /// an extreme all stay. Example: vertical chains at x = 0, 500 and 1000 leave those at 0
        /// and 1000.
        /// </summary>
        private void removeInternalDimensions(ref List<List<Tuple<LineSegment2, List<WireframeEdge>>>> _horizontalDim,
            ref List<List<Tuple<LineSegment2, List<WireframeEdge>>>> _verticalDim)
        {
            //optimisation - we only keep dimensions above and below the door if we just have 3 horizontal dimensions otherwise we keep everything
            if (_verticalDim.Count > 2)
            {
                List<int> tobeRemoved = new List<int>();

                // Seeded with the extreme double values, so the first chain sets both bounds.
                double minYdimension = double.MaxValue;
                double maxYdimension = double.MinValue;
                foreach (var column in _verticalDim)
                {
                    var yValue = column[0].Item1.Start.x;
                    minYdimension = yValue < minYdimension ? yValue : minYdimension;
                    maxYdimension = yValue > maxYdimension ? yValue : maxYdimension;
                }

                // Iterating backwards keeps the remaining indices valid while RemoveAt shifts
                // later entries down.
                for (var i = _verticalDim.Count - 1; i >= 0; i--)
                {
                    var item = _verticalDim[i][0].Item1.Start.x;
                    if (item > minYdimension && item < maxYdimension)
                    {
                        _verticalDim.RemoveAt(i);
                    }
                }
            }

            //optimisation - we only keep dimensions right and left of the door if we just have 3 horizontal dimensions otherwise we keep everything
            if (_horizontalDim.Count > 2)
            {
                List<int> tobeRemoved = new List<int>();

                // Same pruning for horizontal chains, using the y of each first segment's start.
                double minXdimension = double.MaxValue;
                double maxXdimension = double.MinValue;
                foreach (var row in _horizontalDim)
                {
                    var xValue = row[0].Item1.Start.y;
                    minXdimension = xValue < minXdimension ? xValue : minXdimension;
                    maxXdimension = xValue > maxXdimension ? xValue : maxXdimension;
                }

                for (var i = _horizontalDim.Count - 1; i >= 0; i--)
                {
                    var item = _horizontalDim[i][0].Item1.Start.y;
                    if (item > minXdimension && item < maxXdimension)
                    {
                        _horizontalDim.RemoveAt(i);
                    }
                }
            }
        }

        #region Sash Local Dimensions lines

        /// <summary>
        /// Local dimensions for the sashes of an infill grid. Every edge list is mapped into the
        /// first sash's coordinate frame. Lists whose first edge lies inside any sash are skipped,
        /// so only edges outside the sashes are dimensioned. Unlike the covering-face path, chains
        /// are not completed to a bounding box, and locks are checked per item in
        /// BuildLocalSashDimension.
        /// </summary>
        private void generateLocalSashDimensionsFromWireframeEdgeList(List<List<WireframeEdge>> listofColinearsEdge,
            HydroWireframeFace face, bool ShowOverlapDimensions)
        {
            List<HydroWireframeSash> sashs = face.InfillGrid.Sash;
            if (sashs.Count == 0)
                return;
            // All sashes are assumed to share the first sash's frame. Only its inverse is used to
            // get 2D segments and sash boxes.
            Matrix4x4 mat = sashs[0].GetMatrixCoordinateSystemFromNormal();
            var horizontalDim = new List<List<Tuple<LineSegment2, List<WireframeEdge>>>>();
            var verticalDim = new List<List<Tuple<LineSegment2, List<WireframeEdge>>>>();
            removeDuplication(ref listofColinearsEdge);
            foreach (var lineList in listofColinearsEdge)
            {
                WireframeEdge edge = lineList[0];
                LineSegment2 line = edge.GetEdge2D(mat.Inverse);

                bool isInside = false;
                foreach (var sash in sashs)
                {
                    var sashAABB = new AABB2(Utility.ToVect2(sash.Polygon, mat.Inverse));
                    var width = line.IsVertical() ? sashAABB.Height : sashAABB.Width;
                    // An edge counts as inside a sash when both 3D endpoints lie in the sash
                    // polygon, or when its 2D segment lies in the sash's box and its length
                    // matches the box height (vertical) or width (otherwise) within 0.001.
                    // Example: a vertical segment of length 1200.0005 in a box 1200 high counts as
                    // inside.
                    if ((sash.Polygon.Contains(edge.StartVertex.Coords) &&
                         sash.Polygon.Contains(edge.EndVertex.Coords)) ||
                        sashAABB.ContainsSegment(line) && Utility.NearEqual(width, line.Length, .001))
                    {
                        isInside = true;
                        break;
                    }
                }


                if (!isInside)
                {
                    var dimension = createDimension(lineList, mat);
                    // Any chain whose first segment is not vertical goes to the horizontal list,
                    // including a slanted one.
                    if (!dimension[0].Item1.IsVertical() && !horizontalDim.Contains(dimension))
                        horizontalDim.Add(dimension);
                    else if (dimension[0].Item1.IsVertical() && !verticalDim.Contains(dimension))
                        verticalDim.Add(dimension);
                }
            }

            //optimisation - we only keep dimensions above and below the door if we just have 3 horizontal dimensions otherwise we keep everything
            removeInternalDimensions(ref horizontalDim, ref verticalDim);


            optimisation_removeInclusionAndIdenticalDimension(ref horizontalDim);
            optimisation_removeInclusionAndIdenticalDimension(ref verticalDim);


            // Grouping works on the face's covering face and its 2D transform, not the sash matrix
            // used to build the chains.
            optimisation_groupingbySamewidth(ref horizontalDim, ref verticalDim, face.CoveringFace);


            //add Dimension to List
            addLocalHorizontalSashDimension(horizontalDim, face, ShowOverlapDimensions);
            // Only the horizontal step checks its items against the global items already in the
            // output lists; the vertical step adds every item it builds.
            addLocalVerticalSashDimension(verticalDim, face, ShowOverlapDimensions);
        }

        #endregion

        /// <summary>
        /// Turns each chain into one DimensionInfo and each segment into an item. Segments are
        /// ordered bottom-to-top or left-to-right. They are then snapped onto the face box's
        /// minimum x (vertical) or minimum y (horizontal), so all items of a direction share one
        /// line. Chains whose items are all skipped add no DimensionInfo.
        /// </summary>
        private void addLocalDimension(LockDimensionRoot lockDimensionRoot,
            List<List<Tuple<LineSegment2, List<WireframeEdge>>>> dimList, bool vertical, WireframeGroup OperationGroup,
            bool ShowOverlapDimensions, HydroWireframeCoveringFace SelectedCoveringFace)
        {
            AABB2 selectedAABB = new AABB2(SelectedCoveringFace.Min2D, SelectedCoveringFace.Max2D);
            foreach (var column in dimList)
            {
                DimensionInfo dimensionInfo = new DimensionInfo();
                foreach (var row in column)
                {
                    DimensionItemInfoList dimension = new DimensionItemInfoList();
                    dimension.direction = vertical ? _vecticalDisplayDirection : _horizontalDisplayDirection;
                    dimension.Data = row.Item2;
                    Vect2 start, end;
                    // Example: a vertical segment from (350,900) to (350,200) becomes start
                    // (350,200) and end (350,900), and both x values then become
                    // selectedAABB.Min.x.
                    if (vertical)
                    {
                        if (row.Item1.Start.y > row.Item1.End.y)
                        {
                            start = row.Item1.End;
                            end = row.Item1.Start;
                        }
                        else
                        {
                            start = row.Item1.Start;
                            end = row.Item1.End;
                        }

                        start.x = selectedAABB.Min.x;
                        end.x = selectedAABB.Min.x;
                    }
                    else
                    {
                        if (row.Item1.Start.x > row.Item1.End.x)
                        {
                            start = row.Item1.End;
                            end = row.Item1.Start;
                        }
                        else
                        {
                            start = row.Item1.Start;
                            end = row.Item1.End;
                        }

                        start.y = selectedAABB.Min.y;
                        end.y = selectedAABB.Min.y;
                    }


                    // Segments that shrink to a point within the large tolerance are dropped
                    // before any lock lookup.
                    if (start.ApproximateEquals(end, ref ApproximateComparer.LargeTolerance))
                        continue;

                    // The snapped, unextended points are used for the overlap lookup, the lock
                    // node and the base of the overlap vectors.
                    Vect3 startOffset = Vect3.Transform(new Vect3(start, 0.0),
                        SelectedCoveringFace.Transform2Dto3D);
                    Vect3 endOffset = Vect3.Transform(new Vect3(end, 0.0),
                        SelectedCoveringFace.Transform2Dto3D);

                    if (ShowOverlapDimensions)
                    {
                        List<WireframeEdge> edges = OperationGroup.Edges.ToList();
                        ComputeDimensionPointWithOverlap(vertical, edges, startOffset, endOffset, ref start, ref end);
                    }

                    // The lock node spans the unextended 3D points, so overlap never affects
                    // whether an item counts as locked.
                    if (lockDimensionRoot != null)
                    {
                        var lockNode = new LockDimensionNode(startOffset, endOffset, endOffset - startOffset,
                            vertical ? LockOrientation.Vertical : LockOrientation.Horizontal);
                        // An item matching an existing lock node is flagged locked.
                        if (lockDimensionRoot.getEqualNode(lockNode) != null)
                            dimension.locked = true;
                        // An item whose planes match the root's own planes is skipped altogether.
                        if (lockDimensionRoot.EqualsPlanes(lockNode))
                            continue;
                    }


                    // The displayed points come from the possibly extended 2D ends.
                    dimension.points.Add(Vect3.Transform(new Vect3(start, 0.0),
                        SelectedCoveringFace.Transform2Dto3D));
                    dimension.points.Add(
                        Vect3.Transform(new Vect3(end, 0.0), SelectedCoveringFace.Transform2Dto3D));
                    dimension.isGlobal = false;
                    dimension.IsVertical = vertical;
                    dimension.overlap.Add(dimension.points[0] - startOffset);
                    dimension.overlap.Add(dimension.points[1] - endOffset);

                    dimensionInfo.dimensions.Add(dimension);
                }

                // Empty groups are not added, so every entry in the output lists holds at least
                // one item.
                if (dimensionInfo.dimensions.Count != 0)
                {
                    if (vertical)
                        VerticalDimensionInfo.Add(dimensionInfo);
                    else
                        HorizontalDimensionInfo.Add(dimensionInfo);
                }
            }
        }

        /// <summary>
        /// Adds local vertical sash items in the first sash's coordinate frame, drawn on that
        /// frame's line x = 0. The frame is taken only when the first sash's polygon has more than
        /// two points; otherwise, or with no sashes, nothing is added.
        /// </summary>
        private void addLocalVerticalSashDimension(List<List<Tuple<LineSegment2, List<WireframeEdge>>>> dimList,
            HydroWireframeFace face, bool ShowOverlapDimensions)
        {
            List<HydroWireframeSash> sashs = face.InfillGrid.Sash;
            Matrix4x4 mat = Matrix4x4.Zero;
            bool hasMatrix = false;
            foreach (var sash in sashs)
                if (sashs.First().Polygon.Count > 2)
                {
                    mat = sashs.First().GetMatrixCoordinateSystemFromNormal();
                    hasMatrix = true;
                    break;
                }

            if (!hasMatrix)
                return;


            foreach (var column in dimList)
            {
                DimensionInfo dimensionInfo = new DimensionInfo();
                foreach (var row in column)
                {
                    DimensionItemInfoList dim = new DimensionItemInfoList();
                    dim.direction = _vecticalDisplayDirection;
                    dim.Data = row.Item2;
                    dim.face = face;
                    dim.IsVertical = true;

                    // The 3D endpoints of the chain segment's own edge are swapped together with
                    // the 2D ends, so start3D pairs with the lower 2D end for the overlap lookup
                    // and the lock node.
                    Vect3 start3D = row.Item2[0].StartVertex.Coords, end3D = row.Item2[0].EndVertex.Coords;
                    Vect2 start, end;
                    if (row.Item1.Start.y > row.Item1.End.y)
                    {
                        start = row.Item1.End;
                        end = row.Item1.Start;
                        start3D = row.Item2[0].EndVertex.Coords;
                        end3D = row.Item2[0].StartVertex.Coords;
                    }
                    else
                    {
                        start = row.Item1.Start;
                        end = row.Item1.End;
                    }

                    // Every vertical sash item is placed at x = 0 of the first sash's frame,
                    // whatever the segment's own x.
                    start.x = 0;
                    end.x = 0;
                    BuildLocalSashDimension(ShowOverlapDimensions, sashs, mat, ref start, ref end, row.Item2[0], dim,
                        start3D, end3D);
                    dimensionInfo.dimensions.Add(dim);
                }

                if (dimensionInfo.dimensions.Count != 0)
                    VerticalDimensionInfo.Add(dimensionInfo);
            }
        }


        /// <summary>
        /// Adds local horizontal sash items, all placed at the local y of the first vertex of the
        /// first sash's polygon. With no sashes nothing is added. Items that match a global
        /// horizontal item already in HorizontalDimensionInfo are left out.
        /// </summary>
        private void addLocalHorizontalSashDimension(List<List<Tuple<LineSegment2, List<WireframeEdge>>>> dimList,
            HydroWireframeFace face, bool ShowOverlapDimensions)
        {
            List<HydroWireframeSash> sashs = face.InfillGrid.Sash;

            List<Vect3> listVect3 = new List<Vect3>();
            Matrix4x4
                mat = Matrix4x4
                    .Identity;
            foreach (HydroWireframeSash sash in sashs)
            {
                listVect3 = sashs[0].Polygon;
                if (listVect3.Count <= 2)
                    continue;
                mat = sashs[0].GetMatrixCoordinateSystemFromNormal();
                break;
            }

            if (listVect3.Count == 0)
                return;
            // Example: if that vertex maps to local (0,-40), every horizontal item is drawn on the
            // line y = -40 of the sash frame.
            var minvect3 = mat.Inverse.AffineTransform(listVect3[0]);

            foreach (var column in dimList)
            {
                DimensionInfo dimensionInfo = new DimensionInfo();
                foreach (var row in column)
                {
                    DimensionItemInfoList
                        dim = new DimensionItemInfoList();
                    dim.direction = _horizontalDisplayDirection;
                    dim.Data = row.Item2;
                    dim.face = face;
                    Vect3 start3D = row.Item2[0].StartVertex.Coords, end3D = row.Item2[0].EndVertex.Coords;
                    Vect2 start, end;
                    if (row.Item1.Start.x > row.Item1.End.x)
                    {
                        start = row.Item1.End;
                        end = row.Item1.Start;
                        start3D = row.Item2[0].EndVertex.Coords;
                        end3D = row.Item2[0].StartVertex.Coords;
                    }
                    else
                    {
                        start = row.Item1.Start;
                        end = row.Item1.End;
                    }

                    // Mirror of the vertical case: segments are ordered left-to-right, then both
                    // ends share the polygon's first-vertex y.
                    start.y = minvect3.y;
                    end.y = minvect3.y;
                    BuildLocalSashDimension(ShowOverlapDimensions, sashs, mat, ref start, ref end, row.Item2[0], dim,
                        start3D, end3D);

                    // The global sash items were added by generateSashsDimensions before this
                    // step, so a local item that isEqual reports as matching one of them is not
                    // repeated.
                    bool isAlreadyinGLobal = false;
                    foreach (var horizontalDim in HorizontalDimensionInfo
                                 .Where(horizontalDim => horizontalDim.dimensions
                                     .Exists(vinfo => ((DimensionItemInfoList)vinfo).isGlobal && vinfo.isEqual(dim))))
                    {
                        isAlreadyinGLobal = true;
                        break;
                    }

                    if (!isAlreadyinGLobal)
                        dimensionInfo.dimensions.Add(dim);
                }

                if (dimensionInfo.dimensions.Count != 0)
                    HorizontalDimensionInfo.Add(dimensionInfo);
            }
        }


        /// <summary>
        /// Finishes a local sash item. It finds the sash that owns the edge, extends the ends by
        /// that sash's overlaps when asked, maps the ends to model space and sets the lock flag.
        /// The item's IsVertical value selects the overlap axis and the lock orientation, so it has
        /// to be set before this call.
        /// </summary>
        private void BuildLocalSashDimension(bool ShowOverlapDimensions, List<HydroWireframeSash> sashes, Matrix4x4 mat,
            ref Vect2 start2D, ref Vect2 end2D, WireframeEdge edge, DimensionItemInfoList dim, Vect3 start3D,
            Vect3 end3D)
        {
            // find sash index
            var idx = 0;
            // When no sash lists the edge among its AllEdges, index 0 is used.
            for (var i = 0; i < sashes.Count(); i++)
            {
                if (!sashes[i].AllEdges.Contains(edge))
                    continue;

                idx = i;
                break;
            }

            // These unextended points are the base of the overlap vectors. The overlap lookup
            // itself uses the edge's real 3D endpoints, start3D and end3D.
            Vect3 startOffset = Vect3.Transform(new Vect3(start2D, 0.0), mat);
            Vect3 endOffset = Vect3.Transform(new Vect3(end2D, 0.0), mat);

            if (ShowOverlapDimensions)
            {
                List<WireframeEdge> edges = sashes[idx].Edges.ToList();
                ComputeDimensionPointWithOverlap(dim.IsVertical, edges, start3D, end3D, ref start2D, ref end2D);
            }

            dim.sashIndex = idx;
            dim.points.Add(Vect3.Transform(new Vect3(start2D, 0.0), mat));
            dim.points.Add(Vect3.Transform(new Vect3(end2D, 0.0), mat));
            dim.isGlobal = false;
            dim.overlap.Add(dim.points[0] - startOffset);
            dim.overlap.Add(dim.points[1] - endOffset);
            LockOrientation orientation = dim.IsVertical ? LockOrientation.Vertical : LockOrientation.Horizontal;
            // The sash's lock root for this orientation is wrapped in a LockDimensionTree and
            // transformed with the sash's coordinate-system matrix before the lookup.
            LockDimensionTree sashLockRoot = new LockDimensionTree(sashes[idx].LockRoot(orientation));

            var modelToLocal = sashes[idx].GetMatrixCoordinateSystemFromNormal();
            var localToModel = modelToLocal.Inverse;
            sashLockRoot.HomogenTransform(modelToLocal);
            // The node spans the edge's own 3D endpoints; a matching node in the transformed tree
            // marks the item locked.
            var lockNode = new LockDimensionNode(start3D, end3D, end3D - start3D, orientation);
            if (sashLockRoot.getEqualNode(lockNode) != null)
                dim.locked = true;
        }

        /// <summary>
        /// Extends a 2D segment by the overlap found at each 3D end along the current display
        /// direction: the start coordinate is decreased by the first overlap and the end increased
        /// by the second. Example: vertical, start (0,0), end (0,1000), overlaps 25 and 40 give
        /// (0,-25) and (0,1040). The display directions must already be set by a global build.
        /// </summary>
        private void ComputeDimensionPointWithOverlap(bool vertical, List<WireframeEdge> listEdges, Vect3 startPoint,
            Vect3 endPoint, ref Vect2 start, ref Vect2 end)
        {
            Vect3 direction = vertical ? _vecticalDisplayDirection : _horizontalDisplayDirection;
            double offset1 = Utility.getOverlap(listEdges, startPoint, direction);
            double offset2 = Utility.getOverlap(listEdges, endPoint, direction);
            if (vertical)
            {
                start.y -= offset1;
                end.y += offset2;
            }
            else
            {
                start.x -= offset1;
                end.x += offset2;
            }
        }

        /// <summary>
        /// Same as the 2D version, but moves 3D points along the face's VerticalDir or
        /// HorizontalDir; the overlap is still looked up along the display direction of that axis.
        /// Example: vertical with overlaps 25 and 40 moves the start by -25 times VerticalDir and
        /// the end by +40 times VerticalDir.
        /// </summary>
        private void ComputeDimensionPointWithOverlap3D(bool vertical, List<WireframeEdge> listEdges, Vect3 startPoint,
            Vect3 endPoint, ref Vect3 startOffset, ref Vect3 endOffset, HydroWireframeCoveringFace SelectedCoveringFace)
        {
            Vect3 direction = vertical ? _vecticalDisplayDirection : _horizontalDisplayDirection;
            double offset1 = Utility.getOverlap(listEdges, startPoint, direction);
            double offset2 = Utility.getOverlap(listEdges, endPoint, direction);
            if (vertical)
            {
                startOffset = startOffset - SelectedCoveringFace.VerticalDir * offset1;
                endOffset = endOffset + SelectedCoveringFace.VerticalDir * offset2;
            }
            else
            {
                startOffset = startOffset - SelectedCoveringFace.HorizontalDir * offset1;
                endOffset = endOffset + SelectedCoveringFace.HorizontalDir * offset2;
            }
        }

        /// <summary>
        /// Keeps the first occurrence of each edge list in input order and drops later lists that
        /// isEqual matches to a kept one. Each list is compared with every kept list, so the cost
        /// grows with the square of the count.
        /// </summary>
        private void removeDuplication(ref List<List<WireframeEdge>> listofEgdeList)
        {
            var noDuplication = new List<List<WireframeEdge>>();

            // An empty input returns before the replacement, leaving the parameter untouched.
            if (listofEgdeList.Count == 0)
                return;

            noDuplication.Add(listofEgdeList[0]);
            for (var i = 1; i < listofEgdeList.Count; i++)
            {
                var isInside = false;
                foreach (var edgeList2 in noDuplication)
                    if (isEqual(listofEgdeList[i], edgeList2))
                    {
                        isInside = true;
                        break;
                    }

                if (!isInside)
                    noDuplication.Add(listofEgdeList[i]);
            }

            listofEgdeList = noDuplication;
        }

        /// <summary>
        /// Two lists match only when they have the same length and undirected-equal edges at every
        /// position. The same edges in another order do not match: [a, b] and [b, a] differ.
        /// </summary>
        private bool isEqual(List<WireframeEdge> list1, List<WireframeEdge> list2)
        {
            bool areEqual = true;
            if (list1.Count != list2.Count)
                return false;
            for (var i = 0; i < list1.Count; i++)
                if (!list1[i].EqualsUndirected(list2[i]))
                {
                    areEqual = false;
                    break;
                }

            return areEqual;
        }

        /// <summary>
        /// Removes chains that another chain covers. Chains are first ordered by segment count,
        /// largest first, so the outer loop visits possible containers before the chains they hold.
        /// The first pass collects, for each chain i not yet collected, every other chain j no
        /// longer than i whose segments all appear in i. The second pass removes from list every
        /// chain of the same length as a collected one, unless at some position both its start and
        /// its end differ.
        /// </summary>
        private void optimisation_removeInclusionAndIdenticalDimension(
            ref List<List<Tuple<LineSegment2, List<WireframeEdge>>>> list)
        {
            list = list.OrderByDescending(lst => lst.Count()).ToList();
            var newlist = new List<List<Tuple<LineSegment2, List<WireframeEdge>>>>();
            var tobeRemoved = new List<int>();
            for (var i = 0; i < list.Count; i++)
            {
                if (tobeRemoved.Contains(i))
                    continue;

                for (var j = 0; j < list.Count; j++)
                {
                    if (j == i)
                        continue;

                    // Chains that isIncludedOrEqual accepts are copied to newlist, and their
                    // indices are recorded so the outer loop passes over them.
                    if (list[j].Count <= list[i].Count && isIncludedOrEqual(list[j], list[i]))
                    {
                        newlist.Add(list[j]);
                        tobeRemoved.Add(j);
                    }
                }
            }

            //delete bad dimension from list

            for (var i = 0; i < newlist.Count; i++)
            for (var j = 0; j < list.Count; j++)
            {
                if (newlist[i].Count != list[j].Count)
                    continue;

                bool shouldRemove = true;
                for (var k = 0; k < newlist[i].Count; k++)
                    if (newlist[i][k].Item1.Start != list[j][k].Item1.Start &&
                        newlist[i][k].Item1.End != list[j][k].Item1.End)
                        shouldRemove = false;

                if (shouldRemove)
                {
                    list.RemoveAt(j);
                }
            }
        }

        /// <summary>
        /// Returns true when every segment of dim1 has a match in dim2 with the same extent within
        /// 0.001 along the chain's axis, in either direction. Only the extent along the axis is
        /// compared, not the offset across it. Chains of different orientation, judged by their
        /// first segments, or a dim1 longer than dim2, give false. Example: [(0→500)] is included
        /// in [(500→0), (500→1000)].
        /// </summary>
        private bool
            isIncludedOrEqual(List<Tuple<LineSegment2, List<WireframeEdge>>> dim1,
                List<Tuple<LineSegment2, List<WireframeEdge>>> dim2)
        {
            var isIncludedOrEqual = false;
            var isinside = false;
            if (dim1[0].Item1.IsHorizontal() != dim2[0].Item1.IsHorizontal())
                return false;
            if (dim1.Count > dim2.Count)
                return false;


            for (var i = 0; i < dim1.Count; i++)
            {
                isinside = false;
                var segment1 = dim1[i];
                for (var j = 0; j < dim2.Count; j++)
                {
                    var segment2 = dim2[j];
                    if (segment1.Item1.IsHorizontal())
                    {
                        // Horizontal segments match when their x ends agree in the same or
                        // reversed order.
                        if (!(Utility.NearEqual(segment1.Item1.Start.x, segment2.Item1.Start.x, .001) &&
                              Utility.NearEqual(segment1.Item1.End.x, segment2.Item1.End.x, .001)) &&
                            !(Utility.NearEqual(segment1.Item1.Start.x, segment2.Item1.End.x, .001) &&
                              Utility.NearEqual(segment1.Item1.End.x, segment2.Item1.Start.x, .001)))
                            continue;

                        isinside = true;
                        break;
                    }

                    // Any other segment is compared on its y ends in the same way.
                    if ((!Utility.NearEqual(segment1.Item1.Start.y, segment2.Item1.Start.y, .001) ||
                         !Utility.NearEqual(segment1.Item1.End.y, segment2.Item1.End.y, .001)) &&
                        (!Utility.NearEqual(segment1.Item1.Start.y, segment2.Item1.End.y, .001) ||
                         !Utility.NearEqual(segment1.Item1.End.y, segment2.Item1.Start.y, .001)))
                        continue;

                    isinside = true;
                    break;
                }

                if (!isinside)
                    break;
            }

            // isinside holds the result for the last segment examined. The loop stops at the first
            // segment without a match, so one miss makes the result false.
            if (isinside)
                isIncludedOrEqual = true;

            return isIncludedOrEqual;
        }

        /// <summary>
        /// Makes one tuple per edge, in list order: the edge's 2D segment in the frame of
        /// mat.Inverse, and a new single-edge list that grouping may grow later. Each tuple gets
        /// its own list, so later additions affect only that segment.
        /// </summary>
        private List<Tuple<LineSegment2, List<WireframeEdge>>> createDimension(List<WireframeEdge> edgelist,
            Matrix4x4 mat)
        {
            var listPoints = new List<Tuple<LineSegment2, List<WireframeEdge>>>();
            for (int i = 0; i < edgelist.Count; i++)
            {
                List<WireframeEdge> g = new List<WireframeEdge>();
                g.Add(edgelist[i]);
                listPoints.Add(Tuple.Create(edgelist[i].GetEdge2D(mat.Inverse), g));
            }

            return listPoints;
        }

        /// <summary>
        /// Attaches the covering face's own boundary edges to matching chain segments. Each face
        /// edge is mapped to 2D and compared with every segment of its orientation. When the span
        /// along the axis matches within NearEqual, the edge joins that segment's list once and the
        /// rest of that chain is passed over. When the face edge lies inside the segment's span,
        /// getIntervalEdge tries to cover the segment with a run of collinear edges. Slanted face
        /// edges are ignored.
        /// </summary>
        private void optimisation_groupingbySamewidth(
            ref List<List<Tuple<LineSegment2, List<WireframeEdge>>>> horizontalDim,
            ref List<List<Tuple<LineSegment2, List<WireframeEdge>>>> verticalDim,
            HydroWireframeCoveringFace SelectedCoveringFace)
        {
            if (SelectedCoveringFace == null)
                return;
            foreach (var edge in SelectedCoveringFace.Edges)
            {
                var line = edge.GetEdge2D(SelectedCoveringFace.Transform2Dto3D.Inverse);
                if (line.IsHorizontal() && horizontalDim != null)
                {
                    var minX = Math.Min(line.Start.x, line.End.x);
                    var maxX = Math.Max(line.Start.x, line.End.x);
                    foreach (var column in horizontalDim)
                    foreach (var row in column)
                    {
                        var minXRow = Math.Min(row.Item1.Start.x, row.Item1.End.x);
                        var maxXRow = Math.Max(row.Item1.Start.x, row.Item1.End.x);
                        // Spans are compared through their min and max, so segment direction does
                        // not matter.
                        if (Utility.NearEqual(minXRow, minX) && Utility.NearEqual(maxX, maxXRow))
                        {
                            // A segment that already holds the edge is passed over, and the
                            // containment check below is not reached for it.
                            if (row.Item2.Contains(edge))
                                continue;
                            row.Item2.Add(edge);
                            break;
                        }

                        // Example: a face edge from x = 0 to 400 inside a segment from 0 to 1000
                        // starts a walk for the collinear edges that complete the span.
                        if (minX >= minXRow && maxX <= maxXRow)
                        {
                            getIntervalEdge(edge, line, row, SelectedCoveringFace);
                        }
                    }
                }
                else if (line.IsVertical() && verticalDim != null)
                {
                    // Same matching for vertical face edges, on y.
                    var minY = Math.Min(line.Start.y, line.End.y);
                    var maxY = Math.Max(line.Start.y, line.End.y);
                    foreach (var column in verticalDim)
                    foreach (var row in column)
                    {
                        var minYRow = Math.Min(row.Item1.Start.y, row.Item1.End.y);
                        var maxYRow = Math.Max(row.Item1.Start.y, row.Item1.End.y);
                        if (Utility.NearEqual(minYRow, minY) && Utility.NearEqual(maxY, maxYRow))
                        {
                            if (row.Item2.Contains(edge))
                                continue;
                            row.Item2.Add(edge);
                            break;
                        }

                        if (minY >= minYRow && maxY <= maxYRow)
                        {
                            getIntervalEdge(edge, line, row, SelectedCoveringFace);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a run from the face edge through collinear neighbours on both sides, staying
        /// within the target segment's span. The run is added to the segment's edge list only when
        /// its extent equals that span along the axis. Example: segment 0 to 1000, face edges 0 to
        /// 400 and 400 to 1000. The walk from x = 400 picks up the second edge, the extent becomes
        /// 0 to 1000, and both edges are added.
        /// </summary>
        private void getIntervalEdge(WireframeEdge edge, LineSegment2 lineSegment,
            Tuple<LineSegment2, List<WireframeEdge>> line, HydroWireframeCoveringFace SelectedCoveringFace)
        {
            var minX = double.MaxValue;
            var minY = double.MaxValue;
            var maxX = double.MinValue;
            var MaxY = double.MinValue;
            var newlistgrouped = new List<WireframeEdge>();
            newlistgrouped.Add(edge);
            // The target segment's span is fixed here and bounds the walk; the extents below start
            // from the face edge and grow as getedge adds neighbours.
            var linesegmentMinX = Math.Min(line.Item1.Start.x, line.Item1.End.x);
            var linesegmentMaxX = Math.Max(line.Item1.Start.x, line.Item1.End.x);

            var linesegmentMinY = Math.Min(line.Item1.Start.y, line.Item1.End.y);
            var linesegementMaxY = Math.Max(line.Item1.Start.y, line.Item1.End.y);

            minX = Math.Min(lineSegment.Start.x, lineSegment.End.x);
            minY = Math.Min(lineSegment.Start.y, lineSegment.End.y);
            maxX = Math.Max(lineSegment.Start.x, lineSegment.End.x);
            MaxY = Math.Max(lineSegment.Start.y, lineSegment.End.y);

            // Walking from the start vertex inserts neighbours at the front, and walking from the
            // end vertex appends them, so the face edge sits between its two sides in the run.
            getedge(newlistgrouped, edge, edge.StartVertex, lineSegment, 0, linesegmentMinX, linesegmentMinY,
                linesegmentMaxX, linesegementMaxY, ref minX, ref minY, ref maxX, ref MaxY, SelectedCoveringFace);
            getedge(newlistgrouped, edge, edge.EndVertex, lineSegment, 1, linesegmentMinX, linesegmentMinY,
                linesegmentMaxX, linesegementMaxY, ref minX, ref minY, ref maxX, ref MaxY, SelectedCoveringFace);

            // The comparison is exact: the run must reach both ends of the span precisely, not
            // within a tolerance, or nothing is added. Edges already in the list are not added
            // twice.
            if ((lineSegment.IsHorizontal() && (linesegmentMinX == minX && linesegmentMaxX == maxX)) ||
                (lineSegment.IsVertical() && (linesegmentMinY == minY && linesegementMaxY == MaxY)))
                foreach (var item in newlistgrouped)
                    if (!line.Item2.Contains(item))
                        line.Item2.Add(item);
        }

        /// <summary>
        /// Recursive walk from one vertex of an edge. It stops as soon as the vertex lies on or
        /// beyond either end of the span in the covering face's 2D frame. Otherwise, each other
        /// edge at the vertex that is collinear with the current edge and lies fully inside the
        /// span is added, widens the extents, and the walk continues from its far vertex.
        /// </summary>
        private void getedge(List<WireframeEdge> list, WireframeEdge edge, WireframeVertex vertex,
            LineSegment2 lineSegment, int dir, double _minX, double _minY, double _maxX, double _maxY,
            ref double minX, ref double minY, ref double maxX, ref double maxY, HydroWireframeCoveringFace SelectedCoveringFace)
        {
            double minXedge, minYedge, maxXedge, MaxYedge;
            var minXVertex = SelectedCoveringFace.Transform2Dto3D.Inverse
                .HomogeneTransform(vertex.Coords).XY;

            // Example: for a horizontal span 0 to 1000, a vertex at x = 0 or x = 1000 ends that
            // branch of the walk; one at x = 400 lets it continue.
            if (lineSegment.IsHorizontal() && ((minXVertex.x <= _minX) || (minXVertex.x >= _maxX)) ||
                lineSegment.IsVertical() && ((minXVertex.y <= _minY) || (minXVertex.y >= _maxY)))
                return;
            foreach (var item in vertex.AllEdges)
            {
                // The edge just walked is excluded by coordinate comparison, so the walk never
                // steps straight back along it.
                if (!item.EqualsUndirectedByCoords(edge) &&
                    item.IsCollinear(edge, ref ApproximateComparer.LargeTolerance))
                {
                    var neighbourEdge = item;
                    var linesegmentEdge = neighbourEdge.GetEdge2D(SelectedCoveringFace.Transform2Dto3D.Inverse);
                    minXedge = Math.Min(linesegmentEdge.Start.x, linesegmentEdge.End.x);
                    maxXedge = Math.Max(linesegmentEdge.Start.x, linesegmentEdge.End.x);
                    minYedge = Math.Min(linesegmentEdge.Start.y, linesegmentEdge.End.y);
                    MaxYedge = Math.Max(linesegmentEdge.Start.y, linesegmentEdge.End.y);
                    // A neighbour that sticks out past either end of the span is not taken.
                    if (!((linesegmentEdge.IsHorizontal() && (minXedge >= _minX) && (maxXedge <= _maxX)) ||
                          (linesegmentEdge.IsVertical() && (minYedge >= _minY) && (MaxYedge <= _maxY))))
                        continue;
                    // dir 0 is the start side, whose edges are inserted at the front; dir 1 is the
                    // end side, whose edges are appended.
                    if (dir == 1)
                        list.Add(item);
                    else
                        list.Insert(0, item);
                    // Both endpoints of the neighbour widen the extents, whatever its direction.
                    minX = Math.Min(linesegmentEdge.Start.x, minX);
                    minY = Math.Min(linesegmentEdge.Start.y, minY);
                    maxX = Math.Max(linesegmentEdge.Start.x, maxX);
                    maxY = Math.Max(linesegmentEdge.Start.y, maxY);
                    minX = Math.Min(linesegmentEdge.End.x, minX);
                    minY = Math.Min(linesegmentEdge.End.y, minY);
                    maxX = Math.Max(linesegmentEdge.End.x, maxX);
                    maxY = Math.Max(linesegmentEdge.End.y, maxY);
                    // The far vertex is whichever end of the neighbour does not coincide with the
                    // current vertex.
                    if (vertex.Coords == item.StartVertex.Coords)
                        getedge(list, item, item.EndVertex, lineSegment, dir, _minX, _minY, _maxX, _maxY, ref minX, ref minY, ref maxX,
                            ref maxY, SelectedCoveringFace);
                    else
                        getedge(list, item, item.StartVertex, lineSegment, dir, _minX, _minY, _maxX, _maxY, ref minX, ref minY, ref maxX,
                            ref maxY, SelectedCoveringFace);
                }
            }
        }

        /// <summary>
        /// Extends each chain with filler segments, which carry empty edge lists, so it spans the
        /// whole 2D box of the covering face. Corner variables are used by value: maxminVect2 and
        /// minminVect2 both hold the box minimum, maxmaxVect2 is (max.x, min.y) and minmaxVect2 is
        /// (min.x, max.y). Example: face x from 0 to 2000 and chain 300→800→1500 gains 0→300 in
        /// front and 1500→2000 at the end.
        /// </summary>
        private void optimisation_completeDimensionwithBoundingbox(
            ref List<List<Tuple<LineSegment2, List<WireframeEdge>>>> _horizontalDim,
            ref List<List<Tuple<LineSegment2, List<WireframeEdge>>>> _verticalDim, HydroWireframeCoveringFace SelectedCoveringFace)
        {
            var minvect2 = new Vect2(SelectedCoveringFace.Min2D);
            var maxvect2 = new Vect2(SelectedCoveringFace.Max2D);

            var minminVect2 = new Vect2(minvect2.x, minvect2.y);
            var minmaxVect2 = new Vect2(minvect2.x, maxvect2.y);

            var maxminVect2 = new Vect2(minvect2.x, minvect2.y);
            var maxmaxVect2 = new Vect2(maxvect2.x, minvect2.y);

            Vect2 min, max;

            foreach (var line in _horizontalDim)
            {
                getMinMax(line, out min, out max);
                // A filler is added only when the chain's start is more than 0.0001 from the box's
                // min x; it keeps the chain's own y.
                if (!Utility.NearEqual(min.x, maxminVect2.x, .0001))
                {
                    var newLS2 = new LineSegment2(new Vect2(maxminVect2.x, min.y), new Vect2(min));
                    line.Insert(0, Tuple.Create(newLS2, new List<WireframeEdge>()));
                }

                // Likewise, an end already within 0.0001 of the box's max x gets no trailing
                // filler.
                if (Utility.NearEqual(max.x, maxmaxVect2.x, .0001))
                    continue;

                {
                    var newLS2 = new LineSegment2(new Vect2(max), new Vect2(maxmaxVect2.x, max.y));
                    line.Add(Tuple.Create(newLS2, new List<WireframeEdge>()));
                }
            }

            // Vertical chains get the same completion on y, from the box's min y to its max y,
            // keeping their own x.
            foreach (var line in _verticalDim)
            {
                getMinMax(line, out min, out max);
                if (!Utility.NearEqual(min.y, minminVect2.y, .0001))
                {
                    var newLS2 = new LineSegment2(new Vect2(min.x, minminVect2.y), new Vect2(min));
                    line.Insert(0, Tuple.Create(newLS2, new List<WireframeEdge>()));
                }

                if (Utility.NearEqual(max.y, minmaxVect2.y, .0001))
                    continue;

                {
                    var newLS2 = new LineSegment2(new Vect2(max), new Vect2(max.x, minmaxVect2.y));
                    line.Add(Tuple.Create(newLS2, new List<WireframeEdge>()));
                }
            }
        }


        /// <summary>
        /// Componentwise minimum and maximum over every endpoint of the chain. Example: segments
        /// (300,50)→(800,50) and (800,50)→(1500,50) give min (300,50) and max (1500,50).
        /// </summary>
        private void getMinMax(List<Tuple<LineSegment2, List<WireframeEdge>>> line, out Vect2 min, out Vect2 max)
        {
            // Seeded with the extreme values, so for an empty chain min stays at Vect2.MaxValues
            // and max at Vect2.MinValues.
            min = Vect2.MaxValues;
            max = Vect2.MinValues;
            for (var k = 0; k < line.Count; k++)
            {
                min = Vect2.MinCoords(min, line[k].Item1.Start);
                min = Vect2.MinCoords(min, line[k].Item1.End);
                max = Vect2.MaxCoords(max, line[k].Item1.Start);
                max = Vect2.MaxCoords(max, line[k].Item1.End);
            }
        }

        #endregion
    }
}
