using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using Framework3D;
using Framework3D.Geometry;
using Framework3D.VirtualDatabase;
using FwkEditor3D.Properties;
using GlmSharp;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Kernel.dotnet;
using Kernel.dotnet.Framework;
using Kernel.dotnet.SceneGraph;
using RenviRen.Structure;
using HMath = Welnevan.Math;
using LockDimensionInfo = Framework3D.VirtualDatabase.LockDimensionInfo;
using System.Windows.Forms;
using FwkEditor3D.Forms.Dimensions;
using Framework3D.VirtualDatabase.Dimensions;

namespace FwkEditor3D.Tools
{

    /// <summary>
    /// Dimension editing tool built on FeedbackTool, from which it uses Scene for node invalidation
    /// and AddFeedback/ClearFeedback for the preview lines. Whether it works on covering faces or
    /// on sashes is decided at each call by testing whether OperationGroup is a
    /// HydroWireframeInfillGroup, so changing OperationGroup changes behaviour without any reset;
    /// the dirty flags should be cleared afterwards or the old dimensions stay in place.
    /// </summary>
    public class DimensionEditTool : FeedbackTool
    {
        #region Events
        /// <summary>
        /// Callbacks supplied by the host. RefreshScene runs after lock toggles, clicks, popups and
        /// previews, and none of the three delegates is checked for null before it is invoked, so
        /// each must be assigned before those paths run.
        /// </summary>
        public Action RefreshScene;
        /// <summary>
        /// Receives the scene edges behind a clicked dimension, with true as its flag.
        /// </summary>
        public Action<List<GraphElement>, bool> SelectElements;
        /// <summary>
        /// Called before any resize is applied and when the dialog is cancelled.
        /// </summary>
        public Action DeselectAllElements;
        #endregion
        #region Fields
        /// <summary>
        /// Copy of the last selection given to UpdateSelectedElements; UpdateSelectedCoveringFace
        /// scans it in order to choose the covering face, so an empty selection keeps the previous
        /// face unless that face is null or has no faces left.
        /// </summary>
        private List<ProjectElement> AllSelectedElements = new List<ProjectElement>();
        #endregion
        #region Nodes
        /// <summary>
        /// Scene-graph parents that the constructor attaches to the scene root: GridDimensionGroup
        /// receives covering face or sash dimensions with their lock icons, StandardDimensionGroup
        /// receives construction and global dimension lists. UpdateViews and
        /// UpdateCoveringFaceDimensionViews clear and refill them, so nodes from an earlier build
        /// are detached on the next rebuild.
        /// </summary>
        public GraphElement GridDimensionGroup;
        private GraphElement StandardDimensionGroup;
        #endregion
        #region Properties
        /// <summary>
        /// Display switches that UpdateViews reads to choose which dimension sets to build;
        /// construction and global lists both land in StandardDimensionGroup, so both can show at
        /// once. ShowOverlapDimensions is also passed to the generator and makes every path that
        /// turns a Dimension back into a lock node subtract OverlapStart and OverlapEnd from its
        /// ends.
        /// </summary>
        public bool ShowConstructionDimension { get; set; }
        public bool ShowCoveringFaceDimension { get; set; }
        public bool ShowGlobalDimensions { get; set; }
        public bool ShowOverlapDimensions { get; set; }
        public bool ShowSelectedEdgeDimensions { get; set; }
        /// <summary>
        /// Group being edited. Its runtime type selects sash mode (HydroWireframeInfillGroup) or
        /// covering face mode in many methods, and ResizeDimension pushes it as the wireframe's
        /// operation group around vertex moves.
        /// </summary>
        public WireframeGroup OperationGroup { get; set; }
        /// <summary>
        /// Read only by getDirectionMethodCamera, which projects lock planes through its projection
        /// and view matrices; because computeRadioButtonsMinMaxValues and the resize and preview
        /// paths reach that method, it must be set before dimension dialogs or previews run.
        /// </summary>
        public Camera camera { get; set; }
        #endregion
        #region Dimension Info
        /// <summary>
        /// Most recent construction and global dimension info, regenerated from the wireframe each
        /// time UpdateViews runs with the matching switch on.
        /// </summary>
        private DimensionInfo constructionDimensions;
        private DimensionInfo globalDimensions;
        #endregion
        #region Framework
        /// <summary>
        /// Model whose Wireframe supplies the covering faces, the vertex moves and the model update
        /// after a resize.
        /// </summary>
        private Framework3D.VirtualDatabase.Framework _framework3D;
        /// <summary>
        /// Set through the write-only MainForm property; LockCurtainWallDimension reads its
        /// Framework3D.Wireframe to find neighbors, and OnDimensionClicked uses it to show edit
        /// objects and refresh infill symbols.
        /// </summary>
        private MainForm mainform;
        public MainForm MainForm
        {
            set { mainform = value; }
        }
        #endregion
        #region textures
        /// <summary>
        /// Decoded once in the constructor and shared by every DimensionLock node built here:
        /// lockTex marks locked dimensions and the temporary copy of the displayed lock, padLockTex
        /// marks unlocked ones.
        /// </summary>
        private Texture lockTex;
        private Texture padLockTex;
        #endregion
        #region Autre
        private HydroWireframeCoveringFace mSelectedCoveringFace;
        /// <summary>
        /// Lock icon currently shown to the user. Each rebuild discards all icons, so
        /// UpdateCoveringFaceDimensionViews records this icon's start and end first and
        /// DisplayDimensionList re-points this field at the new icon with the same ends.
        /// </summary>
        private DimensionLock _currentDimensionLockDisplayed;
        /// <summary>
        /// Dirty flags. While IsViewValid is true UpdateViews returns false at once;
        /// IsDimensionValid keeps the generator's last output so views can be rebuilt without
        /// regenerating. InvalidateViews and InvalidateDimensions only clear them; callers still
        /// have to call UpdateViews.
        /// </summary>
        private bool IsViewValid { get; set; }
        private bool IsDimensionValid { get; set; }
        #endregion

        /// <summary>
        /// The setter rebuilds DefaultSelectedElement from the new face's outline edges, and
        /// assigning null leaves it empty. Every assignment, even of the same face, clears and
        /// rebuilds it, which UpdateSelectedCoveringFace relies on.
        /// </summary>
        public HydroWireframeCoveringFace SelectedCoveringFace
        {
            get { return mSelectedCoveringFace; }
            set 
            {
                DefaultSelectedElement.Clear();
                if (value != null)
                {
                    SetEdgeContour(value);
                }
                mSelectedCoveringFace = value;
            }
        }
        public DimensionLock CurrentDimensionLockDisplayed
        {
            get { return _currentDimensionLockDisplayed; }
            set { _currentDimensionLockDisplayed = value; }
        }

        /// <summary>
        /// Exposes the shared generator whose vertical and horizontal info lists and
        /// locked-dimension maps UpdateViews turns into scene nodes.
        /// </summary>
        public CoveringFaceDimensionGenerator CoveringFaceDimension
        {
            get
            {
                return generator;
            }
        }

        public void InvalidateViews()
        {
            IsViewValid = false;
        }
        public void InvalidateDimensions()
        {
            IsDimensionValid = false;
        }

        /// <summary>
        /// Returns the bitmap's pixel bytes in its own pixel format with row padding included, so
        /// the length is |Stride| × Height; a 32 × 32 image at 32 bits per pixel has a stride of
        /// 128 and yields 4096 bytes. No conversion happens because LockBits is asked for
        /// bmp.PixelFormat.
        /// </summary>
        private byte[] getBitmapData(Bitmap bmp)
        {
            // Lock the bitmap's bits.
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height);
            BitmapData bmpData =
                bmp.LockBits(rect, ImageLockMode.ReadWrite,
                bmp.PixelFormat);

            // Get the address of the first line.
            IntPtr ptr = bmpData.Scan0;

            // Declare an array to hold the bytes of the bitmap.
            int bytes = Math.Abs(bmpData.Stride) * bmp.Height;
            byte[] rgbValues = new byte[bytes];

            // Copy the RGB values into the array.
            System.Runtime.InteropServices.Marshal.Copy(ptr, rgbValues, 0, bytes);
            // The bits are unlocked right after the copy; the returned array is managed memory
            // filled by Marshal.Copy, so it stays usable after unlocking.
            bmp.UnlockBits(bmpData);
            return rgbValues;
        }


        private List<DimensionInfo> verticalDimensionsListFilter = new List<DimensionInfo>();
        private List<DimensionInfo> horizontalDimensionsListFilter = new List<DimensionInfo>();

        /// <summary>
        /// Edge groups derived from the current selection by UpdateSelectedElements, one inner list
        /// per run of colinear edges; UpdateViews passes these to the generator instead of
        /// DefaultSelectedElement whenever this list is non-empty.
        /// </summary>
        public List<List<WireframeEdge>> SelectedElement { get; set; } = new List<List<WireframeEdge>>();

        /// <summary>
        /// Fallback edge groups from SetEdgeContour, at most one vertical and one horizontal run
        /// along the covering face outline, used when the selection yields no groups.
        /// </summary>
        public List<List<WireframeEdge>> DefaultSelectedElement = new List<List<WireframeEdge>>();
        private CoveringFaceDimensionGenerator generator = new CoveringFaceDimensionGenerator();

        /// <summary>
        /// The two dimension groups are attached to scene.Root only when both scene and root exist;
        /// otherwise they are created but stay detached. Both lock textures are built from embedded
        /// bitmaps with four channels.
        /// </summary>
        public DimensionEditTool(FrameworkScene scene, Framework3D.VirtualDatabase.Framework fwk)
            : base(scene)
        {
            _framework3D = fwk;
            GridDimensionGroup = new GraphElement();
            StandardDimensionGroup = new GraphElement();

            byte[] texData1 = getBitmapData(Resources.lock_grey);
            byte[] texData2 = getBitmapData(Resources.padlock_grey);
            lockTex = new Texture(texData1, 4, Resources.lock_grey.Width, Resources.lock_grey.Height);
            padLockTex = new Texture(texData2, 4, Resources.padlock_grey.Width, Resources.padlock_grey.Height);
            if (scene != null && scene.Root != null)
            {
                scene.Root.Children.Add(GridDimensionGroup);
                scene.Root.Children.Add(StandardDimensionGroup);
                scene.Invalidate(GridDimensionGroup);
                scene.Invalidate(StandardDimensionGroup);
            }
            SelectedElement = new List<List<WireframeEdge>>();
            DefaultSelectedElement = new List<List<WireframeEdge>>();
            _currentDimensionLockDisplayed = null;
        }

        /// <summary>
        /// RGBA orange used for the preview lines drawn by PreviewTransformation.
        /// </summary>
        readonly vec4 feedbackLineColor = new vec4(1f, 0.5f, 0f, 1f);

        /// <summary>
        /// Rebuilds the dimension nodes when views are invalid and returns true; otherwise returns
        /// false without doing anything. Steps run in a fixed order: clear StandardDimensionGroup,
        /// add construction dimensions, refresh covering face dimensions, then add global
        /// dimensions. Passing false skips re-picking the covering face from the selection.
        /// </summary>
        public bool UpdateViews(bool updateSelectedCoveringFace = true)
        {
            if (IsViewValid)
            {
                return false;
            }
            // Postrender runs on the group before its children are removed, the same sequence used
            // for GridDimensionGroup.
            StandardDimensionGroup.Postrender();
            StandardDimensionGroup.Children.Clear();
            if (ShowConstructionDimension)
            {
                constructionDimensions = ConstructionDimensionInfoGenerator.generate(_framework3D.Wireframe);
                UpdateConstructionDimensionViews(constructionDimensions);
            }
            if (ShowCoveringFaceDimension)
            {
                if (updateSelectedCoveringFace)
                {
                    // Runs before the edge groups are chosen because reassigning
                    // SelectedCoveringFace rebuilds DefaultSelectedElement through the property
                    // setter.
                    UpdateSelectedCoveringFace();
                }
                if (!IsDimensionValid)
                {
                    var infillGrid = OperationGroup as HydroWireframeInfillGroup;
                    List<List<WireframeEdge>> corners;
                    // Selection-derived groups win; the outline groups are used only when the
                    // selection produced none, for example when an element with no covering face
                    // is selected.
                    if (SelectedElement.Count > 0)
                    {
                        corners = SelectedElement;
                    }
                    else
                    {
                        corners = DefaultSelectedElement;
                    }
                    // Covering face mode needs both a selected face and an operation group;
                    // otherwise the grid group is emptied so stale dimensions do not stay on
                    // screen. In sash mode the infill group's parent face is passed instead of the
                    // lock tree roots.
                    if (infillGrid == null)
                    {
                        if (SelectedCoveringFace != null && OperationGroup != null)
                        {
                            generator.generateDimensions(SelectedCoveringFace, corners, SelectedCoveringFace.HorizontalLockDimTree.Root, SelectedCoveringFace.VerticalLockDimTree.Root, OperationGroup, ShowOverlapDimensions);
                        }
                        else
                        {
                            GridDimensionGroup.Children.Clear();
                            Scene.Invalidate(GridDimensionGroup);
                        }

                    }
                    else 
                    {
                        generator.generateSashsDimensions(SelectedCoveringFace, corners, infillGrid.ParentFace, ShowOverlapDimensions);
                    }
                    // Set even when nothing was generated, so later UpdateViews calls reuse the
                    // generator's last lists until InvalidateDimensions is called.
                    IsDimensionValid = true;
                }
                // The grid nodes are rebuilt from the generator's stored lists on every view
                // update with a face selected, even when dimensions were not regenerated.
                if (SelectedCoveringFace != null)
                {
                    UpdateCoveringFaceDimensionViews(generator.VerticalDimensionInfo, generator.HorizontalDimensionInfo);
                }
            }
            if (ShowGlobalDimensions)
            {
                globalDimensions = GlobalDimensionInfoGenerator.generate(_framework3D.Wireframe);
                UpdateConstructionDimensionViews(globalDimensions);
            }
            IsViewValid = true;
            return true;
        }
        /// <summary>
        /// Adds one DimensionList per entry of dimensionInfo to StandardDimensionGroup along the
        /// entry's direction and invalidates the group once at the end. Entries are appended, so
        /// construction and global lists accumulate in the same group until UpdateViews clears it.
        /// </summary>
        private void UpdateConstructionDimensionViews(DimensionInfo dimensionInfo)
        {
            foreach (var info in dimensionInfo.dimensions)
            {
                float offset = 1500 + info.OffsetLevel * 1500;
                vec3 dirOffset = new vec3((float)info.direction.x, (float)info.direction.y, (float)info.direction.z);
                vec3 p = default;
                vec3 p2 = default;
                p2.x = (float)info.points[info.points.Count - 1].x;
                p2.y = (float)info.points[info.points.Count - 1].y;
                p2.z = (float)info.points[info.points.Count - 1].z;
                // p keeps its default zero vector, so this measures the last point's distance from
                // the origin; entries whose last point lies within 0.01 of the origin are skipped.
                double length = (p - p2).Length;
                if (!Utility.NearEqual(length, 0, 0.01))
                {
                    var translatedPoints = new List<vec3>();
                    foreach (var point in info.points)
                    {
                        translatedPoints.Add(new vec3((float)point.x, (float)point.y, (float)point.z));
                    }
                    // The points reach DimensionList in the reverse of their order in info.points.
                    translatedPoints.Reverse();
                    var dimDisplay = new DimensionList(dirOffset, info.OffsetLevel, translatedPoints);
                    StandardDimensionGroup.Children.Add(dimDisplay);
                }
            }
            Scene.Invalidate(StandardDimensionGroup);
        }

        /// <summary>
        /// Rebuilds GridDimensionGroup for the selected covering face or sash. Row spacing is a
        /// tenth of the relevant box size, at least 100, averaged over both axes: a 3000 × 2000
        /// face gives offsetHoriz 300 and offsetVert 200, so rows are 250 apart, while a 500 × 800
        /// face hits the floor on both axes and gives 100. SelectedCoveringFace must be non-null.
        /// </summary>
        private void UpdateCoveringFaceDimensionViews(List<DimensionInfo> _verticalDimensionInfo, List<DimensionInfo> _horizontalDimensionInfo)
        {
            // Only the start and end of the displayed lock are kept, in a new DimensionLock,
            // because the old icon and its dimension are dropped by the clear below;
            // DisplayDimensionList matches new dimensions against these ends.
            DimensionLock copyCurrentDimensionLockDisplayed = null;
            if (_currentDimensionLockDisplayed != null)
            {
                copyCurrentDimensionLockDisplayed = new DimensionLock(lockTex);
                copyCurrentDimensionLockDisplayed.TargetDim = new Dimension(_currentDimensionLockDisplayed.TargetDim.Start, _currentDimensionLockDisplayed.TargetDim.End);
            }

            GridDimensionGroup.Postrender();
            GridDimensionGroup.Children.Clear();


            // The face's 2D bounding box sizes the spacing in covering face mode; in sash mode the
            // parent face's box is used so all sashes share one spacing.
            AABB2 boxCovFace = new AABB2(SelectedCoveringFace.Min2D, SelectedCoveringFace.Max2D);

            float offsetHoriz = 0;
            float offsetVert = 0;
            float offsetLength;

            if (OperationGroup is HydroWireframeInfillGroup)
            {
                Welnevan.Math.Geometry.AABB2 parentBoundingBox = ((HydroWireframeInfillGroup)OperationGroup).ParentFace.BoundingBox2;
                offsetVert = System.Math.Max((float)parentBoundingBox.Height / 10f, 100f);
                offsetHoriz = System.Math.Max((float)parentBoundingBox.Width / 10f, 100f);
            }
            else
            {
                offsetVert = System.Math.Max((float)(boxCovFace.Max.y - boxCovFace.Min.y) / 10f, 100f);
                offsetHoriz = System.Math.Max((float)(boxCovFace.Max.x - boxCovFace.Min.x) / 10f, 100f);
            }
            offsetLength = (offsetVert + offsetHoriz) / 2;
            DisplayDimensionList(ref _verticalDimensionInfo, offsetLength, false, copyCurrentDimensionLockDisplayed);
            DisplayDimensionList(ref _horizontalDimensionInfo, offsetLength, true, copyCurrentDimensionLockDisplayed);

            // Locked-dimension maps are drawn only for covering faces, so sash mode shows no extra
            // locked rows.
            if (!(OperationGroup is HydroWireframeInfillGroup))
            {
                DisplayLockedDimensions(generator.VerticalVisualLockedDimensionMap, offsetLength, false);
                DisplayLockedDimensions(generator.HorizontalVisualLockedDimensionMap, offsetLength, true);
            }
        }

        /// <summary>
        /// Adds one Dimension per item, shifted away from the geometry along the item's direction.
        /// Each DimensionInfo whose first item is not global moves localOffset out by one more step
        /// before its items are placed, so local rows stack at offset, 2 × offset and so on, while
        /// all global items share globalOffset = offset × number of infos. Example: offset 250 and
        /// three infos with the first global put the globals at 750 and the two local rows at 250
        /// and 500.
        /// </summary>
        private void DisplayDimensionList(ref List<DimensionInfo> dimensionInfo, float offset, bool isHorizontal, DimensionLock copyCurrentDimensionLockDisplayed)
        {
            float localOffset = 0f;
            float globalOffset = offset * dimensionInfo.Count;

            bool isSashHorizontalDimension = OperationGroup is HydroWireframeInfillGroup && isHorizontal;
            if (isSashHorizontalDimension)
            {
                // For horizontal sash dimensions the global row is pulled in by the number of
                // sashes: 5 infos and 3 children in OperationGroup give offset × 3 instead of
                // offset × 5.
                globalOffset = offset * (dimensionInfo.Count - OperationGroup.ChildCount + 1);
            }

            foreach (var ls in dimensionInfo)
            {
                // Only the first item decides whether the row counts as local; the cast expects
                // every entry of dimensions to be a DimensionItemInfoList, as the inner loop does
                // too.
                if(ls.dimensions.Count > 0 && !((DimensionItemInfoList)ls.dimensions[0]).isGlobal)
                {
                    localOffset += offset;
                }

                foreach (DimensionItemInfoList l in ls.dimensions)
                {
                    vec3 dirOffset = new vec3((float)l.direction.x, (float)l.direction.y, (float)l.direction.z);
                    vec3 pStart = new vec3((float)l.points[0].x, (float)l.points[0].y, (float)l.points[0].z);
                    vec3 pEnd = new vec3((float)l.points[l.points.Count - 1].x, (float)l.points[l.points.Count - 1].y, (float)l.points[l.points.Count - 1].z);
                    vec3 offsetBase = dirOffset * localOffset;
                    if (l.isGlobal)
                    {
                        offsetBase = dirOffset * globalOffset;
                    }
                    vec3 start = pStart + offsetBase;
                    vec3 end = pEnd + offsetBase;

                    Dimension dim = CreateDimensionFromDimensionItemInfoList(l, start, end);

                    VerticalBillboard vb = new VerticalBillboard(start);
                    RelativeScale rs = new RelativeScale(0.017f, 100f, 10000f);

                    // Global dimensions on a face with a non-empty infill grid become fictive when
                    // vertical, and when horizontal only if the grid has exactly one child;
                    // operator precedence groups the expression as (horizontal and one child) or
                    // vertical.
                    bool edgesLocked = (dim.Face != null && !((HydroWireframeFace)dim.Face).InfillGrid.IsEmpty);
                    if (edgesLocked && dim.IsGlobal)
                    {
                        dim.IsFictive = !dim.IsVertical && ((HydroWireframeFace)dim.Face).InfillGrid.Children.ToList().Count == 1 || dim.IsVertical;
                    }
                    // Outside construction and infill operation groups every global dimension is
                    // fictive. Fictive dimensions get no lock icon here and are ignored by
                    // OnDimensionClicked.
                    if (dim.IsGlobal && !(OperationGroup is HydroWireframeConstructionGroup) && !(OperationGroup is HydroWireframeInfillGroup))
                    {
                        dim.IsFictive = true;
                    }
                    // Non-fictive dimensions get a lock icon inside a billboard at the dimension
                    // start, wrapped in a RelativeScale; the texture reflects the current lock
                    // state.
                    if (!dim.IsFictive)
                    {
                        DimensionLock gDL;
                        if (dim.IsLocked)
                        {
                            gDL = new DimensionLock(lockTex);
                        }
                        else
                        {
                            gDL = new DimensionLock(padLockTex);
                        }
                        gDL.TargetDim = dim;
                        // Icons start hidden; only the one matching the previously displayed lock
                        // is shown again below.
                        gDL.Visible = false;
                        // GlmSharp takes the sixteen values column by column, so this is the
                        // identity with a translation of (1, 0, -1) relative to the billboard.
                        gDL.Transform = new mat4(1, 0, 0, 0,
                                            0, 1, 0, 0,
                                            0, 0, 1, 0,
                                            1f, 0f, -1f, 1f);
                        // Matching uses exact vec3 equality of the recomputed ends, so the icon
                        // comes back only when the dimension keeps the same position and offset as
                        // in the previous build.
                        if (copyCurrentDimensionLockDisplayed != null && dim.Start == copyCurrentDimensionLockDisplayed.TargetDim.Start && dim.End == copyCurrentDimensionLockDisplayed.TargetDim.End)
                        {
                            _currentDimensionLockDisplayed = gDL;
                            gDL.Visible = true;
                        }
                        rs.Children.Add(gDL);
                        vb.Children.Add(rs);
                        GridDimensionGroup.Children.Add(vb);
                        Scene.Invalidate(vb);
                    }
                    // Locked items are drawn red, unlocked ones grey.
                    vec4 texColor;
                    if (l.locked)
                        texColor = new vec4(1f, 0f, 0f, 1f);
                    else
                        texColor = new vec4(0.4f, 0.4f, 0.4f, 1f);


                    dim.RecursiveColor(texColor);

                    GridDimensionGroup.Children.Add(dim);
                    Scene.Invalidate(dim);
                }
            }
            Scene.Invalidate(GridDimensionGroup);
        }

        /// <summary>
        /// Draws the generator's locked-dimension rows on the opposite side (negated direction) and
        /// beyond the face itself: localOffset starts at the face height for horizontal rows and at
        /// its width for vertical ones. Example: a 3000 × 2000 face, offset 250 and two horizontal
        /// entries give globalOffset 2 × 250 + 2000 = 2500 and local rows at 2250 and 2500. Every
        /// dimension here is red with a visible lock icon, and an empty map adds nothing.
        /// </summary>
        private void DisplayLockedDimensions(Dictionary<int, DimensionInfo> dimensionInfoMap, float offset, bool isHorizontal)
        {
            if (dimensionInfoMap.Values.Count == 0)
            {
                return;
            }

            AABB2 boxCovFace = new AABB2(SelectedCoveringFace.Min2D, SelectedCoveringFace.Max2D);
            float sizeXBox = (float)(boxCovFace.Max.x - boxCovFace.Min.x);
            float sizeYBox = (float)(boxCovFace.Max.y - boxCovFace.Min.y);
            float localOffset = isHorizontal ? sizeYBox : sizeXBox;
            float globalOffset = offset * dimensionInfoMap.Values.Count + localOffset;

            // Enumerable.Reverse walks the dictionary in the reverse of its enumeration order, so
            // its last entry is placed nearest the face.
            foreach (var dimInfo in dimensionInfoMap.Reverse())
            {
                if(dimInfo.Value.dimensions.Count > 0 && !((DimensionItemInfoList)dimInfo.Value.dimensions[0]).isGlobal)
                {
                    localOffset += offset;
                }

                foreach (DimensionItemInfoList l in dimInfo.Value.dimensions)
                {
                    vec3 dirOffset = new vec3((float)l.direction.x, (float)l.direction.y, (float)l.direction.z);
                    vec3 pStart = new vec3((float)l.points[0].x, (float)l.points[0].y, (float)l.points[0].z);
                    vec3 pEnd = new vec3((float)l.points[l.points.Count - 1].x, (float)l.points[l.points.Count - 1].y, (float)l.points[l.points.Count - 1].z);
                    vec3 offsetBase = -dirOffset * localOffset;
                    if (l.isGlobal)
                    {
                        offsetBase = -dirOffset * globalOffset;
                    }
                    vec3 start = pStart + offsetBase;
                    vec3 end = pEnd + offsetBase;

                    Dimension dim = CreateDimensionFromDimensionItemInfoList(l, start, end);
                    dim.RecursiveColor(new vec3(1f, 0, 0));
                    GridDimensionGroup.Children.Add(dim);
                    Scene.Invalidate(dim);

                    VerticalBillboard vb = new VerticalBillboard(start);
                    RelativeScale rs = new RelativeScale(0.017f, 100f, 10000f);

                    DimensionLock gDL = new DimensionLock(lockTex);
                    gDL.TargetDim = dim;
                    gDL.Visible = true;
                    gDL.Transform = new mat4(1, 0, 0, 0,
                                        0, 1, 0, 0,
                                        0, 0, 1, 0,
                                        1f, 0f, -1f, 1f);
                    rs.Children.Add(gDL);
                    vb.Children.Add(rs);
                    GridDimensionGroup.Children.Add(vb);
                    Scene.Invalidate(vb);
                }
            }
        }

        /// <summary>
        /// Copies the generated item's flags onto a new Dimension and sets IsItem to true, which
        /// OnDimensionClicked requires before opening a dialog. data is passed through unchanged
        /// and later cast to List&lt;WireframeEdge&gt;. overlap must hold at least two points; they
        /// become OverlapStart and OverlapEnd, which are subtracted from Start and End when
        /// ShowOverlapDimensions is on.
        /// </summary>
        private Dimension CreateDimensionFromDimensionItemInfoList(DimensionItemInfoList infos, vec3 start, vec3 end)
        {
            Dimension dim = new Dimension(start, end);
            dim.IsItem = true;
            dim.IsGlobal = infos.isGlobal;
            dim.IsVertical = infos.IsVertical;
            dim.IsFictive = infos.isFictive;
            dim.SashIndex = infos.sashIndex;
            dim.Face = infos.face;
            dim.data = infos.Data;
            dim.IsLocked = infos.locked;
            dim.OverlapStart = new vec3((float)infos.overlap[0].x, (float)infos.overlap[0].y, (float)infos.overlap[0].z);
            dim.OverlapEnd = new vec3((float)infos.overlap[1].x, (float)infos.overlap[1].y, (float)infos.overlap[1].z);
            return dim;
        }

        /// <summary>
        /// Lock/Unlock rectangle edges located on cadre or sash
        /// </summary>
        /// <param name="vertical"></param>
        /// <param name="islocked"></param>
        /// <param name="face"></param>
        private void setGlobalDimensionLock(bool vertical, bool islocked, HydroWireframeFace face, int sashIndex)
        {
            // A null face means a covering face dimension: the lock spreads from the selected
            // face's root node in the requested orientation to neighboring faces, and with no
            // selected face nothing changes. A non-null face hands the lock to its infill grid for
            // the given sash index.
            if (face == null)
            {
                if (SelectedCoveringFace != null)
                {
                    HashSet<HydroWireframeCoveringFace> covFaceTreated = new HashSet<HydroWireframeCoveringFace>();
                    if (vertical)
                    {
                        LockCurtainWallDimension(SelectedCoveringFace.VerticalLockDimTree.Root, islocked, SelectedCoveringFace, ref covFaceTreated, true);
                    }
                    else 
                    {
                        LockCurtainWallDimension(SelectedCoveringFace.HorizontalLockDimTree.Root, islocked, SelectedCoveringFace, ref covFaceTreated, false);
                    }
                }
            }
            else
            {
                face.InfillGrid.lockGlobalDimension(islocked, sashIndex);
            }
        }

        /// <summary>
        /// Lock/Unlock locked edges with identical direction on currentCovFace and its neighbors
        /// </summary>
        /// <param name="node"></param>
        /// <param name="isLocked"></param>
        /// <param name="currentCovFace"></param>
        /// <param name="covFaceTreated"></param>
        private void LockCurtainWallDimension(LockDimensionInfo.LockDimensionNode node, bool isLocked, HydroWireframeCoveringFace currentCovFace, ref HashSet<HydroWireframeCoveringFace> covFaceTreated, bool vertical)
        {
            // The current face's tree in the dimension's orientation serves both as the
            // containment test and as the target of the lock.
            LockDimensionInfo.LockDimensionTree tree;
            if (vertical)
            {
                tree = currentCovFace.VerticalLockDimTree;
            }
            else 
            {
                tree = currentCovFace.HorizontalLockDimTree;
            }
            // The face is marked treated before the containment test, so a face whose tree does
            // not contain the node is still not revisited, and its neighbors are not reached
            // through it.
            covFaceTreated.Add(currentCovFace);

            //current covering face element performs locks
            if (!tree.Root.contains(node))
            {
                return;
            }
            // A lock applies when the node touches this face's vertices or the tree already has an
            // equal node; otherwise the face only serves as a path to its neighbors.
            if (node.isLinkedWith(currentCovFace.Vertices) || tree.getEqualNode(node) != null)
            {
                tree.LockDimension(node, isLocked);
            }
            

            //Then we move on to its neighbors
            HashSet<HydroWireframeCoveringFace> covFaceNeighbors = Utility.GetCoveringFacesNeighbors(currentCovFace, mainform.Framework3D.Wireframe.CoveringFaces);
            foreach (HydroWireframeCoveringFace covFace in covFaceNeighbors)
            {
                if (!covFaceTreated.Contains(covFace))
                {
                    LockCurtainWallDimension(new LockDimensionInfo.LockDimensionNode(node), isLocked, covFace, ref covFaceTreated, vertical);
                }
            }
        }
        /// <summary>
        /// Covering face dimensions flood through neighbors starting from the given face with a
        /// fresh treated set. For sash dimensions the sash's lock root is transformed by the sash
        /// coordinate matrix so the node is matched in that frame, locked, moved back with the
        /// inverse and stored as a new root in the orientation's slot. sashIndex must be a valid
        /// index into face.InfillGrid.Sash.
        /// </summary>
        private void setLocalDimensionLock(HydroWireframeCoveringFace selectedCovringFace, LockDimensionInfo.LockDimensionNode node, bool vertical, bool isLocked, HydroWireframeFace face, int sashIndex)
        {
            if (face == null)
            {
                var covFaceTreated = new HashSet<HydroWireframeCoveringFace>();
                LockCurtainWallDimension(node, isLocked, selectedCovringFace, ref covFaceTreated, vertical);
            }
            else
            {
                List<HydroWireframeSash> sash = face.InfillGrid.Sash;
                var root = new LockDimensionInfo.LockDimensionRoot(sash[sashIndex].LockRoot(vertical ? LockDimensionInfo.LockOrientation.Vertical : LockDimensionInfo.LockOrientation.Horizontal));
                Matrix4x4 m = sash[sashIndex].GetMatrixCoordinateSystemFromNormal();
                Matrix4x4 m_inv = m.Inverse;
                root.HomogenTransform(m);
                root.LockDimension(node, isLocked);
                root.HomogenTransform(m_inv);
                if (vertical)
                {
                    sash[sashIndex].VerticalRoot = new LockDimensionInfo.LockDimensionRoot(root);
                }
                else
                {
                    sash[sashIndex].HorizontalRoot = new LockDimensionInfo.LockDimensionRoot(root);
                }
            }

        }

        /// <summary>
        /// Launched from upper dialog
        /// </summary>
        /// <param name="dimensionItem"></param>
        public void setDimensionLock(Dimension dimensionItem)
        {
            // The flag is flipped first, and the helpers receive the new value, so each call
            // toggles the lock.
            dimensionItem.IsLocked = !dimensionItem.IsLocked;
            if (dimensionItem.IsGlobal)
            {
                setGlobalDimensionLock(dimensionItem.IsVertical, dimensionItem.IsLocked, dimensionItem.Face as HydroWireframeFace, dimensionItem.SashIndex);
            }
            else
            {
                // With overlaps shown, the displayed ends include the overlap and are moved back
                // to the lock tree ends before the node is built. The node's direction here is
                // start minus end.
                vec3 start = ShowOverlapDimensions ? dimensionItem.Start - dimensionItem.OverlapStart : dimensionItem.Start;
                vec3 end = ShowOverlapDimensions ? dimensionItem.End - dimensionItem.OverlapEnd : dimensionItem.End;
                LockDimensionInfo.LockDimensionNode node = new LockDimensionInfo.LockDimensionNode(start, end, start - end, dimensionItem.IsVertical);
                setLocalDimensionLock(SelectedCoveringFace, node, dimensionItem.IsVertical, dimensionItem.IsLocked, dimensionItem.Face as HydroWireframeFace, dimensionItem.SashIndex);
            }
            // Both flags are cleared before UpdateViews, which would otherwise return immediately
            // and keep the old icons and colors.
            InvalidateDimensions();
            InvalidateViews();
            UpdateViews();
            RefreshScene();
        }

        /// <summary>
        /// Action triggered by Menu Items in upper dialog
        /// </summary>
        /// <param name="dim"></param>
        /// <param name="mousePos"></param>
        /// <param name="parentRect"></param>
        public void OnDimensionClicked(Dimension dim, Point mousePos, System.Drawing.Rectangle parentRect)
        {
            // Fictive dimensions are not editable. For non-item dimensions no dialog is built,
            // though the edit objects are still displayed.
            if (dim.IsFictive) return;
            mainform.DisplayEditObjects();
            GridDimensionForm dialogForm = null;
            if (dim.IsItem)
            {
                // data holds the edges behind the dimension; each is cast to HydroWireframeEdge
                // and its scene edge is passed to SelectElements.
                var element = (List<WireframeEdge>)dim.data;
                if (element != null)
                {
                    var selectedGElements = new List<GraphElement>();
                    foreach (var edge in element)
                    {
                        selectedGElements.Add(((HydroWireframeEdge)edge).SceneEdge);
                    }
                    SelectElements(selectedGElements, true);
                    RefreshScene();
                }

                // Vertical dimensions edit a height, the others a width.
                Direction orientation = dim.IsVertical ? Direction.Height : Direction.Width;

                dialogForm = new GridDimensionForm(orientation, parentRect);

                dialogForm.Dim = dim;
                ConfigureDimensionDialog(dialogForm);
            }
            if (dialogForm != null)
            {
                // Keeps the dialog inside the parent rectangle horizontally: with parentRect X 0
                // and width 1000, a click at X 900 and a 300-wide dialog give clipDiff 200, so the
                // dialog opens at X 700. The vertical position is not adjusted.
                int clipDiff = mousePos.X + dialogForm.Size.Width - (parentRect.X + parentRect.Width);
                if (clipDiff > 0)
                {
                    mousePos.X -= clipDiff;
                }
                PopupParameterForm(mousePos, dialogForm);
                // PopupParameterForm shows the dialog modally, so this refresh runs after the user
                // closes it, confirmed or cancelled.
                InvalidateDimensions();
                InvalidateViews();
                UpdateViews();
                Scene.Update();
                mainform.updateInfillSymbolDisplay();
            }
        }

        /// <summary>
        /// Sets the dialog's button visibility, enabled state and min/max limits for one dimension.
        /// Sash dimensions (face not null) read the infill grid's sashes; covering face dimensions
        /// merge the lock trees of all covering faces linked in the dimension's orientation. The
        /// node built here uses end minus start as its direction, and the preview callback is wired
        /// last.
        /// </summary>
        private void ConfigureDimensionDialog(GridDimensionForm dialogForm)
        {
            Dimension dim = dialogForm.Dim;
            vec3 start = ShowOverlapDimensions ? dim.Start - dim.OverlapStart : dim.Start;
            vec3 end = ShowOverlapDimensions ? dim.End - dim.OverlapEnd : dim.End;

            LockDimensionInfo.LockDimensionNode node = new LockDimensionInfo.LockDimensionNode(start, end, end - start, dim.IsVertical);

            var face = dim.Face as HydroWireframeFace;

            if (face != null)
            {
                //local dimension
                if (dim.IsGlobal)
                {
                    // Global sash dimensions resize from both sides only, so the single-side
                    // buttons are hidden.
                    dialogForm.LeftBtn.Visible = false;
                    dialogForm.RightBtn.Visible = false;
                    //on vertical, check if the left and right ruled dimension is locked by the presence of the other dimensions in the grid
                    if (dim.IsVertical)
                    {
                        // Vertical global sash dimensions cannot be edited: the dimension buttons
                        // are disabled and Both is hidden.
                        dialogForm.BothBtn.Visible = false;
                        dialogForm.setDimensionButtonEnabled(false);
                    }
                    else
                    {
                        //get the sash corresping
                        bool IsRootLocked = face.InfillGrid.IsResizable(dim);
                        // A horizontal global dimension is editable only when the grid reports it
                        // resizable; Both is then enabled, visible and preselected.
                        dialogForm.setDimensionButtonEnabled(IsRootLocked);
                        dialogForm.BothBtn.Enabled = IsRootLocked;
                        dialogForm.BothBtn.Visible = IsRootLocked;
                        dialogForm.BothBtn.Checked = IsRootLocked;
                    }
                    if (dialogForm.BothBtn.Enabled)
                    {
                        //get the sash corresping
                        List<HydroWireframeSash> sashs = face.InfillGrid.Sash;
                        // The Both minimum is the sash's own minimum size; the maximum starts at
                        // the sash's current size and gains the spare room (size minus minimum) of
                        // every other sash whose root in this orientation is not locked. Example:
                        // own size 1200 and two unlocked sashes of 800 and 900 with minimums 200
                        // and 250 give 1200 + 600 + 650 = 2450; locked sashes add nothing.
                        double minSizeLocalSash = sashs[dim.SashIndex].GetMinSize(dim.IsVertical ? LockDimensionInfo.LockOrientation.Vertical : LockDimensionInfo.LockOrientation.Horizontal);
                        dialogForm.MinValueBoth = minSizeLocalSash;
                        dialogForm.MaxValueBoth = dim.IsVertical ? sashs[dim.SashIndex].VerticalRoot.Distance : sashs[dim.SashIndex].HorizontalRoot.Distance;
                        for (int i = 0; i < sashs.Count; i++)
                        {
                            if(i != dim.SashIndex)
                            {

                                LockDimensionInfo.LockDimensionRoot otherSashRoot = sashs[i].LockRoot(dim.IsVertical ? LockDimensionInfo.LockOrientation.Vertical : LockDimensionInfo.LockOrientation.Horizontal);
                                if(!otherSashRoot.IsLocked())
                                {
                                    dialogForm.MaxValueBoth += dim.IsVertical ? sashs[i].VerticalRoot.Distance : sashs[i].HorizontalRoot.Distance;
                                    double minSizeOtherSash = sashs[i].GetMinSize(dim.IsVertical ? LockDimensionInfo.LockOrientation.Vertical : LockDimensionInfo.LockOrientation.Horizontal);
                                    dialogForm.MaxValueBoth -= minSizeOtherSash;
                                }
                            }
                        }
                    }
                }
                else 
                {
                    List<HydroWireframeSash> sashs = face.InfillGrid.Sash;
                    // SashIndex indexes both OperationGroup's children and face.InfillGrid.Sash,
                    // so the two must list the sashes in the same order.
                    HydroWireframeSash currentSash = (HydroWireframeSash)OperationGroup.Children.ToList()[dim.SashIndex];
                    List<bool> temp_horiz = new List<bool>();
                    List<bool> temp_vert = new List<bool>();
                    // Every sash root is marked locked while the buttons are configured, so
                    // ConfigureButtons treats the other sashes as fixed; the original flags are
                    // saved in sash order.
                    foreach(HydroWireframeSash sash in sashs)
                    {
                        temp_horiz.Add(sash.HorizontalRoot.Locked);
                        sash.HorizontalRoot.Locked = true;
                        temp_vert.Add(sash.VerticalRoot.Locked);
                        sash.VerticalRoot.Locked = true;
                    }
                    // The tree wraps the clicked sash's root in the dimension's orientation and is
                    // moved into the sash coordinate frame, the frame in which
                    // setLocalDimensionLock also matches nodes.
                    var dimensionTree = dim.IsVertical ? new LockDimensionInfo.LockDimensionTree(sashs[dim.SashIndex].VerticalRoot) : new LockDimensionInfo.LockDimensionTree(sashs[dim.SashIndex].HorizontalRoot);
                    Matrix4x4 m = currentSash.GetMatrixCoordinateSystemFromNormal();
                    dimensionTree.HomogenTransform(m);
                    ConfigureButtons(dialogForm, node, dimensionTree);
                    // Restores each sash's flags by position; this must come after
                    // ConfigureButtons has finished reading the trees.
                    for (int i = 0; i < temp_horiz.Count; i++)
                    {
                        if(sashs[i].HorizontalRoot.Locked != temp_horiz[i])
                        {
                            sashs[i].HorizontalRoot.Locked = temp_horiz[i];
                        }
                        if(sashs[i].VerticalRoot.Locked != temp_vert[i])
                        {
                            sashs[i].VerticalRoot.Locked = temp_vert[i];
                        }
                    }
                }
                
            }
            else
            {


                // Covering face dimensions can span several faces, so the trees of all faces
                // linked in the node's orientation are merged into one before the buttons are set.
                var linkedCoveringFaces = SelectedCoveringFace.GetLinkedCoveringFaces(node.isVertical(), _framework3D.Wireframe.CoveringFaces);
                var unionnedTree = ComputeUnionTree(node, linkedCoveringFaces);
                ConfigureButtons(dialogForm, node, unionnedTree);
            }

            // The dialog calls PreviewTransformation as the value changes; it returns at once in
            // sash mode.
            dialogForm.PreviewRequested = (dimension, value, orient) => PreviewTransformation(dimension, value, orient);
        }

        /// <summary>
        /// Reports which sides of node may move, using the same side checks as ConfigureButtons but
        /// without a dialog: All when both sides are free, otherwise the single free side
        /// (Top/Bottom for vertical, Left/Right for horizontal). Returns false and leaves
        /// orietation untouched when neither is free. Example: a vertical node with Top free and
        /// Bottom locked yields Top and true. intoInfillGrid limits the edge set to the selected
        /// covering face.
        /// </summary>
        public bool getOrientation(LockDimensionInfo.LockDimensionNode node, LockDimensionInfo.LockDimensionTree dimensionsTree, bool IsVertical, bool intoInfillGrid, ref Framework3D.EOrientation orietation)
        {
            bool found = false;
            // When node has a parent in the tree, the nodes that could absorb a resize are
            // gathered from the relevant edges, and node itself is added if the tree holds an
            // equal node.
            var parentNode = dimensionsTree.Root.getParentNode(node);
            var listNodesResizable = new List<LockDimensionInfo.LockDimensionNode>();
            bool hasParentDimensionLocked = false;
            if (parentNode != null)
            {
                HashSet<HydroWireframeEdge> edges = new HashSet<HydroWireframeEdge>();
                if (intoInfillGrid)
                {
                    edges = this.SelectedCoveringFace.GetEdgesHashSet;
                }
                else 
                {
                    var linkedCoveringFaces = this.SelectedCoveringFace.GetLinkedCoveringFaces(node.isVertical(), _framework3D.Wireframe.CoveringFaces);
                    linkedCoveringFaces.ToList().ForEach(covFace => edges.UnionWith(covFace.GetEdgesHashSet));
                }
                hasParentDimensionLocked = true;
                
                dimensionsTree.Root.ComputeListNodesToResize(parentNode, out listNodesResizable, edges);
                if (dimensionsTree.getEqualNode(node) != null)
                {
                    listNodesResizable.Add(node);
                }
            }

            bool isLocked_TEMP = false;
            bool isLockedBecauseSmaller_TEMP = false;
            if (IsVertical)
            {
                isLockedBecauseSmaller_TEMP = isOrientationVisible(Framework3D.EOrientation.Top, node, dimensionsTree, hasParentDimensionLocked, listNodesResizable);
                isLocked_TEMP = isOrientationVisible(Framework3D.EOrientation.Bottom, node, dimensionsTree, hasParentDimensionLocked, listNodesResizable);
                if (isLockedBecauseSmaller_TEMP && isLocked_TEMP)
                {
                    orietation = Framework3D.EOrientation.All;
                    found = true;
                }
                else if (isLockedBecauseSmaller_TEMP)
                {
                    orietation = Framework3D.EOrientation.Top;
                    found = true;
                }
                else if (isLocked_TEMP)
                {
                    orietation = Framework3D.EOrientation.Bottom;
                    found = true;
                }
            }
            else
            {
                isLockedBecauseSmaller_TEMP = isOrientationVisible(Framework3D.EOrientation.Left, node, dimensionsTree, hasParentDimensionLocked, listNodesResizable);
                isLocked_TEMP = isOrientationVisible(Framework3D.EOrientation.Right, node, dimensionsTree, hasParentDimensionLocked, listNodesResizable);
                if (isLockedBecauseSmaller_TEMP && isLocked_TEMP)
                {
                    orietation = Framework3D.EOrientation.All;
                    found = true;
                }
                else if (isLockedBecauseSmaller_TEMP)
                {
                    orietation = Framework3D.EOrientation.Left;
                    found = true;
                }
                else if (isLocked_TEMP)
                {
                    orietation = Framework3D.EOrientation.Right;
                    found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// The first call (Top or Left) sets LeftBtn.Checked and the second (Bottom or Right) sets
        /// RightBtn.Checked; Both appears only when both sides are free, and
        /// setDimensionButtonEnabled gets true only if the tree calls the node resizable and at
        /// least one side is free. Order matters: the second call computes MaxValueBoth from the
        /// Left maximum stored by the first.
        /// </summary>
        private void ConfigureButtons(GridDimensionForm dialogForm, LockDimensionInfo.LockDimensionNode node, LockDimensionInfo.LockDimensionTree dimensionsTree)
        {

            var parentNode = dimensionsTree.Root.getParentNode(node);
            var listNodesResizable = new List<LockDimensionInfo.LockDimensionNode>();
            bool hasParentDimensionLocked = false;
            // Without a parent node hasParentDimensionLocked stays false and
            // computeRadioButtonsMinMaxValues sets no maximum.
            if (parentNode != null)
            {
                HashSet<HydroWireframeEdge> edges = new HashSet<HydroWireframeEdge>();
                // A dimension with a face (sash mode) considers only the selected covering face's
                // edges; otherwise the edges of all linked covering faces count.
                if (dialogForm.Dim.Face != null)
                {
                    edges = this.SelectedCoveringFace.GetEdgesHashSet;
                }
                else
                {
                    var linkedCoveringFaces = this.SelectedCoveringFace.GetLinkedCoveringFaces(node.isVertical(), _framework3D.Wireframe.CoveringFaces);
                    linkedCoveringFaces.ToList().ForEach(covFace => edges.UnionWith(covFace.GetEdgesHashSet));
                }
                hasParentDimensionLocked = true;

                dimensionsTree.Root.ComputeListNodesToResize(parentNode, out listNodesResizable, edges);
                if (dimensionsTree.getEqualNode(node) != null)
                {
                    listNodesResizable.Add(node);
                }
            }

            var isLocked_TEMP = false;
            var isLockedBecauseSmaller_TEMP = false;
            if (dialogForm.Dim.IsVertical)
            {
                isLockedBecauseSmaller_TEMP = computeRadioButtonsMinMaxValues(dialogForm, Framework3D.EOrientation.Top, node, dimensionsTree, hasParentDimensionLocked, listNodesResizable);
                isLocked_TEMP = computeRadioButtonsMinMaxValues(dialogForm, Framework3D.EOrientation.Bottom, node, dimensionsTree, hasParentDimensionLocked, listNodesResizable);

            }
            else
            {
                isLockedBecauseSmaller_TEMP = computeRadioButtonsMinMaxValues(dialogForm, Framework3D.EOrientation.Left, node, dimensionsTree, hasParentDimensionLocked, listNodesResizable);
                isLocked_TEMP = computeRadioButtonsMinMaxValues(dialogForm, Framework3D.EOrientation.Right, node, dimensionsTree, hasParentDimensionLocked, listNodesResizable);
            }
            dialogForm.LeftBtn.Checked = isLockedBecauseSmaller_TEMP;
            dialogForm.RightBtn.Checked = isLocked_TEMP;
            dialogForm.BothBtn.Visible = isLockedBecauseSmaller_TEMP & isLocked_TEMP;

            var canResize = dimensionsTree.IsResizable(node);
            dialogForm.setDimensionButtonEnabled(canResize && (isLockedBecauseSmaller_TEMP || isLocked_TEMP));
        }

        /// <summary>
        /// Tells whether node may move toward orientation: Right and Bottom use the face's
        /// horizontal and vertical directions, Left and Top their negations, and sash mode uses the
        /// X and Y axes instead. The side is free when the tree does not lock node in that
        /// normalized direction.
        /// </summary>
        private bool isOrientationVisible(Framework3D.EOrientation orientation, LockDimensionInfo.LockDimensionNode node, LockDimensionInfo.LockDimensionTree dimensionsTree, bool hasParentDimensionLocked, List<LockDimensionInfo.LockDimensionNode> listNodesResizable)
        {
            Vect3 startWorld;

            //Get direction on screen thanks to the passed node
            vec3 outlineDir = Utility.ToVec3(SelectedCoveringFace.HorizontalDir);
            vec3 downDir = Utility.ToVec3(SelectedCoveringFace.VerticalDir);
            if (OperationGroup is HydroWireframeInfillGroup)
            {
                outlineDir = new vec3(1, 0, 0);
                downDir = new vec3(0, 1, 0);
                switch (orientation)
                {
                    case Framework3D.EOrientation.Bottom:
                        startWorld = new Vect3(0, 1, 0);
                        break;
                    case Framework3D.EOrientation.Top:
                        startWorld = new Vect3(0, -1, 0);
                        break;
                    case Framework3D.EOrientation.Left:
                        startWorld = new Vect3(-1, 0, 0);
                        break;
                    case Framework3D.EOrientation.Right:
                    default:
                        startWorld = new Vect3(1, 0, 0);
                        break;
                }
            }
            else
            {
                getDirectionMethodCamera(node, orientation, out startWorld);

            }

            vec3 newDirStored;
            if (orientation == Framework3D.EOrientation.Right || orientation == Framework3D.EOrientation.Bottom)
            {
                newDirStored = orientation == Framework3D.EOrientation.Right ? outlineDir : downDir;
            }
            else
            {
                newDirStored = orientation == Framework3D.EOrientation.Left ? -outlineDir : -downDir;
            }

            newDirStored = newDirStored.Normalized;



            bool isOrientationVisible = !dimensionsTree.IsLockedDirection(node, new Vect3(newDirStored.x, newDirStored.y, newDirStored.z));
            return isOrientationVisible;


        }

        /// <summary>
        /// Like isOrientationVisible, but also shows the matching radio button and writes min and
        /// max values into the dialog, returning whether the side is free. In sash mode limits are
        /// measured against the sash at the dimension's index, otherwise against OperationGroup.
        /// </summary>
        private bool computeRadioButtonsMinMaxValues(GridDimensionForm dialogForm, Framework3D.EOrientation orientation, LockDimensionInfo.LockDimensionNode node, LockDimensionInfo.LockDimensionTree dimensionsTree, bool hasParentDimensionLocked, List<LockDimensionInfo.LockDimensionNode> listNodesResizable)
        {
            Vect3 startWorld;

            //Get direction on screen thanks to the passed node
            vec3 outlineDir = Utility.ToVec3(SelectedCoveringFace.HorizontalDir);
            vec3 downDir = Utility.ToVec3(SelectedCoveringFace.VerticalDir);
            WireframeGroup target_op_grp = OperationGroup is HydroWireframeInfillGroup ? (OperationGroup as HydroWireframeInfillGroup).Sash[dialogForm.Dim.SashIndex] : OperationGroup;
            getDirectionMethodCamera(node, orientation, out startWorld);

            System.Windows.Forms.RadioButton lockValue = null;
            System.Windows.Forms.RadioButton smallerValue = null;

            vec3 newDirStored;
            // Buttons are paired per side: for Right/Bottom LeftBtn is lockValue and RightBtn
            // smallerValue, for Left/Top the reverse.
            if (orientation == Framework3D.EOrientation.Right || orientation == Framework3D.EOrientation.Bottom)
            {
                newDirStored = orientation == Framework3D.EOrientation.Right ? outlineDir : downDir;
                lockValue = dialogForm.LeftBtn;
                smallerValue = dialogForm.RightBtn;
            }
            else
            {
                newDirStored = orientation == Framework3D.EOrientation.Left ? -outlineDir : -downDir;
                lockValue = dialogForm.RightBtn;
                smallerValue = dialogForm.LeftBtn;
            }

            newDirStored = newDirStored.Normalized;



            bool isOrientationVisible = !dimensionsTree.IsLockedDirection(node, new Vect3(newDirStored.x, newDirStored.y, newDirStored.z));

            // startWorld is the on-screen direction from the camera. When it differs from the
            // stored direction beyond the 0.001 tolerance the visibility goes to lockValue,
            // otherwise to smallerValue, so a view that flips the face on screen swaps which
            // button stands for this side.
            if (!GlmSharp.vec3.ApproxEqual(newDirStored, new vec3((float)startWorld.x, (float)startWorld.y, (float)startWorld.z), 0.001f))
            {
                lockValue.Visible = isOrientationVisible;
            }
            else 
            {
                smallerValue.Visible = isOrientationVisible;
            }
            if (isOrientationVisible)
            {
                // Each free side writes MinValueBoth, so after both calls it holds the second free
                // side's value; the side-specific minimum goes to MinValueRight or MinValueLeft.
                var orient = orientation == Framework3D.EOrientation.Top || orientation == Framework3D.EOrientation.Bottom ? LockDimensionInfo.LockOrientation.Vertical : LockDimensionInfo.LockOrientation.Horizontal;
                double minSize = Utility.GetDimensionMinSize(orient, node, dimensionsTree.Root, target_op_grp);
                dialogForm.MinValueBoth = minSize;
                if (orientation == Framework3D.EOrientation.Right || orientation == Framework3D.EOrientation.Bottom)
                {
                    dialogForm.MinValueRight = minSize;
                }
                else
                {
                    dialogForm.MinValueLeft = minSize;
                }

                // Maximum for one side: node's current size plus the spare room (size minus
                // minimum) of each resizable node lying in startWorld's direction. Example: node
                // size 1000 and two such nodes of 600 and 400 with minimums 200 and 150 give 1000
                // + 400 + 250 = 1650.
                if (hasParentDimensionLocked)
                {
                    var prevValue = node.Distance;

                    // Sash mode skips nodes bounded by the same planes as node and also counts
                    // nodes that node contains; covering face mode counts only nodes outside node
                    // and measures their minimums against the selected face's own tree root.
                    if (OperationGroup is HydroWireframeInfillGroup)
                    {
                        foreach (var nodeResizable in listNodesResizable)
                        {
                            if (!nodeResizable.EqualsPlanes(node))
                            {
                                if (nodeResizable.IsLocatedInTheDirectionOf(startWorld, node) || node.contains(nodeResizable))
                                {
                                    prevValue += nodeResizable.Distance;
                                    prevValue -= Utility.GetDimensionMinSize(orient, nodeResizable, dimensionsTree.Root, target_op_grp);
                                }
                            }
                        }
                    }
                    else 
                    {
                        var rootToConsider = orient == LockDimensionInfo.LockOrientation.Vertical ? SelectedCoveringFace.VerticalLockDimTree.Root : SelectedCoveringFace.HorizontalLockDimTree.Root;
                        foreach (var nodeResizable in listNodesResizable)
                        {
                            if (nodeResizable.IsLocatedInTheDirectionOf(startWorld, node) && !node.contains(nodeResizable) && !node.EqualsPlanes(nodeResizable))
                            {
                                prevValue += nodeResizable.Distance;
                                prevValue -= Utility.GetDimensionMinSize(orient, nodeResizable, rootToConsider, target_op_grp);
                            }
                        }
                    }
                    if (orientation == Framework3D.EOrientation.Right || orientation == Framework3D.EOrientation.Bottom)
                    {
                        dialogForm.MaxValueRight = prevValue;
                    }
                    else
                    {
                        dialogForm.MaxValueLeft = prevValue;
                    }
                    // When both sides grow the offset is split in half (see
                    // ComputeVertexToMoveAndDirections), so each side may use at most its spare
                    // room of max minus size, and the total cannot exceed 2 × min(MaxValueRight,
                    // MaxValueLeft) − size. Example: right 1650, left 1300 and size 1000 give
                    // 1600.
                    dialogForm.MaxValueBoth = (Math.Min(dialogForm.MaxValueRight, dialogForm.MaxValueLeft) * 2) - node.Distance;
                }
            }
            return isOrientationVisible;
        }

        /// <summary>
        /// Edge groups are rebuilt first, then both flags are cleared so UpdateViews regenerates.
        /// UpdateSelectedElements compares against SelectedCoveringFace before UpdateViews re-picks
        /// it from the new selection, so its preference uses the face chosen by the previous
        /// update.
        /// </summary>
        public void OnSelectionChanged(IEnumerable<ProjectElement> elements)
        {
            UpdateSelectedElements(elements);
            InvalidateViews();
            InvalidateDimensions();
            UpdateViews();
        }

        /// <summary>
        /// Turns the selection into SelectedElement, one run of colinear edges per dimension line:
        /// edges contribute the non-colinear edges meeting at either end, faces one run per
        /// non-colinear edge, vertices one run per non-colinear edge at the vertex. Runs are not
        /// deduplicated, so overlapping selections can add the same run twice. AllSelectedElements
        /// keeps the raw selection even when the fallback below applies.
        /// </summary>
        private void UpdateSelectedElements(IEnumerable<ProjectElement> elements)
        {
            SelectedElement.Clear();
            AllSelectedElements = new List<ProjectElement>(elements);
            // With an empty selection, the first face of the current covering face stands in so
            // dimensions still show for that face.
            if (elements.Count() == 0 && mSelectedCoveringFace != null && mSelectedCoveringFace.Faces.Count() > 0)
            {
                List<ProjectElement> temp = new List<ProjectElement>();
                temp.Add(mSelectedCoveringFace.Faces.First());
                elements = temp;
            }

            // In sash mode neighbor edges are accepted even when they are not part of the chosen
            // covering face.
            HydroWireframeInfillGroup infillGrid = OperationGroup as HydroWireframeInfillGroup;
            

            foreach (ProjectElement element in elements)
            {
                if (element != null)
                {
                    if (element is WireframeEdge)
                    {
                        List<WireframeEdge> connectedEdges = new List<WireframeEdge>();
                        WireframeEdge selectedEdge = (WireframeEdge)element;
                        HydroWireframeCoveringFace coveringFace = null;
                        HashSet<HydroWireframeCoveringFace> coveringFaces = new HashSet<HydroWireframeCoveringFace>();
                        // Collects the covering faces of every face on the edge; the selected
                        // covering face is preferred, otherwise some member of the set is used.
                        foreach (var face in selectedEdge.AllFaces)
                        {
                            coveringFaces.Add((face as HydroWireframeFace).CoveringFace);
                        }
                        if (coveringFaces.Contains(SelectedCoveringFace))
                        {
                            coveringFace = SelectedCoveringFace;
                        }
                        else
                        {
                            coveringFace = coveringFaces.FirstOrDefault();
                        }
                        if (coveringFace != null)
                        {
                            var coveringFaceEdges = coveringFace.GetEdgesHashSet;

                            connectedEdges.Add(selectedEdge);
                            // Neighbors at both ends are added only if they belong to the covering
                            // face (or in sash mode) and are not colinear with an edge already
                            // collected, so straight continuations are left to getColinearEdge
                            // below.
                            foreach (WireframeEdge edge in selectedEdge.StartVertex.AllEdges)
                            {
                                if (!connectedEdges.Contains(edge))
                                {
                                    if (coveringFaceEdges.Contains(edge) || infillGrid != null)
                                    {
                                        if (!Utility.isColinear(connectedEdges, edge))
                                        {
                                            connectedEdges.Add(edge);
                                        }
                                    }
                                }
                            }
                            foreach (WireframeEdge edge in selectedEdge.EndVertex.AllEdges)
                            {
                                if (!connectedEdges.Contains(edge))
                                {
                                    if (coveringFaceEdges.Contains(edge) || infillGrid != null)
                                    {
                                        if (!Utility.isColinear(connectedEdges, edge))
                                        {
                                            connectedEdges.Add(edge);
                                        }
                                    }
                                }
                            }
                            foreach (WireframeEdge edge in connectedEdges)
                            {
                                List<WireframeEdge> temp_connected = Utility.getColinearEdge(edge);
                                Framework3D.Geometry.HydroWireframeCoveringFace covFaceFromEdge = null;
                                // check if edge.FaceCount != 0, if not it means that the edge is a border and we need to take its colinear edge
                                if (edge.FaceCount != 0)
                                {
                                    covFaceFromEdge = ((edge.AllFaces.First() as HydroWireframeFace).CoveringFace);
                                }
                                else
                                {
                                    foreach (var temp in temp_connected)
                                    {
                                        if (temp.FaceCount != 0)
                                        {
                                            covFaceFromEdge = ((temp.AllFaces.First() as HydroWireframeFace).CoveringFace);
                                            break;
                                        }
                                    }
                                }
                                // if we found the covering face any way
                                if (covFaceFromEdge != null)
                                {
                                    var coveringFaceEdgesFromEdge = covFaceFromEdge.Edges;
                                    // Each run is cut down to the edges of the covering face found
                                    // for that edge, which can differ from the face chosen above.
                                    temp_connected.RemoveAll(tmpEdge => !coveringFaceEdgesFromEdge.Contains(tmpEdge));
                                    SelectedElement.Add(temp_connected);
                                }
                            }
                        }
                    }
                    else if(element is WireframeFace)
                    {
                        // Runs are limited to the edges of the face's own covering face; a face
                        // without one contributes nothing.
                        List<HydroWireframeEdge> coveringFaceEdges;
                        List<WireframeEdge> connectedEdges = new List<WireframeEdge>();
                        if ( ((HydroWireframeFace)element).CoveringFace != null)
                        {

                            coveringFaceEdges = ((HydroWireframeFace)element).CoveringFace.Edges;
                            
                            foreach (WireframeEdge edge in ((HydroWireframeFace)element).AllEdges)
                            {
                                if (!connectedEdges.Contains(edge) && !Utility.isColinear(connectedEdges, edge))
                                {
                                    connectedEdges.Add(edge);
                                }
                            }
                            
                            foreach (WireframeEdge edge in connectedEdges)
                            {
                                List<WireframeEdge> temp_connected = Utility.getColinearEdge(edge);
                                temp_connected.RemoveAll(selEdge => !coveringFaceEdges.Contains(selEdge));
                                SelectedElement.Add(temp_connected);
                            }
                        }
                    }
                    else if(element is WireframeVertex)
                    {
                        List<WireframeEdge> vertexEdges = new List<WireframeEdge>();

                        Framework3D.Geometry.HydroWireframeCoveringFace coveringFace = null;
                        HashSet<HydroWireframeCoveringFace> coveringFaces = new HashSet<HydroWireframeCoveringFace>();
                        foreach (var face in (element as HydroWireframeVertex).AllFaces)
                        {
                            coveringFaces.Add((face as HydroWireframeFace).CoveringFace);
                        }
                        if (coveringFaces.Contains(SelectedCoveringFace))
                        {
                            coveringFace = SelectedCoveringFace;
                        }
                        else
                        {
                            coveringFace = coveringFaces.FirstOrDefault();
                        }
                        if (coveringFace != null)
                        {
                            var coveringFaceEdges = coveringFace.GetEdgesHashSet;
                            
                            // Unlike edge and face selection, the colinear runs built for a vertex
                            // are not filtered to the covering face's edges.
                            foreach(WireframeEdge edge in ((WireframeVertex)element).AllEdges)
                            {
                                if (!vertexEdges.Contains(edge) && !Utility.isColinear(vertexEdges, edge))
                                {
                                    if (coveringFaceEdges.Contains(edge) || infillGrid != null)
                                    {
                                        vertexEdges.Add(edge);
                                    }
                                }
                            }
                            foreach (WireframeEdge edge in vertexEdges)
                            {
                                List<WireframeEdge> temp_connected = Utility.getColinearEdge(edge);
                                SelectedElement.Add(temp_connected);
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Rebuilds DefaultSelectedElement from the covering face's 2D bounding box: corners 0, 1
        /// and 3 are mapped to 3D, and two lines from corner 0 are formed toward corners 3 and 1.
        /// An edge with both endpoints on the first line is kept as horizontal, on the second as
        /// vertical, and each kept edge is extended with its colinear neighbors in the face. At
        /// most two runs are added, the vertical one first; a null face leaves the list untouched.
        /// </summary>
        public void SetEdgeContour(HydroWireframeCoveringFace coveringFace)
        {
            if (coveringFace == null)
            {
                return;
            }
            DefaultSelectedElement.Clear();

            AABB2 boxCovFace = new AABB2(coveringFace.Min2D, coveringFace.Max2D);

            Vect2[] corners = boxCovFace.Corners;

            Vect3 b = Vect3.Transform(new Vect3(corners[0], 0), coveringFace.Transform2Dto3D);
            Vect3 w = Vect3.Transform(new Vect3(corners[1], 0), coveringFace.Transform2Dto3D);
            Vect3 h = Vect3.Transform(new Vect3(corners[3], 0), coveringFace.Transform2Dto3D);

            Line3 outiline = new Line3(b, h - b);
            Line3 down = new Line3(b, w - b);

            bool found_vertical = false;
            bool found_horizontal = false;
            WireframeEdge vertical = null;
            WireframeEdge horizontal = null;
            // The loop stops once one edge of each kind is found; before that, a later edge on the
            // same line replaces an earlier one.
            foreach (var edge in coveringFace.Edges)
            {
                if (outiline.ContainsPoint(edge.StartVertex.Coords) && outiline.ContainsPoint(edge.EndVertex.Coords))
                {
                    found_horizontal = true;
                    horizontal = edge;
                }
                else if (down.ContainsPoint(edge.StartVertex.Coords) && down.ContainsPoint(edge.EndVertex.Coords))
                {
                    found_vertical = true;
                    vertical = edge;
                }
                if (found_horizontal && found_vertical)
                {
                    break;
                }
            }


            if (vertical != null)
            {
                var coveringFaceEdges = coveringFace.Edges;

                var temp_connected = Utility.getColinearEdge(vertical);
                temp_connected.RemoveAll(tmpEdge => !coveringFaceEdges.Contains(tmpEdge));

                DefaultSelectedElement.Add(temp_connected);
            }
            if (horizontal != null)
            {

                var coveringFaceEdges = coveringFace.Edges;

                var temp_connected = Utility.getColinearEdge(horizontal);
                temp_connected.RemoveAll(tmpEdge => !coveringFaceEdges.Contains(tmpEdge));

                DefaultSelectedElement.Add(temp_connected);

            }
        }

        /// <summary>
        /// Takes the covering face from the first selected face, or edge or vertex with at least
        /// one face; edges and vertices with no faces are skipped. If none is found, or the current
        /// face has no faces, sash mode takes the covering face containing the first face of the
        /// first non-empty sash, and otherwise the wireframe's first covering face, which may be
        /// null.
        /// </summary>
        private void UpdateSelectedCoveringFace()
        {
            foreach (ProjectElement element in AllSelectedElements)
            {
                if (element is WireframeElement)
                {
                    if (element is HydroWireframeFace)
                    {
                        var wireframeFace = element as HydroWireframeFace;
                        SelectedCoveringFace = wireframeFace.CoveringFace;
                        break;
                    }
                    else if (element is HydroWireframeEdge)
                    {
                        var wireframeEdge = element as HydroWireframeEdge;

                        if (wireframeEdge.AllFaces.Count() > 0)
                        {
                            SelectedCoveringFace = (wireframeEdge.AllFaces.First() as HydroWireframeFace).CoveringFace;
                            break;
                        }
                    }
                    else if (element is HydroWireframeVertex)
                    {
                        var wireframeVertex = element as HydroWireframeVertex;
                        if (wireframeVertex.AllFaces.Count() > 0)
                        {
                            SelectedCoveringFace = (wireframeVertex.AllFaces.First() as HydroWireframeFace).CoveringFace;
                            break;
                        }
                    }
                }
            }

            if (SelectedCoveringFace == null || SelectedCoveringFace.Faces.Count == 0)
            {
                HydroWireframeInfillGroup infillGrid = (OperationGroup as HydroWireframeInfillGroup);
                if (infillGrid != null && infillGrid.Sash.Count() > 0)
                {
                    bool coveringFaceFound = false;
                    for (int i = 0; i < infillGrid.Sash.Count(); ++i)
                    {
                        if (infillGrid.Sash[i].Faces.Count() > 0)
                        {
                            // coveringFaceFound is set even when no covering face contains that
                            // sash face, in which case SelectedCoveringFace becomes null.
                            SelectedCoveringFace = _framework3D.Wireframe.CoveringFaces.FirstOrDefault(covFace => covFace.Faces.Contains(infillGrid.Sash[i].Faces.First()));
                            coveringFaceFound = true;
                            break;
                        }
                    }
                    if (!coveringFaceFound)
                    {
                        SelectedCoveringFace = _framework3D.Wireframe.CoveringFaces.FirstOrDefault();
                    }
                }
                else
                {
                    SelectedCoveringFace = _framework3D.Wireframe.CoveringFaces.FirstOrDefault();
                }
            }
            else 
            {
                // Assigning the same face re-runs the setter, which rebuilds
                // DefaultSelectedElement from the face's current outline.
                SelectedCoveringFace = SelectedCoveringFace;
            }
        }

        /// <summary>
        /// Returns a unit world direction across node, from one bounding plane to the other, chosen
        /// by how the planes appear on screen. Both planes' nearest-to-origin points go through
        /// projection times view and the vec4 result is truncated to xyz. On a vertical screen
        /// segment the point with larger y is Top; otherwise the point with smaller x counts as
        /// Top. Left and Top yield Top minus Bottom, Right and Bottom the opposite, computed from
        /// the untransformed world points.
        /// </summary>
        private void getDirectionMethodCamera(LockDimensionInfo.LockDimensionNode node, Framework3D.EOrientation orientation, out Vect3 OutDirection)
        {
            OutDirection = Vect3.One;
            Vect3 TopPoint, BottomPoint;
            Vect3 FirstClosePoint = node.Plane1.NearestPointToOrigo;
            Vect3 FirstClosePoint2 = node.Plane2.NearestPointToOrigo;
            vec3 pt1 = new vec3((float) FirstClosePoint.x, (float) FirstClosePoint.y, (float) FirstClosePoint.z);
            vec3 pt2 = new vec3((float) FirstClosePoint2.x, (float) FirstClosePoint2.y, (float) FirstClosePoint2.z);
            pt1 = new vec3(camera.ProjectionMatrix * camera.ViewMatrix * new vec4(pt1, 1.0f));
            pt2 = new vec3(camera.ProjectionMatrix * camera.ViewMatrix * new vec4(pt2, 1.0f));

            FirstClosePoint = new Vect3(pt1.x, pt1.y, pt1.z);
            FirstClosePoint2 = new Vect3(pt2.x, pt2.y, pt2.z);
            Vect3 ClosestPoint = Vect3.One;
            Welnevan.Math.Geometry.LineSegment2 line = new Welnevan.Math.Geometry.LineSegment2(FirstClosePoint.XY, FirstClosePoint2.XY);
            if (line.IsVertical())
            {
                if (FirstClosePoint.y < FirstClosePoint2.y)
                {
                    TopPoint = node.Plane2.NearestPointToOrigo;
                    BottomPoint = node.Plane1.NearestPointToOrigo;
                }
                else
                {
                    TopPoint = node.Plane1.NearestPointToOrigo;
                    BottomPoint = node.Plane2.NearestPointToOrigo;
                }
            }
            else
            {
                if (FirstClosePoint.x > FirstClosePoint2.x)
                {
                    TopPoint = node.Plane2.NearestPointToOrigo;
                    BottomPoint = node.Plane1.NearestPointToOrigo;
                }
                else
                {
                    TopPoint = node.Plane1.NearestPointToOrigo;
                    BottomPoint = node.Plane2.NearestPointToOrigo;
                }
            }
            if (orientation == Framework3D.EOrientation.Left || orientation == Framework3D.EOrientation.Top)
            {
                OutDirection = TopPoint - BottomPoint;
            }
            else
            {
                OutDirection = BottomPoint - TopPoint;
            }
            OutDirection.NormalizeInplace();
        }

        /// <summary>
        /// Shows the dialog modally at the mouse position and applies the entered value. Covering
        /// face dimensions (SashIndex below 0) go through ResizeDimension; sash dimensions either
        /// set a whole sash size or resize inside one sash, and a translated warning appears when
        /// the local resize is refused. Feedback lines are cleared and the scene refreshed at the
        /// end.
        /// </summary>
        private void PopupParameterForm(Point mousePos, GridDimensionForm dialog)
        {
            dialog.Location = mousePos;
            Dimension dim = dialog.Dim;
            vec3 start = ShowOverlapDimensions ? dim.Start - dim.OverlapStart : dim.Start;
            vec3 end = ShowOverlapDimensions ? dim.End - dim.OverlapEnd : dim.End;

            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                var value = dialog.Value;
                // The dialog works on the displayed length, which includes the overlap when shown,
                // so the value is converted to the lock tree length. Example: displayed 1040,
                // underlying 1000 and entered 1240 give 1240 − 1040 + 1000 = 1200.
                value = value - (dim.End - dim.Start).Length + (end - start).Length;
                M_Error myError = new M_Error();

                if (dim.SashIndex < 0)
                {
                    // Unselect selected elements to update elements positions
                    DeselectAllElements();
                    double distance = (end - start).Length;
                    // An unchanged value returns here, before ClearFeedback and RefreshScene at
                    // the end of the method.
                    if (value == distance)
                        return;

                    // The difference, not the new length, is passed on;
                    // ComputeVertexToMoveAndDirections halves it when both sides move.
                    double currentSizeFactor = value - distance;

                    Framework3D.EOrientation orientation = dialog.Orientation;
                    LockDimensionInfo.LockDimensionNode stretchDimension = new LockDimensionInfo.LockDimensionNode(start, end, end - start, dim.IsVertical);

                    ResizeDimension(stretchDimension, currentSizeFactor, orientation, myError, dim.IsVertical);

                    _framework3D.UpdateWireframeModelObject(new M_Error());
                }
                else 
                {
                    // Sash mode casts OperationGroup to HydroWireframeInfillGroup; its ParentFace
                    // supplies the infill grid and is invalidated after a global change.
                    var infillGrid = ((HydroWireframeInfillGroup)OperationGroup).ParentFace;
                    DeselectAllElements();
                    // A global sash dimension sets the whole sash size in the chosen orientation
                    // through the infill group, then the model is updated.
                    if (dim.IsGlobal)
                    {
                        ((HydroWireframeInfillGroup)OperationGroup).SetSashDimension(dim.SashIndex, value, dim.IsVertical ? LockDimensionInfo.LockOrientation.Vertical : LockDimensionInfo.LockOrientation.Horizontal);
                        _framework3D.UpdateWireframeModelObject(myError);
                        infillGrid.InvalidateGraphElement();
                    }
                    else 
                    {
                        // The local resize uses the side chosen in the dialog and the dimension
                        // ends with the overlap already removed.
                        HydroWireframeSash currentSash = infillGrid.InfillGrid.Sash[dim.SashIndex];
                        LockDimensionInfo.LockOrientation partOrienationSelected = dim.IsVertical ? LockDimensionInfo.LockOrientation.Vertical : LockDimensionInfo.LockOrientation.Horizontal;
                        bool isDimensionUpdated = ResizeLocalSashDimension(dialog.Orientation, currentSash, partOrienationSelected, start, end, value);
                        if (!isDimensionUpdated)
                        {
                            Presentation.Winforms.Translation.H_Translate _cview = new Presentation.Winforms.Translation.H_Translate("FRMW3D");
                            string _message;
                            _message = _cview.TranslateMessage("FRMW3D", 331, "__Check that a locked dimension does not constrain resizing.");
                            var caption = _cview.TranslateMessage("FRMW3D", 332, "__Resizing");
                            MessageBox.Show(_message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        }
                    }
                    
                    
                }
            }
            else if (dialog.GetType() == typeof(GridDimensionForm))
            {
                // Cancelling clears the selection only when the dialog is exactly a
                // GridDimensionForm, not a subclass.
                DeselectAllElements();
            }
            ClearFeedback();
            RefreshScene();
        }
        /// <summary>
        /// Resizes one dimension inside a sash; vertex positions are written only when the lock
        /// tree accepts the new value, and the result tells whether it did. Work happens in the
        /// sash's 2D frame: the inverse of the sash coordinate matrix brings points in, and the
        /// matrix takes updated vertices back out.
        /// </summary>
        public bool ResizeLocalSashDimension(Framework3D.EOrientation orientation, HydroWireframeSash sash, LockDimensionInfo.LockOrientation lockOrientation, vec3 startLockTree, vec3 endLockTree, double newValue)
        {

            var orienLockTree = sash.LockRoot(lockOrientation);


            // SortVertices runs before the corner, side and internal vertex lists are read for the
            // stretch matrix.
            sash.SortVertices();

            LockDimensionInfo.LockDimensionNode node;
            LockDimensionInfo.LockDimensionNode unionNode;
            Matrix4x4 sashCoordinates = sash.GetMatrixCoordinateSystemFromNormal();
            Matrix4x4 sashCoorindatesInv = sashCoordinates.Inverse;
            Vect3 startLockTreeTransformed = sashCoorindatesInv.AffineTransform(Framework3D.Utility.ToVect3(startLockTree));
            Vect3 endLockTreeTransformed = sashCoorindatesInv.AffineTransform(Framework3D.Utility.ToVect3(endLockTree));
            node = new LockDimensionInfo.LockDimensionNode(startLockTreeTransformed, endLockTreeTransformed, endLockTreeTransformed - startLockTreeTransformed, lockOrientation);
            // addNode returns the tree node used for these ends; when that is node itself it is
            // removed again at the end, so the tree keeps no node created only for this resize.
            unionNode = orienLockTree.addNode(node);

            var sashVerticesAsVect2 = Utility.ToVect2(sash.Polygon, sashCoorindatesInv);

            LockDimensionInfo.StretchAreaMatrix stretchMatrix = new LockDimensionInfo.StretchAreaMatrix(sashVerticesAsVect2,
                Utility.Get2DVertices(sash.CornerVertices, sashCoorindatesInv),
                Utility.Get2DVertices(sash.LeftVertices, sashCoorindatesInv),
                Utility.Get2DVertices(sash.RightVertices, sashCoorindatesInv),
                Utility.Get2DVertices(sash.TopVertices, sashCoorindatesInv),
                Utility.Get2DVertices(sash.BottomVertices, sashCoorindatesInv),
                Utility.Get2DVertices(sash.InternalVertices, sashCoorindatesInv));

            // The subdivision is read before SetDimension so the stretch matrix records the old
            // positions; after success the new subdivision drives the stretch.
            List<double> orderedOuterVertices = orienLockTree.GetDeepSubdivision(lockOrientation);

            stretchMatrix.SubDivide(orderedOuterVertices, lockOrientation);

            bool b = orienLockTree.SetDimension(unionNode, newValue, orientation);

            if (b)
            {

                stretchMatrix.StretchSubdivision(orienLockTree.GetDeepSubdivision(lockOrientation), lockOrientation);
                foreach(var vertex2D in stretchMatrix.Vertices)
                {
                    // Each vertex gets its new 2D coordinate lifted to z = 0 in the sash frame and
                    // mapped back to 3D.
                    vertex2D.Vertex.HCoords = sashCoordinates.AffineTransform(new Vect3(vertex2D.Coordinate, 0));
                }

                sash.InvalidateGeometry(true);
                _framework3D.UpdateWireframeModelObject(new M_Error());
            }

            if (node == unionNode)
            {
                orienLockTree.removeNode(unionNode);
            }

            return b;
        }
        /// <summary>
        /// Merges the lock trees of several covering faces into one tree whose root spans the
        /// widest pair of bounding planes. Starting from the first tree's planes, each further tree
        /// offers its own pair and the cross pairs, and the pair with the largest Plane3.Distance
        /// becomes the span. Example, taking distances as positive: spans 0–2000 and 1500–4000
        /// offer 2000, 2500, 1500, 4000, 500 and 2000, so 0–4000 wins. Every original tree is then
        /// added as contained. An empty set throws at First.
        /// </summary>
        private LockDimensionInfo.LockDimensionTree ComputeUnionTree(LockDimensionInfo.LockDimensionNode node, HashSet<HydroWireframeCoveringFace> communsCovFaces)
        {
            HashSet<HydroWireframeCoveringFace> communsCovFaceAndNeighbors = new HashSet<HydroWireframeCoveringFace>();
            HashSet<LockDimensionInfo.LockDimensionTree> communsTrees = new HashSet<LockDimensionInfo.LockDimensionTree>();

            // A HashSet, so a tree shared by several faces is merged once; which tree comes first
            // follows the set's enumeration order.
            communsCovFaces.ToList().ForEach(covFace => { communsTrees.Add(node.isVertical() ? covFace.VerticalLockDimTree : covFace.HorizontalLockDimTree); });

            LockDimensionInfo.LockDimensionTree commonTree = communsTrees.First();

            Plane3 p1 = commonTree.Root.Plane1;
            Plane3 p2 = commonTree.Root.Plane2;
            foreach (LockDimensionInfo.LockDimensionTree tree in communsTrees.ToList().GetRange(1, communsTrees.Count - 1))
            {
                Dictionary<Tuple<Plane3, Plane3>, double> dists = new Dictionary<Tuple<Plane3, Plane3>, double>();
                var t1 = new Tuple<Plane3, Plane3>(p1, p2);
                var d1 = p1.Distance(p2.NearestPointToOrigo);
                dists.Add(t1, d1);

                Plane3 p3 = tree.Root.Plane1;
                Plane3 p4 = tree.Root.Plane2;

                var t2 = new Tuple<Plane3, Plane3>(p3, p4);
                var d2 = p3.Distance(p4.NearestPointToOrigo);
                if (!dists.ContainsKey(t2))
                {
                    dists.Add(t2, d2);
                }

                var t2_p1_p3 = new Tuple<Plane3, Plane3>(p1, p3);
                var d2_p1_p3 = p1.Distance(p3.NearestPointToOrigo);
                if (!dists.ContainsKey(t2_p1_p3))
                {
                    dists.Add(t2_p1_p3, d2_p1_p3);
                }

                var d2_p1_p4 = p1.Distance(p4.NearestPointToOrigo);
                var t2_p1_p4 = new Tuple<Plane3, Plane3>(p1, p4);
                if (!dists.ContainsKey(t2_p1_p4))
                {
                    dists.Add(t2_p1_p4, d2_p1_p4);
                }

                var d2_p4_p3 = p2.Distance(p3.NearestPointToOrigo);
                var t2_p4_p3 = new Tuple<Plane3, Plane3>(p2, p3);
                if (!dists.ContainsKey(t2_p4_p3))
                {
                    dists.Add(t2_p4_p3, d2_p4_p3);
                }

                var d2_p4_p4 = p2.Distance(p4.NearestPointToOrigo);
                var t2_p4_p4 = new Tuple<Plane3, Plane3>(p2, p4);
                if (!dists.ContainsKey(t2_p4_p4))
                {
                    dists.Add(t2_p4_p4, d2_p4_p4);
                }

                // Sorted by descending distance; List.Sort is not stable, so among equal distances
                // any pair may win.
                var list = dists.ToList();
                list.Sort((pair1, pair2) => pair2.Value.CompareTo(pair1.Value));
                p1 = list.First().Key.Item1;
                p2 = list.First().Key.Item2;
            }

            commonTree = new LockDimensionInfo.LockDimensionTree(node.Orientation);
            commonTree.Root.Plane1 = p1;
            commonTree.Root.Plane2 = p2;

            foreach (LockDimensionInfo.LockDimensionTree tree in communsTrees)
            {
                commonTree.addContainedTree(tree);
            }
            return commonTree;
        }

        /// <summary>
        /// Merges the linked faces' trees, computes the vertices to move, updates every touched
        /// face's lock tree in the dimension's orientation with the same vertex and direction
        /// lists, and only then moves the vertices inside the operation group. If the selected face
        /// belongs to the wireframe, the whole operation group is afterwards shifted along z so its
        /// local box starts at z = 0, for example by +250 when Min.z is −250.
        /// </summary>
        public void ResizeDimension(LockDimensionInfo.LockDimensionNode edgeNodeToResize, double offset, Framework3D.EOrientation orientation, M_Error error, bool isVertical)
        {
            //Moving a dimension only resize its tree. All the covering face must now be updated. 
            var coveringFacesFromDimension = this.SelectedCoveringFace.GetLinkedCoveringFaces(edgeNodeToResize.isVertical(), _framework3D.Wireframe.CoveringFaces);
            var unionTree = ComputeUnionTree(edgeNodeToResize, coveringFacesFromDimension);

            List<HydroWireframeVertex> listVertexToMove;
            List<Vect3> listDirections;

            HashSet<HydroWireframeCoveringFace> covFaceTreatedWhileComputingVertexToMove = ComputeVertexToMoveAndDirections(offset, orientation, edgeNodeToResize, out listVertexToMove, out listDirections, unionTree, coveringFacesFromDimension);

            foreach (var covFace in covFaceTreatedWhileComputingVertexToMove)
            {
                covFace.NeedsUpdate = true;
                if(edgeNodeToResize.isVertical())
                {
                    covFace.VerticalLockDimTree.updateNodes(listVertexToMove, listDirections, covFace);
                }
                else
                {
                    covFace.HorizontalLockDimTree.updateNodes(listVertexToMove, listDirections, covFace);
                }
            }

            _framework3D.Wireframe.PushOperationGroup(OperationGroup);
            _framework3D.Wireframe.MoveVerticesWithoutCheck(listVertexToMove, listDirections);
            _framework3D.Wireframe.PopOperationGroup(true);

            // Check if we try to resize a curtain wall who has an infill grid. In that case, we need to translate the grid containing the curtain wall
            // But ONLY if the curtain wall : IE covering face is in the operation group
            if (_framework3D.Wireframe.CoveringFaces.Contains(this.SelectedCoveringFace))
            {
                AABB3 aabbOperationGroup = this.OperationGroup.LocalBoundingBox;
                Vect3 additionalTranslationVector = new Vect3(0, 0, 0);
                if (aabbOperationGroup.Min.z != 0)
                {
                    Vect3 translationZ = new Vect3(0, 0, -aabbOperationGroup.Min.z);
                    additionalTranslationVector += translationZ;
                }
                // The shift also updates the vertical lock tree of every covering face outside an
                // infill grid, with translation vectors counted from OperationGroup's vertices.
                if (!Utility.NearEqual(additionalTranslationVector, Vect3.Zero))
                {
                    _framework3D.Wireframe.PushOperationGroup(OperationGroup);
                    List<Vect3> translationVectors = new List<Vect3>(OperationGroup.Verts.Count());
                    translationVectors.AddRange(Enumerable.Repeat(additionalTranslationVector, OperationGroup.Verts.Count()));
                    foreach (var covFace in _framework3D.Wireframe.CoveringFaces)
                    {
                        if (!covFace.IsIntoInfillGrid)
                        {
                            covFace.NeedsUpdate = true;
                            covFace.VerticalLockDimTree.updateNodes(Enumerable.Cast<HydroWireframeVertex>(covFace.Vertices).ToList(), translationVectors, covFace);
                        }
                    }
                    _framework3D.Wireframe.MoveVerticesWithoutCheck(Enumerable.Cast<HydroWireframeVertex>(this.OperationGroup.Verts).ToList(), translationVectors);
                    _framework3D.Wireframe.PopOperationGroup(true);
                }
            }
        }

        /// <summary>
        /// Draws a resize as feedback lines without changing the model: vertices are moved by their
        /// directions, lines are built for every edge touching a moved vertex, and the same
        /// directions are subtracted again. Endpoints that are themselves moving are also shifted
        /// by the iterated vertex's normalized direction. Sash mode shows no preview, and a zero
        /// offset only clears the previous lines.
        /// </summary>
        public void PreviewTransformation(Dimension dim, double offset, Framework3D.EOrientation orientation)
        {
            if (OperationGroup is HydroWireframeInfillGroup)
            {
                return;
            }
            ClearFeedback();

            if (offset == 0)
            {
                RefreshScene();
                return;
            }

            vec3 start = ShowOverlapDimensions ? dim.Start - dim.OverlapStart : dim.Start;
            vec3 end = ShowOverlapDimensions ? dim.End - dim.OverlapEnd : dim.End;

            LockDimensionInfo.LockDimensionNode edgeNodeToResize = new LockDimensionInfo.LockDimensionNode(start, end, end - start, dim.IsVertical);

            var coveringFacesFromDimension = SelectedCoveringFace.GetLinkedCoveringFaces(edgeNodeToResize.isVertical(), _framework3D.Wireframe.CoveringFaces);
            var unionTree = ComputeUnionTree(edgeNodeToResize, coveringFacesFromDimension);

            List<HydroWireframeVertex> listVertexToMove;
            List<Vect3> listDirections;

            ComputeVertexToMoveAndDirections(offset, orientation, edgeNodeToResize, out listVertexToMove, out listDirections, unionTree, coveringFacesFromDimension);

            // Vertices are displaced temporarily; the last loop subtracts the same vectors in the
            // same order, so listVertexToMove and listDirections must stay aligned.
            int i = 0;
            foreach (var vertex in listVertexToMove)
            {
                vertex.HCoords = vertex.HCoords + listDirections[i++];
            }

            i = 0;
            foreach (var vertex in listVertexToMove)
            {
                Vect3 direction = listDirections[i++];
                direction.Normalize();
                // An edge shared by two moving vertices is drawn once for each of them.
                foreach (var edge in vertex.AllEdges)
                {
                    var vertex1 = listVertexToMove.Contains(edge.StartVertex) ? edge.StartVertex.Coords + direction : edge.StartVertex.Coords;
                    var vertex2 = listVertexToMove.Contains(edge.EndVertex) ? edge.EndVertex.Coords + direction : edge.EndVertex.Coords;

                    vec3 p1 = new vec3((float)vertex1.x, (float)vertex1.y, (float)vertex1.z);
                    vec3 p2 = new vec3((float)vertex2.x, (float)vertex2.y, (float)vertex2.z);
                    Line line = new Line(p1, p2, feedbackLineColor);
                    AddFeedback(line);
                }
            }
            i = 0;
            foreach (var vertex in listVertexToMove)
            {
                vertex.HCoords = vertex.HCoords - listDirections[i++];
            }
            RefreshScene();
        }
        /// <summary>
        /// Collects the vertices to move and their displacement vectors for one resize and returns
        /// the covering faces that Resize reported through coveringFacesWithVertexToMove. The edge
        /// set is the union of the common covering faces' edges. With All the offset is halved and
        /// Resize runs once toward each side into separate dictionaries, whose results are merged
        /// by adding the directions of vertices moved by both; an offset of 200 moves each side by
        /// 100. Vertices whose total displacement is about zero are dropped.
        /// </summary>
        private HashSet<HydroWireframeCoveringFace> ComputeVertexToMoveAndDirections(double offset, Framework3D.EOrientation orientation, LockDimensionInfo.LockDimensionNode edgeNodeToResize, out List<HydroWireframeVertex> listVertexToMove, out List<Vect3> listDirections, LockDimensionInfo.LockDimensionTree unionTree, HashSet<HydroWireframeCoveringFace> communsCoveringFaces)
        {
            Dictionary<HydroWireframeVertex, LockDimensionInfo.ResizeInfo> vertexToMove = new Dictionary<HydroWireframeVertex, LockDimensionInfo.ResizeInfo>();

            HashSet<HydroWireframeCoveringFace> coveringFacesWithVertexToMove = new HashSet<HydroWireframeCoveringFace>();

            HashSet<HydroWireframeEdge> edges = new HashSet<HydroWireframeEdge>();

            communsCoveringFaces.ToList().ForEach(covFace => edges.UnionWith(covFace.GetEdgesHashSet));

            Vect3 direction;
            if (orientation == Framework3D.EOrientation.All)
            {
                offset /= 2;
                // We will compute moving boxes for the left and right side
                getDirectionMethodCamera(edgeNodeToResize, Framework3D.EOrientation.Left, out direction);
                SelectedCoveringFace.Resize(direction, edgeNodeToResize, offset, ref vertexToMove, _framework3D.Wireframe.CoveringFaces,
                    ref coveringFacesWithVertexToMove, unionTree, edges);
                getDirectionMethodCamera(edgeNodeToResize, Framework3D.EOrientation.Right, out direction);

                // we need to uninitialize our lock trees so that the next call to Resize doesn't access lock tree we just modified
                // this caused Resize to make two translations to an element

                Dictionary<HydroWireframeVertex, LockDimensionInfo.ResizeInfo> bothSizesVertexToMove = new Dictionary<HydroWireframeVertex, LockDimensionInfo.ResizeInfo>();
                HashSet<HydroWireframeCoveringFace> bothSizesCoveringFacesWithVertexToMove = new HashSet<HydroWireframeCoveringFace>();
                SelectedCoveringFace.Resize(direction, edgeNodeToResize, offset, ref bothSizesVertexToMove, _framework3D.Wireframe.CoveringFaces,
                    ref bothSizesCoveringFacesWithVertexToMove, unionTree, edges);

                foreach (KeyValuePair<HydroWireframeVertex, LockDimensionInfo.ResizeInfo> pair in bothSizesVertexToMove)
                {
                    if (vertexToMove.ContainsKey(pair.Key))
                    {
                        // The ResizeInfo entry is changed in place through the indexer, so the
                        // first dictionary ends up holding the summed displacement.
                        vertexToMove[pair.Key].Direction += pair.Value.Direction;
                    }
                    else
                    {
                        vertexToMove.Add(pair.Key, pair.Value);
                    }
                }
                coveringFacesWithVertexToMove.UnionWith(bothSizesCoveringFacesWithVertexToMove);
            }
            else
            {
                getDirectionMethodCamera(edgeNodeToResize, orientation, out direction);
                SelectedCoveringFace.Resize(direction, edgeNodeToResize, offset, ref vertexToMove, _framework3D.Wireframe.CoveringFaces,
                    ref coveringFacesWithVertexToMove, unionTree, edges);
            }

            vertexToMove = vertexToMove.Where(d => !d.Value.Direction.ApproximateEquals(new Vect3(0))).ToDictionary(d=>d.Key, d=>d.Value);

            // Keys and pairs come from the same unchanged dictionary, so listVertexToMove and
            // listDirections line up index by index.
            listVertexToMove = vertexToMove.Keys.ToList();

            listDirections = new List<Vect3>();
            foreach (KeyValuePair<HydroWireframeVertex, LockDimensionInfo.ResizeInfo> pair in vertexToMove)
            {
                listDirections.Add(pair.Value.Direction);
            }
            return coveringFacesWithVertexToMove;
        }
    }
}
