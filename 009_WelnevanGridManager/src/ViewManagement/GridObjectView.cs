/*
 * Base view that draws a grid object into the shared drawing database and restyles it when its
 * state changes. Create first fixes the drawing priority from the current subsettings and only
 * then asks the subclass for elements, because the helper factories read CurrentPriority and
 * CurrentResource. It then registers the view with the ViewManager, and Delete undoes that
 * registration. Selection, hover and background changes pick a new subsettings entry and push its
 * resource onto every element and nested symbol child. The helper region builds lines, texts,
 * shapes and dimension visuals at the current priority and resource.
 */
using Welnevan.GridManager.CalculatedObjects;
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.GridManager.Configuration;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.AppFwExt.ProjectFramework;
using System;
using System.Collections.Generic;
using System.Linq;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;


namespace Welnevan.GridManager.ViewManagement
{
	public abstract class GridObjectView : ProjectElementView
	{
		/// <summary>
		/// Null until Create runs; the state setters and OnVisibilityChanged loop over it, so they
		/// need Create to have run first.
		/// </summary>
		private VisualDrawingElement[] _drawingElements;
		private bool _isBackground;
		private bool _isHovered;
		protected abstract ViewSettings Settings { get; }
		public bool IsBackground
		{
			get
			{
				return _isBackground;
			}
			internal set
			{
				if (_isBackground != value)
				{
					_isBackground = value;
					// Only the resource is switched here; CurrentPriority keeps the value set in
					// Create.
					HandleStateChanged();
				}
			}
		}
		public bool IsHovered
		{
			get
			{
				return _isHovered;
			}
			internal set
			{
				if (_isHovered != value)
				{
					_isHovered = value;
					HandleStateChanged();
				}
			}
		}
		public virtual bool IsHoverable
		{
			get
			{
				return true;
			}
		}

		public int CurrentPriority { get; internal set; }

		protected virtual bool ShowIfNotEdited
		{
			get
			{
				return true;
			}
		}

		internal IEnumerable<VisualDrawingElement> DrawingElements
		{
			get
			{
				return _drawingElements;
			}
		}
		public GMViewTypes ProfiledType
		{
			get
			{
				return (GMViewTypes)Type;
			}
		}
		public GridObject GridObject
		{
			get
			{
				return (GridObject)ProjectElement;
			}
		}
		/// <summary>
		/// The group, and through it the ViewManager, Drawing and Configuration, all come from the
		/// grid object's OwnerGroup.
		/// </summary>
		public GridPolygonGroup GpGroup { get { return GridObject.OwnerGroup; } }
		public GridPolygon OwnerPolygon
		{
			get
			{
				GridPolygonObject gpObj = GridObject as GridPolygonObject;
				return gpObj == null ? null : gpObj.OwnerPolygon;
			}
		}

		protected ViewConfiguration Configuration
		{
			get
			{
				return ViewManager.Configuration;
			}
		}
		protected VisualDrawingDatabase Drawing
		{
			get
			{
				return ViewManager.Drawing;
			}
		}
		protected ViewManager ViewManager
		{
			get
			{
				return GpGroup.ViewManager;
			}
		}
		protected ViewSubsettings CurrentSubsettings
		{
			get
			{
				// Precedence is inactive polygon, then selected, hovered, background and normal,
				// so an inactive object ignores selection and hover.
				if (!IsActiveGridObject)
				{
					return Configuration.InactiveGridPolygonSettings;
				}
				if (IsSelected)
				{
					return Settings.SelectionSettings;
				}
				else if (IsHovered)
				{
					return Settings.HoverSettings;
				}
				else if (IsBackground)
				{
					return BackgroundStateSubsettings;
				}
				else
				{
					return NormalStateSubsettings;
				}
			}
		}
		protected virtual ViewSubsettings BackgroundStateSubsettings
		{
			get
			{
				return Settings.BackgroundStateSettings;
			}
		}
		protected virtual ViewSubsettings NormalStateSubsettings
		{
			get
			{
				return Settings.NormalStateSettings;
			}
		}
		protected VisualGraphicsResource CurrentResource
		{
			get
			{
				return CurrentSubsettings.GetResource(Drawing);
			}
		}
		protected virtual int PriorityDelta
		{
			get { return 0; }
		}

		internal bool IsActiveGridObject
		{
			get
			{
				GridPolygonObject gpObj = GridObject as GridPolygonObject;
				return gpObj == null ? true : gpObj.IsActiveGridPolygonObject;
			}
		}
		internal bool InactiveHidden
		{
			// True only for views that opt out of showing while their object is outside the active
			// polygon.
			get { return !ShowIfNotEdited && !IsActiveGridObject; }
		}

		#region Construction and Destruction
		protected override void Create()
		{
			// Set before CreateDrawingElements, because the Create helpers stamp CurrentPriority
			// on each new element.
			CurrentPriority = CurrentSubsettings.Priority + PriorityDelta;
			GridObject go = GridObject;
			_drawingElements = CreateDrawingElements();
			foreach (var e in _drawingElements)
			{
				Drawing.ChangeDrawingPriority(e, CurrentPriority);
				// Elements stay hidden unless both the view and its grid object are visible.
				e.IsVisible = IsVisible && GridObject.IsVisible;
			}
			ViewManager.Add(this);
		}

		public abstract VisualDrawingElement[] CreateDrawingElements();

		protected override void Delete()
		{
			ViewManager.Remove(this);
		}
		#endregion

		private void HandleStateChanged()
		{
			VisualGraphicsResource rsc = CurrentResource;
			// The resource is added to the database once, by Id, so that SetResource can refer to
			// it.
			if (!Drawing.ContainsResource(rsc.Id))
			{
				Drawing.AddResource(rsc);
			}
                
			foreach (VisualDrawingElement element in _drawingElements)
			{
				SetResourceRecursive(element, rsc);
			}
		}
		void SetResourceRecursive(VisualDrawingElement element, VisualGraphicsResource rsc, bool root = true)
		{
			if (root)
			{
				// Top-level elements are restyled through the database; nested symbol children get
				// GraphicsResource set directly.
				Drawing.SetResource(element.Id, rsc.Id);
			}
			else
			{
				element.GraphicsResource = rsc;
			}

			VisualSymbol vs = element as VisualSymbol;
			if (vs != null)
			{
				foreach (VisualDrawingElement child in vs.Collection)
				{
					SetResourceRecursive(child, rsc, false);
				}
			}
		}

		protected override void OnSelectionChanged()
		{
			HandleStateChanged();
		}

		protected override void OnVisibilityChanged()
		{
            NetComponentHandle handle = GridObject as NetComponentHandle;
            if (handle != null) 
            {
                if (handle.Orientation == Orientation.Horizontal) 
                { 
                    var unusedresult = handle.Position; 
                }
            }

			// As in Create, elements are hidden unless both the view and the grid object are visible.
			foreach (VisualDrawingElement e in _drawingElements)
			{
				e.IsVisible = IsVisible && GridObject.IsVisible;
			}
		}

		#region Hilfsmethoden
		public VisualLine CreateVisualLine(Vect2 start, Vect2 end, VisualDrawingElement parent = null)
		{
			return CreateVisualLine(new LineSegment2(start, end), CurrentResource, parent);
		}
		public VisualLine CreateVisualLine(LineSegment2 ls, VisualDrawingElement parent = null)
		{
			return CreateVisualLine(ls, CurrentResource, parent);
		}
		public VisualLine CreateVisualLine(LineSegment2 ls, VisualGraphicsResource resource, VisualDrawingElement parent = null)
		{
			// Every helper draws on ViewManager.DrawingLayer at CurrentPriority with an identity
			// transform.
			return Drawing.Factory.GetVisualLine(ViewManager.DrawingLayer, CurrentPriority, parent, Matrix3x3.Identity, resource, ls.Start, ls.End);
		}
		public VisualText CreateVisualText(string text, Vect2 position, double textSize, VisualText.Align align = VisualText.Align.Center, VisualDrawingElement parent = null)
		{
			return Drawing.Factory.GetVisualText(ViewManager.DrawingLayer, CurrentPriority, parent, Matrix3x3.Identity, CurrentResource, text, position, textSize, align, ViewManager.Device);
		}
		public VisualShape CreateVisualShape(IList<Vect2> verticesFirstRepeated, bool showContour = true)
		{
			LineSegment2[] segments = SimplePolygon2.EnumerateEdgeSegments(verticesFirstRepeated).ToArray();
			VisualShape shape = Drawing.Factory.GetVisualShape(ViewManager.DrawingLayer, CurrentPriority, null, Matrix3x3.Identity, CurrentResource);
			// Contour lines are created as children of the shape.
			List<VisualCurve> contourParts = segments.Select(l => CreateVisualLine(l, shape))
				.Cast<VisualCurve>()
					.ToList();
			shape.SetMainContour(contourParts);
			shape.Filled = true;
			shape.ShowContour = showContour;
			return shape;
		}
		public VisualShape CreateCircleShape(Vect2 center, double radius, bool showContour = true)
		{
			VisualShape shape = Drawing.Factory.GetVisualShape(ViewManager.DrawingLayer, CurrentPriority, null, Matrix3x3.Identity, CurrentResource);
			// A single full 0 to 360 degree arc forms the shape's only contour.
			VisualEllipticalArc circ = Drawing.Factory.GetVisualEllipticalArc(ViewManager.DrawingLayer, CurrentPriority, shape, Matrix3x3.Identity, CurrentResource, center, radius, radius, 0, 360);
			shape.SetMainContour(new VisualCurve[] { circ }.ToList());
			shape.Filled = true;
			shape.ShowContour = showContour;
			return shape;
		}
		public IEnumerable<VisualDrawingElement> CreatePolygonVisuals(Vect2[] verticesFirstRepeated, params bool[] contourVisibilityMask)
		{
			var segments = SimplePolygon2.EnumerateEdgeSegments(verticesFirstRepeated).ToArray();
			// The mask needs exactly one flag per edge segment, or an ArgumentException is thrown.
			if (segments.Length != contourVisibilityMask.Length)
			{
				throw new ArgumentException("CreatePolygonVisual(): edgeVisibilityMask element count mismatch!");
			}
			var shape = CreateVisualShape(verticesFirstRepeated);
			List<VisualDrawingElement> ret = new List<VisualDrawingElement>();
			ret.Add(shape);
			// The shape's own contour is hidden, and the visible edges come from a separate line
			// for each true mask flag.
			shape.ShowContour = false;
			for (int i = 0; i < segments.Length; i++)
			{
				if (i >= contourVisibilityMask.Length || contourVisibilityMask[i])
				{
					var line = CreateVisualLine(segments[i]);
					ret.Add(line);
				}
			}
			return ret;
		}
		public VisualDimension CreateDimensionVisual(AABB2 box, Orientation orientation, DimensionTermination startInfo, DimensionTermination endInfo, XDimensionTargets target)
		{
			// Placement comes from the ViewManager per target and is mirrored for vertical
			// dimensions; arrows are shown for every target except CenterLines.
			BoxPlacementType placementType = ViewManager.GetDimensionPlacementType(target);
			if (orientation == Orientation.Vertical)
			{
				placementType = GMUtils.OppositePlacement(placementType);
			}
			return CreateDimensionVisual(Configuration.XDimensionViewParameters, box, orientation, startInfo.DimensionPos, endInfo.DimensionPos, placementType, target != XDimensionTargets.CenterLines);
		}
		public VisualDimension CreateDimensionVisual(XDimensionViewParameters parameters, AABB2 box, Orientation orientation, double start, double end, BoxPlacementType placement, bool showArrow = true)
		{
			// Shifts the positions by the offset between the box and the group's bounding box
			// along the measured axis. Example, horizontal: group min x is 10, box min x is 4 and
			// start is 12, so moverDist.x is -6, start becomes 18 and the point lands at x 4 + 18
			// = 22.
			Vect2 moverDist = box.Min - GpGroup.BoundingBox.Min;
			if (orientation == Orientation.Horizontal)
			{
				start -= moverDist.x;
				end -= moverDist.x;
			}
			else
			{
				start -= moverDist.y;
				end -= moverDist.y;
			}


			// The sign is +1 for RightOrTop and -1 otherwise, negated for vertical; it later
			// scales the offset distance.
			double distSign = placement == BoxPlacementType.RightOrTop ? 1 : -1;

			if (orientation == Orientation.Vertical)
			{
				distSign = -distSign;
			}


			Vect2 startP;
			// LeftOrBottom starts at the minimum corner; any placement other than the two handled
			// values throws.
			if (placement == BoxPlacementType.LeftOrBottom)
			{
				startP = box.Min;
			}
			else if (placement == BoxPlacementType.RightOrTop)
			{
				// Horizontal dimensions sit on the box's top edge and vertical ones on its right
				// edge.
				startP = orientation == Orientation.Horizontal ? new Vect2(box.Min.x, box.Max.y) : new Vect2(box.Max.x, box.Min.y);
			}
			else
			{
				throw new Exception("ARRRRRRRRR");
			}
			var dir = orientation == Orientation.Horizontal ? Vect2.UnitX : Vect2.UnitY;
			Vect2 s = startP + (start * dir);
			Vect2 e = startP + (end * dir);

			return CreateDimensionVisual(parameters, s, e, distSign, showArrow);
		}

		public VisualDimension CreateDimensionVisual(XDimensionViewParameters parameters, Vect2 start, Vect2 end, double distanceMul, bool showArrow = true)
		{
			return CreateDimensionVisual(parameters, new LineSegment2(start, end), distanceMul, showArrow);
		}

		public VisualDimension CreateDimensionVisual(XDimensionViewParameters parameters, LineSegment2 destination, double distanceMul, bool showArrow = true)
		{
			// Moves the measured segment sideways by Distance times the sign before the dimension
			// is built.
			LineSegment2 main = destination.Offseted(parameters.Distance * distanceMul);
			// The measured value is scaled by the reciprocal of World2MeasurementUnitScale and
			// formatted with the string from CreateRoundingFormatString(0).
			return Drawing.Factory.GetVisualDimension(ViewManager.DrawingLayer, CurrentPriority, null, Matrix3x3.Identity, CurrentResource, main.Start, main.End,
							showArrow ? VisualDimension.EndingTypes.Line : VisualDimension.EndingTypes.None,
							parameters.TextOffset,
							parameters.TextSize,
							parameters.ArrowSize,
							parameters.ArrowAngle,
							1.0 / Configuration.World2MeasurementUnitScale, "",
							Configuration.CreateRoundingFormatString(0),
							ViewManager.Device,
							true);
		}

		#endregion
	}

	public abstract class GridObjectView<TGridObject> : GridObjectView where TGridObject : GridObject
	{
		protected internal new TGridObject GridObject
		{
			get
			{
				// The cast throws InvalidCastException if the element is not a TGridObject.
				return (TGridObject)base.GridObject;
			}
		}
	}
}
