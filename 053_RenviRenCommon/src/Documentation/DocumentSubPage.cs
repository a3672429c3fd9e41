/*
 * Builds one page of a document view inside a shared drawing database and keeps it in step with an
 * associated pdf page. Load is the entry point: on its first call it creates the page's layers,
 * fetches or adds the PdfPage for Id and lets the subclass fill the content layer; on every call
 * it re-shows the layers, computes the frame box and scale from the paper size and rebuilds the
 * framed header. User-drawn text lives on its own layer and is copied to the PdfPage by
 * StorePdfUserElements and rebuilt from it by RestorePdfUserElementsImpl. Header pictures become
 * both drawing pictures and pdf images, and their graphics resources are kept until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Utils;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Presentation.UI;
using RenviRen.Common.DrawingElements;
using RenviRen.Common.DrawingTools;
using RenviRen.Common.Documentation.PdfExport;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;
using GdiDrawingControl;

namespace RenviRen.Common.Documentation
{
	/// <summary>
	/// Subclasses supply the page content through CreateContent and decide through NeedCalcScale
	/// and NeedRescale whether Load derives and applies a scale.
	/// </summary>
	public abstract class DocumentSubPage : IDisposable
	{
		/// <summary>
		/// 110 equals two header rows of 55 units each (15 for a field name plus 40 for its value)
		/// as laid out by CreateHeader before scaling.
		/// </summary>
		public const double HeaderHeight = 110.0;
		/// <summary>
		/// Makes RestorePdfUserElements add the stored pdf elements to the drawing only once per
		/// instance; RecreateHeaderAndUserElements calls the Impl directly and so bypasses it.
		/// </summary>
		private bool _userElementsRestored;

		/// <summary>
		/// Content, user-element and header layers; each instance gets fresh ids, the header one at
		/// field initialisation and the other two in the constructor.
		/// </summary>
		protected Guid _layerId = Guid.Empty;
		protected Guid _userElementsLayerId = Guid.Empty;
		protected Guid _headerLayerId = Guid.NewGuid();
		/// <summary>
		/// Drawing priorities for header elements and for text placed by the text tool.
		/// </summary>
		protected readonly int HeaderPriority = 500;
		protected readonly int TextPriority = 300;

		/// <summary>
		/// May be null; Load and CreateHeader check it before use.
		/// </summary>
		protected TextTool _textTool = null;
		/// <summary>
		/// Not assigned here; CreateHeader only updates its text size when a subclass has set it.
		/// </summary>
		protected DimensionTool _dimensionTool;

		/// <summary>
		/// Pdf images created for header pictures, kept so RemoveHeaderPdfImages can take them off
		/// the PdfPage again.
		/// </summary>
		protected List<PdfImage> _headerImages = new List<PdfImage>();
		protected ContentApplication _application = null;
		protected VisualDrawingDatabase _drawing = null;
		protected GdiUserControl _gdiControl = null;
		protected DocumentData _documentData = null;
		protected Localization _localization = null;
		protected VisualSymbol _header;
		/// <summary>
		/// Half of this value is the FramePadding handed to the frame-box calculation.
		/// </summary>
		protected double _gapSize;
		/// <summary>
		/// Set after the first Load so layers, PdfPage lookup and CreateContent run only once.
		/// </summary>
		private bool _contentCreated = false;
		protected AABB2 _frameBox;
		// associated pdf page
		public PdfPage PdfPage { get; protected set; }
		/// <summary>
		/// Key under which the PdfPage is looked up in or added to the document data.
		/// </summary>
		public Guid Id { get; protected set; }
		/// <summary>
		/// Texture resources created by GetHeaderField; every header rebuild appends new ones, and
		/// all are disposed in Dispose.
		/// </summary>
		protected List<VisualGraphicsResource> _allocatedResources = new List<VisualGraphicsResource>();
		/// <summary>
		/// Resource used when restoring cloned text; disposed in Dispose when set.
		/// </summary>
		protected VisualGraphicsResource _clonedElementRsc;

		/// <summary>
		/// Only stores references and creates layer ids; no layer is created in the drawing until
		/// Load.
		/// </summary>
		protected DocumentSubPage(Guid pId, TextTool pTextTool, VisualDrawingDatabase pDrawing, GdiUserControl pDrawingControl,
			ContentApplication application, DocumentData documentData, Localization localization)
		{
			Id = pId;
			_textTool = pTextTool;
			_layerId = Guid.NewGuid();
			_userElementsLayerId = Guid.NewGuid();
			_drawing = pDrawing;
			_gdiControl = pDrawingControl;
			_application = application;
			_documentData = documentData;
			_localization = localization;
		}

		/// <summary>
		/// When true, Load picks the paper size's nearest scale for the frame width and writes it
		/// into the document data.
		/// </summary>
		protected abstract bool NeedCalcScale { get; }
		/// <summary>
		/// When true, Load resizes the frame box to match the current document scale.
		/// </summary>
		protected abstract bool NeedRescale { get; }

		/// <summary>
		/// For example a gap size of 20 gives a padding of 10 around the content.
		/// </summary>
		public double FramePadding { get { return _gapSize * 0.5; } }

		public void Load(GraphicsControl xnaControl, bool showSurfaceArea)
		{
			// New text goes to the user-element layer, so it is selectable and is picked up by
			// UserDefinedElements.
			if (_textTool != null)
			{
				_textTool.TargetLayer = _userElementsLayerId;
				_textTool.DrawingPriority = TextPriority;
			}
			// load the document
			var docData = _documentData;
			var paperSize = docData.PaperSize;

			if (!_contentCreated)
			{
				// create layers
				foreach (var layerId in ContentLayers)
				{
					_drawing.CreateEmptyLayer(layerId);
				}
				// An existing pdf page is reused and only re-registered with the callback;
				// otherwise a new page is added. Either way the PdfPage can later pull the current
				// user elements through GetUserDefinedElements.
				PdfPage = docData.GetPdfPage(Id);
				if (PdfPage == null)
				{
					PdfPage = docData.AddNewPage(Id, GetUserDefinedElements);
				}
				else
				{
					PdfPage.RestoreUserDefinedElementsFunc(GetUserDefinedElements);
				}
				// sub class specific content
				CreateContent(xnaControl);
				// clean up flag
				_contentCreated = true;
			}
			// show all layers
			foreach (var layerId in ContentLayers)
			{
				// Layers hidden by Unload are shown again on the next Load.
				if (!_drawing.IsLayerVisible(layerId))
					_drawing.ShowLayer(layerId);
			}
			// The frame is derived from the content extent produced by CreateContent, so it must
			// follow it; the scale step reads the frame width and the rescale step reads the
			// scale, so their order matters too.
			_frameBox = paperSize.GetDefaultFrameBB(ContentBox, _gdiControl.Width,
				FramePadding, HeaderHeight, docData);
			// calculate targetScale
			if (NeedCalcScale)
				docData.Scale = paperSize.GetNearestScale(_frameBox.Width);
			// set size by scale
			if (NeedRescale)
				paperSize.RescaleFrameBB(ref _frameBox, docData.Scale);
			// create border with header
			CreateHeader(_frameBox, showSurfaceArea);
			// recreate user defined drawing elements
			RestorePdfUserElements();
			// add cloned  elements
			AddClonedElementsToDrawing();
			// fit into viewport
			_gdiControl.FitInWindow();
		}

		/// <summary>
		/// Hook for subclasses; the default adds nothing.
		/// </summary>
		protected virtual void AddClonedElementsToDrawing() { }

		/// <summary>
		/// layers of the page content, header and user drawn elements
		/// </summary>
		protected virtual IEnumerable<Guid> ContentLayers
		{
			// Load creates and shows these layers and Unload hides them.
			get { return new[] { _layerId, _userElementsLayerId, _headerLayerId }; }
		}

		/// <summary>
		/// defines layers exported to pdf, default extendable
		/// </summary>
		public virtual IEnumerable<Guid> ExportableLayers { get { return ContentLayers; } }

		/// <summary>
		/// defines layers that may be selected
		/// </summary>
		public IEnumerable<Guid> SelectableLayers { get { yield return _userElementsLayerId; } }

		/// <summary>
		/// Walks the whole drawing lazily, skipping cloned DrawingText and yielding only elements
		/// on the user-element layer.
		/// </summary>
		protected virtual IEnumerable<VisualDrawingElement> UserDefinedElements
		{
			get
			{
				foreach (var drElem in _drawing)
				{
					var drText = drElem as DrawingText;
					if (drText != null && drText.IsClonedElement)
						continue;
					if (drElem.LayerId == _userElementsLayerId)
						yield return drElem;
				}
			}
		}

		/// <summary>
		/// Extent of the content layer only; header and user elements do not affect it.
		/// </summary>
		public AABB2 ContentBox { get { return _drawing.GetExtent(_layerId); } }
		public AABB2 FrameBox { get { return _frameBox; } }

		/// <summary>
		/// Applies GetSize to the control.
		/// </summary>
		protected void SetSize(GraphicsControl control, double height2Width)
		{
			control.Size = GetSize(control, height2Width);
		}

		/// <summary>
		/// The longer side gets the renderer's size limit. With a limit of 4096, a ratio of 0.5
		/// gives 4096x2048 and a ratio of 2 gives 2048x4096; a ratio of exactly 1 takes the else
		/// branch and gives a square.
		/// </summary>
		protected Size GetSize(GraphicsControl control, double height2Width)
		{
			var limit = _application.OffscreenRenderer.ImageSizeLimit;
			int width, height;
			if (height2Width < 1.0)
			{
				width = limit;
				height = (int)(width * height2Width);
			}
			else
			{
				height = limit;
				width = (int)(height / height2Width);
			}
			return new Size(width, height);
		}

		/// <summary>
		/// Renders the control's renderer offscreen at the requested pixel size.
		/// </summary>
		protected Bitmap Render(GraphicsControl xnaControl, int width, int height)
		{
			var rendata = new RenderData(xnaControl.Renderer, width, height);
			return _application.OffscreenRenderer.RenderBitmap(rendata, false);
		}

		/// <summary>
		/// On failure logs the exception, shows a localized message chosen by the exception kind
		/// and returns an empty bitmap of the control's size so callers still receive an image.
		/// </summary>
		protected Bitmap Render(GraphicsControl xnaControl)
		{
			try
			{
				return Render(xnaControl, xnaControl.Width, xnaControl.Height);
			}
			catch (Exception e)
			{
				Log.Error(e);
				string msg = string.Empty;
				if (e is GraphicsInitializationFailedException)
					msg = _localization["DocSettingsMemory"];
				else if (e.Source == "Microsoft.Xna.Framework")
					msg = _localization["DocSettingsResolution"];
				else
					msg = e.Message;
				MessageBox.Show(msg, _localization["DocSettingsRendering"]);
				return new Bitmap(xnaControl.Width, xnaControl.Height);
			}
		}

		/// <summary>
		/// Content stays in the drawing and _contentCreated stays true, so the next Load only
		/// re-shows the layers and rebuilds the header.
		/// </summary>
		public virtual void Unload()
		{
			if (_header != null)
				_drawing.RemoveElement(_header);
			foreach (var layerId in ContentLayers)
			{
				_drawing.HideLayer(layerId);
			}
			_header = null;
			GC.Collect();
		}

		/// <summary>
		/// Adapts the lazy property to the delegate form the PdfPage expects.
		/// </summary>
		private IEnumerable<VisualDrawingElement> GetUserDefinedElements() { return UserDefinedElements; }

		/// <summary>
		/// Snapshots the current user elements into the PdfPage; does nothing before Load has set
		/// PdfPage.
		/// </summary>
		public void StorePdfUserElements()
		{
			if (PdfPage != null)
			{
				PdfPage.CreateUserElements(UserDefinedElements);
			}
		}

		protected void RestorePdfUserElements()
		{
			if (_userElementsRestored == false && PdfPage != null)
			{
				RestorePdfUserElementsImpl();
				_userElementsRestored = true;
			}
		}

		/// <summary>
		/// Only PdfText entries are turned back into drawing elements; cloned text is built with
		/// _clonedElementRsc, other text with the text tool.
		/// </summary>
		protected virtual void RestorePdfUserElementsImpl()
		{
			foreach (var elem in PdfPage.UserElements)
			{
				var text = elem as PdfText;
				if (text != null)
				{
					VisualSymbol symbol = null;
					if (!text.IsClonedElement)
						symbol = _textTool.GetVisualText(_drawing, _gdiControl.Device, text.Text, text.Position, text.Transform, text.Size);
					else
						symbol = DrawingText.CreateForClonedElements(_textTool, text.Text, text.Position, text.Size,
							text.Transform, _clonedElementRsc, _drawing, _gdiControl.Device);
					_drawing.AddElement(symbol);
				}
			}
		}

		/// <summary>
		/// User elements are first stored in the PdfPage and only then removed, so the rebuild from
		/// the stored copy keeps the latest edits; the list copy is needed because
		/// UserDefinedElements enumerates the drawing lazily while RemoveElements changes it.
		/// </summary>
		public virtual void RecreateHeaderAndUserElements(AABB2 frameBB, bool showSurfaceArea)
		{
			if (_header != null)
				_drawing.RemoveElement(_header);
			CreateHeader(frameBB, showSurfaceArea);
			// we need to store, remove and re-add user-defined elements
			StorePdfUserElements();
			var del = new List<VisualDrawingElement>(UserDefinedElements);
			_drawing.RemoveElements(del);
			RestorePdfUserElementsImpl();
		}

		// default implementation creates image of gdi-control at the top right corner
		protected virtual void CreateHeader(AABB2 frameBB, bool showSurfaceArea)
		{
			// Graphics references
			var docData = _documentData;
			// The four lines below trace the frame rectangle Min, (Max.x, Min.y), Max, (Min.x,
			// Max.y) and back to Min.
			var paperSize = docData.PaperSize;
			// workspace used to store VVDs
			var vvds = new List<VisualDrawingElement>();
			// try to use a symbol to be able to scale and move afterwards
			_header = _drawing.Factory.GetVisualSymbol(_headerLayerId, HeaderPriority, null, Matrix3x3.Identity, DrawingResourceLibrary.DocumentationLineResource(_drawing));
			// frame of the document
			var frameLine = _drawing.Factory.GetVisualLine(_headerLayerId, HeaderPriority, _header, Matrix3x3.Identity, DrawingResourceLibrary.DocumentationLineResource(_drawing),
				frameBB.Min, new Vect2(frameBB.Max.x, frameBB.Min.y));
			vvds.Add(frameLine);
			frameLine = _drawing.Factory.GetVisualLine(_headerLayerId, HeaderPriority, _header, Matrix3x3.Identity, DrawingResourceLibrary.DocumentationLineResource(_drawing),
				new Vect2(frameBB.Max.x, frameBB.Min.y), frameBB.Max);
			vvds.Add(frameLine);
			frameLine = _drawing.Factory.GetVisualLine(_headerLayerId, HeaderPriority, _header, Matrix3x3.Identity, DrawingResourceLibrary.DocumentationLineResource(_drawing),
				frameBB.Max, new Vect2(frameBB.Min.x, frameBB.Max.y));
			vvds.Add(frameLine);
			frameLine = _drawing.Factory.GetVisualLine(_headerLayerId, HeaderPriority, _header, Matrix3x3.Identity, DrawingResourceLibrary.DocumentationLineResource(_drawing),
				new Vect2(frameBB.Min.x, frameBB.Max.y), frameBB.Min);
			vvds.Add(frameLine);
			// calculate scale: screen pixels must be converted into document coordinates, scaling factor == document size / number of screen pixels
			// additionally document parameters may enlarge/shrink the document elements
			var scale = (frameBB.Width / _gdiControl.Width) * paperSize.HeaderScale;
			if (_textTool != null)
				_textTool.TextSizeMultiplier = scale;
			if (_dimensionTool != null)
				_dimensionTool.TextSizeMultiplier = scale;
			// section for logo
			double x = frameBB.Max.x;
			// if defined, use a customer logo
			try
			{
				// If the logo file cannot be read the message is shown and x is not moved, so the
				// designer field takes the logo's place.
				vvds.AddRange(GetHeaderField(docData.LogoPath, 100.0, 55.0, 5.0, new Vect2(x, frameBB.Min.y), scale));
				x -= 100.0 * scale;
			}
			catch (Exception /*e*/)
			{
				// if an invalid logo is specified, a message is displayed
				MessageBox.Show(_localization["DocSettingsInvalidLogo"], _localization["DocSettingsError"],
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			// section for designer
			var width = showSurfaceArea ? 160 : 260;
			vvds.Add(GetHeaderField(_localization["DocSettingsDesigner"], docData.Designer, width, 15.0, 40.0, new Vect2(x, frameBB.Min.y), scale));
			x -= width * scale;
			if (showSurfaceArea)
			{
				// section for surface area
				vvds.Add(GetHeaderField(_localization["DocSettingsArea"], showSurfaceArea && !ApproximateComparer.Default.IsZero(docData.SurfaceArea)
					? docData.SurfaceArea.ToString("0.0 m²", CultureInfo.InvariantCulture) : " ", 100.0, 15.0, 40.0, new Vect2(x, frameBB.Min.y), scale));
				x -= 100.0 * scale;
			}
			// section for scale
			vvds.Add(GetHeaderField(_localization["DocSettingsScale"], string.Format("1/{0:0.}", 1.0 / docData.Scale),
				60.0, 15.0, 40.0, new Vect2(x, frameBB.Min.y), scale));
			x -= 60.0 * scale;
			// section for now
			var now = DateTime.Now.ToString("d");
			vvds.Add(GetHeaderField(_localization["DocSettingsDate"], now, 100.0, 15.0, 40.0, new Vect2(x, frameBB.Min.y), scale));
			x -= 100.0 * scale;
			vvds.Add(GetHeaderField(_localization["DocSettingsNumber"], docData.ProjectNumber, 65.0, 15.0, 40.0, new Vect2(x, frameBB.Min.y), scale));
			x -= 65.0 * scale;

			// section for logo
			var dirInfo = new DirectoryInfo(Path.Combine(Path.Combine(Application.StartupPath, "Content"), "RenviRenIcons"));
			if (!dirInfo.Exists)
				dirInfo = new DirectoryInfo(Path.Combine(Path.Combine(new DirectoryInfo(Application.StartupPath).Parent.FullName, "Content"), "RenviRenIcons"));
			var fi = "zalderex_logo.png";

			vvds.AddRange(GetHeaderField(dirInfo.GetFiles(fi, SearchOption.AllDirectories)[0].FullName, 60.0, 55.0, 5.0, new Vect2(x, frameBB.Min.y), scale));
			x -= 60.0*scale;

			// section for project
			x = frameBB.Max.x;

			var yHeight = frameBB.Min.y + 55.0*scale;
			vvds.Add(GetHeaderField(_localization["DocSettingsAddress"], docData.ProjectAddress, 360.0, 15.0, 40.0, new Vect2(x, yHeight), scale));
			x -= 360.0*scale;
			vvds.Add(GetHeaderField(_localization["DocSettingsName"], docData.ProjectName, 285.0, 15.0, 40.0, new Vect2(x, yHeight), scale));


			// Clearing the layer removes the header elements of a previous build before the new
			// ones are added.
			_drawing.ClearLayer(_headerLayerId);
			// add generated VVDs to the drawing
			_drawing.AddElements(vvds);
			_drawing.AddElement(_header);
		}

		/// <summary>
		/// Takes the header images off the PdfPage and forgets them.
		/// </summary>
		public void RemoveHeaderPdfImages()
		{
			foreach (var image in _headerImages)
			{
				PdfPage.RemoveImage(image);
			}
			_headerImages.Clear();
		}

		/// <summary>
		/// Sizes are scaled into document units first. The image is resized to 256 pixels wide
		/// keeping its aspect, and the picture scale fits it inside the slot minus the padding on
		/// each side.
		/// </summary>
		protected List<VisualDrawingElement> GetHeaderField(string pFileName, double pWidth, double pHeight, double pDistance, Vect2 pRightBottomCorner, double pScale)
		{
			pWidth = pScale * pWidth;
			pHeight = pScale * pHeight;
			pDistance = pScale * pDistance;
			var ret = new List<VisualDrawingElement>();
			if (!string.IsNullOrEmpty(pFileName))
			{
				using (var fs = new FileStream(pFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				using (var bitmap = Image.FromStream(fs))
				{
					var ratioImage = (double)bitmap.Height / bitmap.Width;
					var ratioSlot = (pHeight - 2.0 * pDistance) / (pWidth - 2.0 * pDistance);
					double scale;
					var size = new Size(256, (int)(256.0 * ratioImage));
					// Example with pScale 1: a 100x55 slot with padding 5 has a 90x45 inside,
					// ratio 0.5; a 512x128 image has ratio 0.25, is resized to 256x64 and is
					// width-limited, scale 90/256, so it is drawn 90 by 22.5.
					if (ratioImage > ratioSlot) scale = (pHeight - 2.0 * pDistance) / size.Height;
					else scale = (pWidth - 2.0 * pDistance) / size.Width;
					var texRsc = _drawing.Factory.GetGraphicsResource();
					texRsc.SetPen(new VisualPen(new Vect4(0, 0, 0, 0)));
					texRsc.SetBrush(new VisualBrush(new Bitmap(bitmap, size)));
					_allocatedResources.Add(texRsc);
					// Centre of the slot, half a width left and half a height up from the
					// right-bottom corner.
					var pos = pRightBottomCorner + new Vect2(-pWidth * 0.5, pHeight * 0.5);
					var picture = _drawing.Factory.GetVisualPicture(_headerLayerId, HeaderPriority, texRsc, pos, scale, VisualPicture.Align.Center);
					ret.Add(picture);
					var pdfImage = AddPdfImage(scale, texRsc, pos, true);
					_headerImages.Add(pdfImage);
				}
			}
			// frame of the field
			VisualLine frameLine = _drawing.Factory.GetVisualLine(_headerLayerId, HeaderPriority, null, Matrix3x3.Identity, DrawingResourceLibrary.DocumentationLineResource(_drawing),
				new Vect2(pRightBottomCorner.x, (pRightBottomCorner.y + pHeight)),
				new Vect2((pRightBottomCorner.x - pWidth), (pRightBottomCorner.y + pHeight)));
			// Only the top and left edges of the slot are drawn here.
			ret.Add(frameLine);
			frameLine = _drawing.Factory.GetVisualLine(_headerLayerId, HeaderPriority, null, Matrix3x3.Identity, DrawingResourceLibrary.DocumentationLineResource(_drawing),
				new Vect2((pRightBottomCorner.x - pWidth), (pRightBottomCorner.y + pHeight)),
				new Vect2((pRightBottomCorner.x - pWidth), pRightBottomCorner.y));
			ret.Add(frameLine);
			return ret;
		}

		/// <summary>
		/// With centred alignment the position is moved from the centre by half the scaled image
		/// size; a 256x64 image at scale 0.5 is shifted by (-64, 16).
		/// </summary>
		protected PdfImage AddPdfImage(double texScale, VisualGraphicsResource texRsc, Vect2 pos, bool centeredAlign)
		{
			var tb = (texRsc as GdiGraphicsResource).BasicBrush as TextureBrush;
			if (centeredAlign)
			{
				var correction = new Vect2(-tb.Image.Width * texScale, tb.Image.Height * texScale) * 0.5;
				pos += correction;
			}
			return PdfPage.AddImage(new Bitmap(tb.Image), pos, texScale);
		}

		/// <summary>
		/// Created lazily from the first drawing passed in and then shared by all instances.
		/// </summary>
		private static VisualGraphicsResource _textRsc8;
		private static VisualGraphicsResource _textRsc10;

		private static VisualGraphicsResource GetTextRsc8(VisualDrawingDatabase drawing)
		{
			if (_textRsc8 == null)
			{
				_textRsc8 = drawing.Factory.GetGraphicsResource();
				_textRsc8.SetPen(new VisualPen(Vect4.Black));
				_textRsc8.SetBrush(new VisualBrush(Vect4.Black));
				_textRsc8.SetFont(new VisualFont("Arial", 8.0, true, false, false));
			}
			return _textRsc8;
		}

		private static VisualGraphicsResource GetTextRsc10(VisualDrawingDatabase drawing)
		{
			if (_textRsc10 == null)
			{
				_textRsc10 = drawing.Factory.GetGraphicsResource();
				_textRsc10.SetPen(new VisualPen(Vect4.Black));
				_textRsc10.SetBrush(new VisualBrush(Vect4.Black));
				_textRsc10.SetFont(new VisualFont("Arial", 10.0, true, false, false));
			}
			return _textRsc10;
		}

		/// <summary>
		/// Builds one symbol holding a name text, a value text and three lines; sizes are scaled
		/// into document units first.
		/// </summary>
		protected VisualSymbol GetHeaderField(string pName, string pValue, double pWidth, double pNameHeight, double pValueHeight, Vect2 pRightBottomCorner, double pScale)
		{
			pWidth = pScale * pWidth;
			pNameHeight = pScale * pNameHeight;
			pValueHeight = pScale * pValueHeight;
			// this visual symbol contains all visual elements of a head field
			var ret = _drawing.Factory.GetVisualSymbol(_headerLayerId, HeaderPriority, null, Matrix3x3.Identity, DrawingResourceLibrary.DocumentationLineResource(_drawing));
			// create visual text containing field name and value
			var nameText = _drawing.Factory.GetVisualText(_headerLayerId, HeaderPriority, ret, Matrix3x3.Identity, GetTextRsc8(_drawing),
				pName, Vect2.Zero, pScale, VisualText.Align.Center, _gdiControl.Device);
			var valueText = _drawing.Factory.GetVisualText(_headerLayerId, HeaderPriority, ret, Matrix3x3.Identity, GetTextRsc10(_drawing),
				!string.IsNullOrEmpty(pValue) ? pValue : " ", Vect2.Zero, pScale, VisualText.Align.Center, _gdiControl.Device);
			ret.Collection.AddElement(nameText);
			ret.Collection.AddElement(valueText);
			// calculate height of texts after they are created; only the lower pos is important
			double nameTextHeight = nameText.BoundingBox.Height;
			double valueTextHeight = valueText.BoundingBox.Height;
			// move texts to their placement; name should be positioned above value
			Vect2 nameTextPos = new Vect2(pRightBottomCorner.x - pWidth / 2.0, pRightBottomCorner.y + pValueHeight + pNameHeight / 2.0);
			nameText.ExecuteTransform(Matrix3x3.CreateTranslation(nameTextPos));
			Vect2 valueTextPos = new Vect2(pRightBottomCorner.x - pWidth / 2.0, pRightBottomCorner.y + pValueHeight / 2.0);
			valueText.ExecuteTransform(Matrix3x3.CreateTranslation(valueTextPos));
			// create frame of field
			VisualLine frameLine = _drawing.Factory.GetVisualLine(_headerLayerId, HeaderPriority, ret, Matrix3x3.Identity, DrawingResourceLibrary.DocumentationLineResource(_drawing),
				new Vect2(pRightBottomCorner.x, (pRightBottomCorner.y + pValueHeight + pNameHeight)),
				new Vect2((pRightBottomCorner.x - pWidth), (pRightBottomCorner.y + pValueHeight + pNameHeight)));
			ret.Collection.AddElement(frameLine);
			frameLine = _drawing.Factory.GetVisualLine(_headerLayerId, HeaderPriority, ret, Matrix3x3.Identity, DrawingResourceLibrary.DocumentationLineResource(_drawing),
				new Vect2(pRightBottomCorner.x, (pRightBottomCorner.y + pValueHeight)),
				new Vect2((pRightBottomCorner.x - pWidth), (pRightBottomCorner.y + pValueHeight)));
			ret.Collection.AddElement(frameLine);
			frameLine = _drawing.Factory.GetVisualLine(_headerLayerId, HeaderPriority, ret, Matrix3x3.Identity, DrawingResourceLibrary.DocumentationLineResource(_drawing),
				new Vect2((pRightBottomCorner.x - pWidth), (pRightBottomCorner.y + pValueHeight + pNameHeight)),
				new Vect2((pRightBottomCorner.x - pWidth), pRightBottomCorner.y));
			ret.Collection.AddElement(frameLine);
			return ret;
		}

		#region IDisposable interface

		/// <summary>
		/// Disposes every resource allocated for header pictures and the cloned-element resource;
		/// the shared static text resources are left alone.
		/// </summary>
		public void Dispose()
		{
			foreach (var resource in _allocatedResources)
			{
				resource.Dispose();
			}
			if (_clonedElementRsc != null)
				_clonedElementRsc.Dispose();
		}

		#endregion // IDisposable interface

		/// <summary>
		/// Called once, from the first Load, after the layers exist and PdfPage is set.
		/// </summary>
		protected abstract void CreateContent(GraphicsControl xnaControl);

		#region helpers

		/// <summary>
		/// Clears the PdfPage's images when a page exists, then disposes the resources.
		/// </summary>
		internal void ClearPdfImagesAndDispose()
		{
			if (PdfPage != null)
			{
				PdfPage.ClearPdfImages();
			}
			Dispose();
		}
		#endregion
	}
}
