using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using GdiDrawingControl;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Presentation.UI;
using Welnevan.Wireframe;
using RenviRen.Common.Documentation.PdfExport;
using RenviRen.Common.DrawingTools;
using VisualDrawing;

namespace RenviRen.Common.Documentation
{
    /// <summary>
    ///     The <see cref="DrawingSubPage" /> represents one page of a documentation <see cref="DocumentPage" />
    ///     with drawings.
    /// </summary>
    public class DrawingSubPage : DocumentSubPage
    {
        /// <summary>
        ///     The priority of the background image
        /// </summary>
        private const int BackgroundPriority = 100;

        /// <summary>
        ///     The priority of the image of the "foreground" (=the currently visible part of a model).
        /// </summary>
        private const int ForegroundPriority = 200;

        /// <summary>
        ///     The priority of the dimensions sticking on the foreground
        /// </summary>
        private const int DimensionPriority = 400;

        /// <summary>
        ///     The profiled views will overhang the model bounding box by <see cref="Overhang" /> % of the model bounding box
        ///     width/height
        /// </summary>
        private const double Overhang = 0.2;

        /// <summary>
        ///     The <see cref="GUID" /> of the layer containing the background pictures (=the profiled picture)
        /// </summary>
        private readonly Guid _backgroundLayer;

        /// <summary>
        ///     <see cref="DocumentationContext" /> used for rendering in <see cref="DrawingSubPage.CreateContent" />
        /// </summary>
        private readonly DocumentationContext _context;

        #region Properties
        /// <summary>
        /// Layers that make up this page's content; unlike ExportableLayers it also includes the
        /// background layer _backgroundLayer.
        /// </summary>
        protected override IEnumerable<Guid> ContentLayers
        {
            get
            {
                return new[]
                {
                    _layerId,
                    _userElementsLayerId,
                    _headerLayerId,
                    _backgroundLayer
                };
            }
        }

        /// <summary>
        /// _backgroundLayer is left out here; the profiled pictures on it are also handed to
        /// AddPdfImage, so the export gets them as images.
        /// </summary>
        public override IEnumerable<Guid> ExportableLayers
        {
            get
            {
                return new[]
                {
                    // Background is added as image!
                    _layerId,
                    _userElementsLayerId,
                    _headerLayerId
                };
            }
        }

        protected override bool NeedCalcScale
        {
            get
            {
                // Returns true only on the first read after construction and resets the flag, so
                // the scale is calculated once per page instance.
                if (mNeedScale)
                {
                    mNeedScale = false;
                    return true;
                }
                return false;
            }
        }

        protected override bool NeedRescale
        {
            // Always true, so every rescale request is honoured.
            get { return true; }
        }
        #endregion

        public AABB2 GetDrawingContentBoxImpl()
        {
            return ContentBox;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [need scale].
        /// </summary>
        /// <value><c>true</c> if [need scale]; otherwise, <c>false</c>.</value>
        private bool mNeedScale = true;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DrawingSubPage" /> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="dimensionTool">The dimension tool.</param>
        /// <param name="textTool">The text tool.</param>
        /// <param name="drawing">The drawing.</param>
        /// <param name="gdiControl">The GDI control.</param>
        /// <param name="application">The application.</param>
        /// <param name="documentData">The document data.</param>
        /// <param name="localization">The localization.</param>
        /// <param name="context">The documentation context.</param>
        public DrawingSubPage(Guid id, DimensionTool dimensionTool, TextTool textTool,
            VisualDrawingDatabase drawing, GdiUserControl gdiControl, ContentApplication application,
            DocumentData documentData, Localization localization, DocumentationContext context)
            : base(id, textTool, drawing, gdiControl, application, documentData, localization)
        {
            // A fresh layer id per instance keeps the profiled pictures of different pages on
            // separate layers.
            _backgroundLayer = Guid.NewGuid();
            _dimensionTool = dimensionTool;
            _textTool = textTool;
            _context = context;
        }

        #endregion

        /// <summary>
        ///     Adds the content (=the technical drawing and the dimensions), on the layers <see cref="DrawingSubPage._layerId" />
        ///     and <see cref="DrawingSubPage._userElementsLayerId" />
        /// </summary>
        /// <param name="xnaControl">
        ///     The xna control, containing <see cref="GraphicsControl.Renderer" /> and
        ///     <see cref="GraphicsControl.Camera" />
        /// </param>
        protected override void CreateContent(GraphicsControl xnaControl)
        {
            // Transparency is switched off for the whole build and switched back on at the end; an
            // exception in between leaves it off, along with the changed lights and camera.
            _context.DisableTransparency();

            // dimensions should snap to the vertices of the drawing layer
            _dimensionTool.SnapLayers.Add(_layerId);
            _dimensionTool.DrawingPriority = DimensionPriority;
            _dimensionTool.TargetLayer = _userElementsLayerId;
            // same for texts
            _textTool.TargetLayer = _userElementsLayerId;

            #region Create Technical Drawing

            // The gap must be read before the four views are placed, because every offset below
            // uses it.
            _gapSize = _context.GetGapSize();
            IEnumerable<LineSegment3> edges = _context.GetEdges();
            // Each view projects the same edge set onto a different plane: left (-y,z), front
            // (x,z), right (y,z), top (x,y).
            VisualSymbol leftViewWf = GetLeftViewWf(edges);
            VisualSymbol frontViewWf = GetFrontViewWf(edges);
            VisualSymbol rightViewWf = GetRightViewWf(edges);
            VisualSymbol topViewWf = GetTopViewWf(edges);

            // Bounding boxes are taken before the transforms, so they hold the unshifted extents
            // used for layout.
            AABB2 bbLeft = leftViewWf.BoundingBox;
            AABB2 bbFront = frontViewWf.BoundingBox;
            AABB2 bbRight = rightViewWf.BoundingBox;
            AABB2 bbTop = topViewWf.BoundingBox;

            // Layout: left at the origin, then front and right in a row separated by the gap, and
            // top placed at the front's x. For example, left width 10, front width 20 and gap 2
            // give front at x=12 and right at x=34.
            leftViewWf.ExecuteTransform(Matrix3x3.CreateTranslation(-bbLeft.Min));
            frontViewWf.ExecuteTransform(Matrix3x3.CreateTranslation(-bbFront.Min + new Vect2(bbLeft.Width + _gapSize, 0)));
            rightViewWf.ExecuteTransform(Matrix3x3.CreateTranslation(-bbRight.Min + new Vect2(bbLeft.Width + bbFront.Width + 2 * _gapSize, 0)));
            topViewWf.ExecuteTransform(Matrix3x3.CreateTranslation(-bbTop.Min + new Vect2(bbLeft.Width + _gapSize, bbFront.Height + _gapSize)));

            _drawing.AddElement(leftViewWf);
            _drawing.AddElement(frontViewWf);
            _drawing.AddElement(rightViewWf);
            _drawing.AddElement(topViewWf);
            #endregion

            #region Create Profile Views
            // Original light and background values are saved so they can be restored after the
            // profiled renders.
            Vect3F ambient = xnaControl.Renderer.RenderingSettings.AmbientLightColor;
            Vect4F bgColor = xnaControl.Renderer.RenderingSettings.BackgroundColor;

            _context.HideGround();
            // for good profile views, we need a neutral bright background
            xnaControl.Renderer.RenderingSettings.DirectionalLight0.Enabled = false;
            xnaControl.Renderer.RenderingSettings.DirectionalLight1.Enabled = false;
            xnaControl.Renderer.RenderingSettings.DirectionalLight2.Enabled = false;
            // With the directional lights off, the model is lit only by this strong uniform
            // ambient light against a white background.
            xnaControl.Renderer.RenderingSettings.AmbientLightColor = new Vect3F(0.9f, 0.9f, 0.9f);
            xnaControl.Renderer.RenderingSettings.BackgroundColor = Vect4F.One;

            AABB3 bbModel = _context.GetModelBBox();

            // The perspective camera is cloned before Fit changes it, so the user's view can be
            // restored at the end.
            PerspectiveCamera cameraClone = ((PerspectiveCamera)xnaControl.Renderer.Camera).Clone();
            xnaControl.Camera.Fit();

            // Fit runs first so the orthographic camera starts from a camera that already frames
            // the model.
            OrthographicCamera camera = new OrthographicCamera(((PerspectiveCamera)xnaControl.Renderer.Camera).Clone()) {Fixed = true};
            xnaControl.Camera = camera;

            // render xz plane (seen from -y)
            SetSize(xnaControl, bbModel.SizeZ / bbModel.SizeX);
            // A factor of 1.2 gives 20% margin, matching Overhang: 10% per side.
            camera.OrthographicWidthInWorldSpace = (float) bbModel.SizeX * 1.2f;
            camera.OrthographicHeightInWorldSpace = (float) bbModel.SizeZ * 1.2f;
            camera.UpDir = new Vect3F(0, 0, 1);
            // The eye is placed 1000 units outside the box; with an orthographic camera the
            // distance does not change scale, it only has to lie outside the model.
            camera.EyeLocation = new Vect3F((float) (bbModel.Min.x + bbModel.Max.x) * 0.5f,
                (float) bbModel.Min.y - 1000, (float) (bbModel.Min.z + bbModel.Max.z) * 0.5f);
            camera.LookAtPoint = (Vect3F) ((bbModel.Min + bbModel.Max)*0.5);

            // Picture anchor: the top-left of the front view, moved out by half the overhang in
            // each direction. The y is the top edge, which suggests pictures are anchored at their
            // upper corner.
            Vect2 pos = new Vect2(bbLeft.Width + _gapSize, bbFront.Height) +
                        new Vect2(-bbFront.Width*0.5*Overhang, bbFront.Height*0.5*Overhang);
            RenderProfiledView(xnaControl, bbModel.SizeX, ref bbFront, ref pos);

            // top view (seen from -z)
            SetSize(xnaControl, bbModel.SizeY / bbModel.SizeX);
            camera.OrthographicWidthInWorldSpace = (float) bbModel.SizeX * 1.2f;
            camera.OrthographicHeightInWorldSpace = (float) bbModel.SizeY * 1.2f;
            camera.UpDir = Vect3F.UnitY;
            camera.EyeLocation = new Vect3F((float) (bbModel.Min.x + bbModel.Max.x) * 0.5f,
                (float) (bbModel.Min.y + bbModel.Max.y) * 0.5f, (float) (bbModel.Max.z + 1000));
            camera.LookAtPoint = (Vect3F) ((bbModel.Min + bbModel.Max)*0.5);

            // The top view sits above the front view by the gap, so its upper edge is at
            // bbFront.Height + gap + bbTop.Height.
            pos = new Vect2(bbLeft.Width + _gapSize, bbFront.Height + _gapSize + bbTop.Height) +
                  new Vect2(-bbTop.Width*0.5*Overhang, bbTop.Height*0.5*Overhang);
            RenderProfiledView(xnaControl, bbModel.SizeX, ref bbTop, ref pos);

            // left view
            SetSize(xnaControl, bbModel.SizeZ / bbModel.SizeY);
            camera.OrthographicWidthInWorldSpace = (float) bbModel.SizeY * 1.2f;
            camera.OrthographicHeightInWorldSpace = (float) bbModel.SizeZ * 1.2f;
            camera.UpDir = new Vect3F(0, 0, 1);
            camera.EyeLocation = new Vect3F((float) (bbModel.Min.x - 1000),
                (float) (bbModel.Min.y + bbModel.Max.y) * 0.5f, (float) (bbModel.Min.z + bbModel.Max.z) * 0.5f);
            camera.LookAtPoint = (Vect3F) ((bbModel.Min + bbModel.Max)*0.5);

            // The left view starts at x=0, so its anchor x is negative by the overhang.
            pos = new Vect2(0, bbLeft.Height) + new Vect2(-bbLeft.Width*0.5*Overhang, bbLeft.Height*0.5*Overhang);
            RenderProfiledView(xnaControl, bbModel.SizeY, ref bbLeft, ref pos);

            // right view
            SetSize(xnaControl, bbModel.SizeZ / bbModel.SizeY);
            camera.OrthographicWidthInWorldSpace = (float) bbModel.SizeY*1.2f;
            camera.OrthographicHeightInWorldSpace = (float) bbModel.SizeZ*1.2f;
            camera.UpDir = new Vect3F(0, 0, 1);
            camera.EyeLocation = new Vect3F((float) (bbModel.Max.x + 1000),
                (float) (bbModel.Min.y + bbModel.Max.y)*0.5f, (float) (bbModel.Min.z + bbModel.Max.z)*0.5f);
            camera.LookAtPoint = (Vect3F) ((bbModel.Min + bbModel.Max)*0.5);

            pos = new Vect2(bbLeft.Width + bbFront.Width + 2*_gapSize, bbRight.Height) +
                  new Vect2(-bbRight.Width*0.5*Overhang, bbRight.Height*0.5*Overhang);
            RenderProfiledView(xnaControl, bbModel.SizeY, ref bbRight, ref pos);

            // switch back to old shader settings
            xnaControl.Renderer.RenderingSettings.DirectionalLight0.Enabled = true;
            xnaControl.Renderer.RenderingSettings.DirectionalLight1.Enabled = true;
            xnaControl.Renderer.RenderingSettings.DirectionalLight2.Enabled = true;
            // Restored in reverse of the setup; this assumes all three lights were enabled before,
            // since their previous state is not saved.
            xnaControl.Renderer.RenderingSettings.AmbientLightColor = ambient;
            xnaControl.Renderer.RenderingSettings.BackgroundColor = bgColor;
            // and most importantly, restore camera position
            xnaControl.Camera = cameraClone.Clone();
            _context.ShowGround();
            _context.EnableTransparency();

            #endregion
        }

        /// <summary>
        ///     Renders a profile view and adds it to the <see cref="DrawingSubPage._backgroundLayer" /> at the specified position.
        /// </summary>
        /// <param name="xnaControl">The xna control.</param>
        /// <param name="modelAABBWidth">Width of the models bounding box</param>
        /// <param name="sideAABB">The bounding box of the current side view</param>
        /// <param name="pos">The position on the drawing in drawing units.</param>
        private void RenderProfiledView(GraphicsControl xnaControl, double modelAABBWidth, ref AABB2 sideAABB, ref Vect2 pos)
        {
            Bitmap bitmap = Render(xnaControl);
            // there are special cases in 2d drawings, where all elements lie on one line; the profiled view should still show part of the model.
            // If this is the case, the model is used to get a wider bounding box.
            double width = sideAABB.Width;
            // A flat view (all lines collinear) has zero width, and pixelSize would be 0; the
            // model extent is used instead.
            if (ApproximateComparer.Default.IsZero(width))
            {
                width = modelAABBWidth;
            }

            // size of pixels in drawing units (the same size should be used for the image resource and the visual element)
            double pixelSize = (1.2 * width) / xnaControl.Width;

            VisualGraphicsResource img = _drawing.Factory.GetGraphicsResource();
            img.SetPen(new VisualPen(Vect4.Zero, 1));
            img.SetBrush(new GdiImageBrush(bitmap));
            // The resource is tracked in _allocatedResources, so the page must not free it here;
            // only the GDI+ bitmap is disposed.
            _allocatedResources.Add(img);
            // The bitmap is disposed right after the brush is created; this relies on
            // GdiImageBrush keeping its own copy.
            bitmap.Dispose();

            VisualDrawingElement backgroundElement = _drawing.Factory.GetVisualPicture(_backgroundLayer,
                BackgroundPriority, img, pos,
                pixelSize);
            backgroundElement.IsSelectable = false;

            _drawing.AddElement(backgroundElement);

            // Adding it to the image container
            AddPdfImage(pixelSize, img, pos, false);
        }

        /// <summary>
        ///     Restores the user elements of the <see cref="DrawingSubPage.PdfPage" /> in the
        ///     <see cref="DrawingSubPage._userElementsLayerId" />
        ///     when the drawing subpage is loaded from a <see cref="PdfDocument" />
        /// </summary>
        protected override void RestorePdfUserElementsImpl()
        {
            // Base restore runs first; after that only PdfDimension entries are rebuilt here, and
            // other element types are skipped.
            base.RestorePdfUserElementsImpl();
            foreach (PdfUserElement element in PdfPage.UserElements)
            {
                // restore all dimensions
                PdfDimension pdfDimension = element as PdfDimension;
                if (pdfDimension != null)
                {
                    VisualDrawingElement dim = _dimensionTool.GetDimension(pdfDimension.Start,
                        pdfDimension.End, pdfDimension.StartOffset,
                        pdfDimension.EndOffset, _userElementsLayerId, _drawing, _gdiControl.Device,
                        pdfDimension.Size);
                    _drawing.AddElement(dim);
                }
            }
        }

        public override void Unload()
        {
            // Tools are cleared before the base unload so that no dimension or text tool keeps
            // targeting this page's layers.
            _gdiControl.ClearTools();
            base.Unload();
        }

        #region Technical Drawing Views
        /// <summary>
        /// Gets the front view wf.
        /// </summary>
        /// <param name="edges">The edges.</param>
        /// <returns></returns>
        private VisualSymbol GetFrontViewWf(IEnumerable<LineSegment3> edges)
        {
            VisualSymbol container = _drawing.Factory.GetVisualSymbol(_layerId, ForegroundPriority);

            foreach (LineSegment3 edge in edges)
            {
                Vect2 start = new Vect2(edge.Start.x, edge.Start.z);
                Vect2 end = new Vect2(edge.End.x, edge.End.z);
                // Edges that are perpendicular to the view plane collapse to a point and are
                // dropped.
                if (!start.ApproximateEquals(end))
                {
                    VisualLine line = _drawing.Factory.GetVisualLine(_layerId, 0, container, Matrix3x3.Identity,
                        DrawingResourceLibrary.DocumentationLineResource(_drawing), start, end);
                    container.Collection.AddElement(line);
                }
            }

            // Internal edges of covering planes are drawn in addition to the model edges, with the
            // same degenerate-edge filter.
            foreach (CoveringPlane cp in _context.GetCoveringPlanes())
            {
                foreach (WireframeEdge edge in cp.AllInternalEdges)
                {
                    Vect2 start = new Vect2(edge.StartVertex.Coords.x, edge.StartVertex.Coords.z);
                    Vect2 end = new Vect2(edge.EndVertex.Coords.x, edge.EndVertex.Coords.z);
                    if (!start.ApproximateEquals(end))
                    {
                        VisualLine line = _drawing.Factory.GetVisualLine(_layerId, 0, container, Matrix3x3.Identity,
                            DrawingResourceLibrary.DocumentationLineResource(_drawing), start, end);
                        container.Collection.AddElement(line);
                    }
                }
            }
            // The whole wireframe group cannot be selected; dimensions only snap to it through
            // SnapLayers.
            container.IsSelectable = false;

            return container;
        }

        /// <summary>
        /// Gets the top view wf.
        /// </summary>
        /// <param name="edges">The edges.</param>
        /// <returns></returns>
        private VisualSymbol GetTopViewWf(IEnumerable<LineSegment3> edges)
        {
            VisualSymbol container = _drawing.Factory.GetVisualSymbol(_layerId, ForegroundPriority);

            foreach (LineSegment3 edge in edges)
            {
                Vect2 start = new Vect2(edge.Start.x, edge.Start.y);
                Vect2 end = new Vect2(edge.End.x, edge.End.y);
                if (!start.ApproximateEquals(end))
                {
                    VisualLine line = _drawing.Factory.GetVisualLine(_layerId, 0, container, Matrix3x3.Identity,
                        DrawingResourceLibrary.DocumentationLineResource(_drawing), start, end);
                    container.Collection.AddElement(line);
                }
            }

            foreach (CoveringPlane cp in _context.GetCoveringPlanes())
            {
                foreach (WireframeEdge edge in cp.AllInternalEdges)
                {
                    Vect2 start = new Vect2(edge.StartVertex.Coords.x, edge.StartVertex.Coords.y);
                    Vect2 end = new Vect2(edge.EndVertex.Coords.x, edge.EndVertex.Coords.y);
                    if (!start.ApproximateEquals(end))
                    {
                        VisualLine line = _drawing.Factory.GetVisualLine(_layerId, 0, container, Matrix3x3.Identity,
                            DrawingResourceLibrary.DocumentationLineResource(_drawing), start, end);
                        container.Collection.AddElement(line);
                    }
                }
            }
            container.IsSelectable = false;

            return container;
        }

        /// <summary>
        /// Gets the left view wf.
        /// </summary>
        /// <param name="edges">The edges.</param>
        /// <returns></returns>
        private VisualSymbol GetLeftViewWf(IEnumerable<LineSegment3> edges)
        {
            VisualSymbol container = _drawing.Factory.GetVisualSymbol(_layerId, ForegroundPriority);

            foreach (LineSegment3 edge in edges)
            {
                // The left view looks from -x, so y is negated to mirror it; the right view uses
                // +y without negation.
                Vect2 start = new Vect2(-edge.Start.y, edge.Start.z);
                Vect2 end = new Vect2(-edge.End.y, edge.End.z);
                if (!start.ApproximateEquals(end))
                {
                    VisualLine line = _drawing.Factory.GetVisualLine(_layerId, 0, container, Matrix3x3.Identity,
                        DrawingResourceLibrary.DocumentationLineResource(_drawing), start, end);
                    container.Collection.AddElement(line);
                }
            }

            foreach (CoveringPlane cp in _context.GetCoveringPlanes())
            {
                foreach (WireframeEdge edge in cp.AllInternalEdges)
                {
                    Vect2 start = new Vect2(-edge.StartVertex.Coords.y, edge.StartVertex.Coords.z);
                    Vect2 end = new Vect2(-edge.EndVertex.Coords.y, edge.EndVertex.Coords.z);
                    if (!start.ApproximateEquals(end))
                    {
                        VisualLine line = _drawing.Factory.GetVisualLine(_layerId, 0, container, Matrix3x3.Identity,
                            DrawingResourceLibrary.DocumentationLineResource(_drawing), start, end);
                        container.Collection.AddElement(line);
                    }
                }
            }
            container.IsSelectable = false;

            return container;
        }

        /// <summary>
        /// Gets the right view wf.
        /// </summary>
        /// <param name="edges">The edges.</param>
        /// <returns></returns>
        private VisualSymbol GetRightViewWf(IEnumerable<LineSegment3> edges)
        {
            VisualSymbol container = _drawing.Factory.GetVisualSymbol(_layerId, ForegroundPriority);

            foreach (LineSegment3 edge in edges)
            {
                Vect2 start = new Vect2(edge.Start.y, edge.Start.z);
                Vect2 end = new Vect2(edge.End.y, edge.End.z);
                if (!start.ApproximateEquals(end))
                {
                    VisualLine line = _drawing.Factory.GetVisualLine(_layerId, 0, container, Matrix3x3.Identity,
                        DrawingResourceLibrary.DocumentationLineResource(_drawing), start, end);
                    container.Collection.AddElement(line);
                }
            }

            foreach (CoveringPlane cp in _context.GetCoveringPlanes())
            {
                foreach (WireframeEdge edge in cp.AllInternalEdges)
                {
                    Vect2 start = new Vect2(edge.StartVertex.Coords.y, edge.StartVertex.Coords.z);
                    Vect2 end = new Vect2(edge.EndVertex.Coords.y, edge.EndVertex.Coords.z);
                    if (!start.ApproximateEquals(end))
                    {
                        VisualLine line = _drawing.Factory.GetVisualLine(_layerId, 0, container, Matrix3x3.Identity,
                            DrawingResourceLibrary.DocumentationLineResource(_drawing), start, end);
                        container.Collection.AddElement(line);
                    }
                }
            }
            container.IsSelectable = false;

            return container;
        }
        #endregion
    }
}
