/*
 * Connects a grid polygon group to a drawing database and device. It keeps every grid object view,
 * maps their drawing elements back to views for picking, and tracks which view types are visible
 * or in the foreground. The constructor stores the manager in the shared view context under a key
 * built from the group, so GetViewManager can find it later from the group alone. A feedback mode
 * saves the visible-view mask and restores it afterwards. ViewSettings holds per-state drawing
 * settings (normal, dimension, background, selection, hover) with chainable setters, and its
 * generic subclass returns the derived type from those setters.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;

using Welnevan.AppFwExt;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.Geometry;
using Welnevan.GridManager.CalculatedObjects;
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.GridManager.Configuration;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.ViewManagement.Views;

using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;

#endregion

namespace Welnevan.GridManager.ViewManagement
{
    public class ViewManager
    {
        #region Public Properties

        public VisualDrawingDevice Device { get;}

        public VisualDrawingDatabase Drawing { get; }

        public GridPolygonGroup GpGroup { get; }

        public ViewConfiguration Configuration { get; }

        public IViewContext ViewContext { get; }

        /// <summary>
        /// Id of the layer created in the constructor; DeactivateViews removes it and ActivateViews
        /// creates it again under the same id, so the value stays valid across both calls.
        /// </summary>
        public Guid DrawingLayer { get; }

        /// <summary>
        /// Applied with a bitwise AND in the VisibleViews and ForegroundViews getters. Clearing a
        /// bit here hides that view type from both without losing the stored masks.
        /// </summary>
        public GMViewTypes GlobalViewMask { get; set; }

        private static string GetInstanceKey(GridPolygonGroup gpGroup)
        {
            // The key depends only on the group's hash code, so the same group gives the same key
            // while its hash code stays the same.
            return ("GPGroup_" + gpGroup.GetHashCode());
        }

        #endregion

        #region Public Constructors

        /// <summary>
        /// Uses a new BasicViewContext, so this manager does not share context data or a view
        /// registry with other managers.
        /// </summary>
        public ViewManager(
            GridPolygonGroup gpGroup, 
            VisualDrawingDatabase drawing,
            VisualDrawingDevice device, 
            ViewConfiguration viewConfiguration)
            : this(
            new BasicViewContext(),
            gpGroup, 
            viewConfiguration,
            drawing, 
            device)
        {
        }

        /// <summary>
        /// Uses ViewConfiguration.Default for the configuration.
        /// </summary>
        public ViewManager(
            IViewContext viewContext, 
            GridPolygonGroup gpGroup, 
            VisualDrawingDatabase drawing,
            VisualDrawingDevice device)
            : this(
            viewContext, 
            gpGroup, 
            ViewConfiguration.Default, 
            drawing, 
            device)
        {
        }

        public ViewManager(
            IViewContext viewContext, 
            GridPolygonGroup gpGroup,
            ViewConfiguration viewConfiguration,
            VisualDrawingDatabase drawing,
            VisualDrawingDevice device)
        {
            // GpGroup is assigned before VisibleViews is set below, because the VisibleViews
            // setter runs ModifyVisibleViews, which can call GpGroup.InvalidateViews.
            GpGroup = gpGroup;
            ViewContext = viewContext;
            GpGroup.ViewContext = ViewContext;
            var instanceKey = GetInstanceKey(gpGroup);
            // Registering under the instance key lets the static GetViewManager look this manager
            // up through gpGroup.ViewContext, which is set on the line above.
            ViewContext.Data[instanceKey] = this;

            Drawing = drawing;
            Device = device;
            this.Configuration = viewConfiguration;

            DrawingLayer = Drawing.CreateEmptyLayer();
            // GlobalViewMask must be set before VisibleViews. The setter computes the foreground
            // through the masked VisibleViews getter, and a zero mask would leave the foreground
            // empty.
            this.GlobalViewMask = GMViewTypes.All;
            this.VisibleViews = GMViewTypes.All;
        }

        #endregion

        #region Public Properties

        public GMViewTypes VisibleViews
        {
            // The getter masks with GlobalViewMask, which the constructor sets to all view types,
            // so only the view types a caller leaves in the mask are reported.
            get { return this._visibleViews & this.GlobalViewMask; }

            set {
                // Order matters: _visibleViews is stored first, because GetCurrentForegroundViews
                // reads it back through the VisibleViews getter.
                _visibleViews = ModifyVisibleViews(value, feedback: false);
                _foregroundViews = GetCurrentForegroundViews(feedback: false);
            }
        }

        public GMViewTypes ForegroundViews
        {
            // Holds the visible views after GetCurrentForegroundViews has removed those pushed to
            // the background, with GlobalViewMask applied.
            get { return this._foregroundViews & this.GlobalViewMask; }
        }

        #endregion

        #region Feedback Protocol

        public bool IsFeedback { get; private set; }

        public void BeginFeedback(GMViewTypes enabledViews)
        {
            // A second BeginFeedback without EndFeedback is ignored, so the saved mask is not
            // overwritten by the feedback mask.
            if (this.IsFeedback)
                return;

            // Saves the unmasked field, not the VisibleViews getter, so EndFeedback restores the
            // mask exactly as it was before GlobalViewMask is applied.
            this._nonfeedbackViewsMemento = this._visibleViews;

            this._visibleViews = ModifyVisibleViews(enabledViews, feedback: true);
            this._foregroundViews = GetCurrentForegroundViews(feedback: true);

            this.IsFeedback = true;
        }

        public void EndFeedback()
        {
            if (this.IsFeedback)
            {
                // IsFeedback is cleared first. The VisibleViews setter then reapplies the saved
                // mask through ModifyVisibleViews with feedback false, which adds the dependent
                // dimension types back.
                this.IsFeedback = false;
                this.VisibleViews = this._nonfeedbackViewsMemento;
            }
        }

        #endregion

        /// <summary>
        /// Returns the requested mask with the types it depends on added. PolygonShape and
        /// ExternConnections are added in every case. Outside feedback, for example,
        /// SegmentCenterLines alone becomes SegmentCenterLines, PolygonShape, ExternConnections,
        /// NetComponents and Dims2CenterLines.
        /// </summary>
        protected virtual GMViewTypes ModifyVisibleViews(
            GMViewTypes views, bool feedback)
        {
            views |= (GMViewTypes.PolygonShape | GMViewTypes.ExternConnections);

            if (!feedback)
            {
                if (views.HasAny(GMViewTypes.SegmentCenterLines))
                    views |= (GMViewTypes.NetComponents | GMViewTypes.Dims2CenterLines);

                if (views.HasAny(GMViewTypes.SegmentProfiles))
                    views |= GMViewTypes.Dims2Profiles;

                // HasAll on the combined flag is true only when both center lines and profiles are
                // present. So infill dimensions are added when infills are shown with at most one
                // of the two segment views.
                if (views.HasAny(GMViewTypes.Infills) &&
                    !views.HasAll(GMViewTypes.SegmentCenterLines | GMViewTypes.SegmentProfiles))
                {
                    views |= GMViewTypes.Dims2Infills;
                    // Runs each time this branch is taken, including every VisibleViews assignment
                    // that meets the condition.
                    GpGroup.InvalidateViews(GMViewTypes.Dims2Infills, true);
                }
            }

            return views;
        }

        /// <summary>
        /// Starts from the masked visible views. When segment profiles are visible, center lines
        /// and net component handles are dropped, so SetForegroundExclusive leaves those views in
        /// the background behind the profiles.
        /// </summary>
        protected virtual GMViewTypes GetCurrentForegroundViews(bool feedback)
        {
            var views = this.VisibleViews;

            if (views.HasAll(GMViewTypes.SegmentProfiles))
                views &= ~(GMViewTypes.SegmentCenterLines | GMViewTypes.NetComponents);

            return views;
        }

        /// <summary>
        /// Returns null when the group has no view context, or when the entry stored under its key
        /// is not a ViewManager.
        /// </summary>
        public static ViewManager GetViewManager(GridPolygonGroup gpGroup)
        {
            var viewContext = gpGroup.ViewContext;

            if (viewContext == null)
                return null;

            var instanceKey = GetInstanceKey(gpGroup);

            return (viewContext.Data[instanceKey] as ViewManager);
        }

        /// <summary>
        /// _views holds every view added through Add. _elements2Views maps each drawing element
        /// back to its view, so a picked element can be resolved to a view.
        /// </summary>
        private readonly HashSet<GridObjectView> _views = new HashSet<GridObjectView>();
        private readonly Dictionary<VisualDrawingElement, GridObjectView> _elements2Views = new Dictionary<VisualDrawingElement,GridObjectView>();

        internal void Add(GridObjectView view)
        {
            // Also puts the view's elements into the drawing. If an element is already mapped, the
            // map entry is overwritten by this view.
            _views.Add(view);
            Drawing.AddElements(view.DrawingElements);
            foreach (var element in view.DrawingElements)
                _elements2Views[element] = view;
        }

        internal void Remove(GridObjectView view)
        {
            // Removes the elements from the drawing, then from the element map, then drops the
            // view, undoing each step of Add.
            foreach (var element in view.DrawingElements)
                Drawing.RemoveElement(element);
            foreach (var element in view.DrawingElements)
                _elements2Views.Remove(element);
            _views.Remove(view);
        }

        internal int GetPriority(GridObject obj)
        {
            return 0;
        }

        #region Public Methods
        /// <summary>
        /// The pair is registered only when condition is true.
        /// </summary>
        public void RegisterView<TGridObject, TGridObjectView>(bool condition = true)
            where TGridObject : GridObject 
            where TGridObjectView : GridObjectView
        {
            if (condition)
                ViewContext.ViewRegistry.Register<TGridObject, TGridObjectView>();
        }

        /// <summary>
        /// Registers a view class for each grid object type whose flags appear in viewFilter. The
        /// first five need any matching flag. The dimension and extern connection views need all of
        /// their flags, so a filter holding only some dimension flags skips XDimensionView.
        /// </summary>
        public virtual void RegisterViews(GMViewTypes viewFilter = GMViewTypes.All)
        {
            RegisterView<StraightSegment, StraightSegmentCenterLineView>(viewFilter.HasAny(GMViewTypes.SegmentCenterLines));
            RegisterView<StraightSegment, StraightSegmentProfileView>(viewFilter.HasAny(GMViewTypes.SegmentProfiles));
            RegisterView<PolygonShape, PolygonShapeView>(viewFilter.HasAny(GMViewTypes.PolygonShape));
            RegisterView<GridPolygonInfill, InfillView>(viewFilter.HasAny(GMViewTypes.Infills));
            RegisterView<NetComponentHandle, NCHandleView>(viewFilter.HasAny(GMViewTypes.NetComponents));

            RegisterView<NCBoundXDimension, XDimensionView>(viewFilter.HasAll(GMViewTypes.AllDims));
            RegisterView<ExternConnection, ExternConnectionView>(viewFilter.HasAll(GMViewTypes.ExternConnections));
        }

        public void EndViewRegistration()
        {
            // Forwards to the registry of this manager's view context; the RegisterView calls
            // above go to the same registry.
            ViewContext.ViewRegistry.EndViewRegistration();
        }

        public GridObjectView PickObjectView(Vect2 screenPosition, GMEntities entityFilter = GMEntities.All,
            GMViewTypes viewFilter = GMViewTypes.All, bool skipBackgroundStateObjects = true)
        {
            // Picks only visible elements at the screen position. EnumerateViews then filters the
            // hits, and FirstOrDefault gives null when none passes.
            var hitz = Drawing.PickVisible(screenPosition, Device);

            return EnumerateViews(hitz, entityFilter, viewFilter, skipBackgroundStateObjects).FirstOrDefault();
        }

        public IEnumerable<GridObjectView> PickObjectViews(Rectangle rectangle, GMEntities entityFilter = GMEntities.All, 
            GMViewTypes viewFilter = GMViewTypes.All, bool skipBackgroundStateObjects = true)
        {
            // The drawing pick runs at once, but the filtering in EnumerateViews runs only when
            // the result is enumerated. View state changes made in between affect which views come
            // back.
            var hitz = Drawing.PickVisible(rectangle, false, this.Device);

            return EnumerateViews(hitz, entityFilter, viewFilter, skipBackgroundStateObjects);
        }

        public GridObject PickObject(Vect2 screenPosition, GMEntities entityFilter = GMEntities.All, 
            GMViewTypes viewFilter = GMViewTypes.All, bool skipBackgroundStateObjects = true)
        {
            var gpView = this.PickObjectView(
                screenPosition, entityFilter, viewFilter, skipBackgroundStateObjects);

            if (gpView == null)
                return null;

            return gpView.GridObject;
        }

        public IEnumerable<GridObject> PickObjects(Rectangle rect, GMEntities entityFilter = GMEntities.All,
            GMViewTypes viewFilter = GMViewTypes.All, bool skipBackgroundStateObjects = true)
        {
            var views = this.PickObjectViews(rect, entityFilter,
                viewFilter, skipBackgroundStateObjects);

            // Distinct is needed because several views of one object, such as its center line and
            // profile, can be hit in the same rectangle.
            return views.Select(v => v.GridObject).Distinct();
        }

        private IEnumerable<GridObjectView> EnumerateViews(IEnumerable<Hit> hitz, GMEntities entityFilter, GMViewTypes viewFilter, bool skipBackgroundStateObjects)
        {
            // Hits are walked in reverse of the order PickVisible returns them, so the last
            // reported hit is checked first and wins in PickObjectView.
            foreach (var hit in hitz.Reverse())
            {
                GridObjectView gpView = null;

                // Only the hit's Top element is looked up. Hits whose top element is not in the
                // element map, because it was not added through Add, are skipped.
                if (!_elements2Views.TryGetValue(hit.Top, out gpView))
                    continue;

                if ((gpView.ProfiledType & viewFilter) == 0)
                    continue;

                if ((gpView.GridObject.EntityType & entityFilter) == 0)
                    continue;

                // Background views are skipped only when the caller asks for it; pass false to
                // pick them as well.
                if (gpView.IsBackground && skipBackgroundStateObjects)
                    continue;

                yield return gpView;
            }
        }

        public void ToggleSelection(GridObject obj, GMViewTypes viewFilter = GMViewTypes.All)
        {
            // The new state is the inverse of the object's own IsSelected, not of any view's flag.
            this.Select(obj, !obj.IsSelected, viewFilter);
        }

        public void Select(GridObject obj, bool selected, 
            GMViewTypes viewFilter = GMViewTypes.All, bool changeObjectSelection = true)
        {
            // With changeObjectSelection false, only the view highlight changes and the object's
            // IsSelected is left as it is.
            if(changeObjectSelection)
                obj.IsSelected = selected;

            foreach (var v in obj.Views.OfType<GridObjectView>().Where(v => v.ProfiledType.HasAny(viewFilter)))
                v.IsSelected = selected;
        }

        public void Hover(GridObject obj, bool hovered, GMViewTypes viewFilter = GMViewTypes.All)
        {
            foreach (var v in obj.Views.OfType<GridObjectView>().Where(v => v.ProfiledType.HasAny(viewFilter)))
                v.IsHovered = hovered;
        }

        public void HoverAll(GMEntities entityFilter, bool hovered, GMViewTypes viewFilter = GMViewTypes.All)
        {
            foreach (var v in this.GetViews(viewFilter, entityFilter))
            {
                v.IsHovered = hovered;
            }
        }

        /// <summary>
        /// Returns true only when changeObjectSelection is true and at least one matching object's
        /// IsSelected actually changed. View flags are set in every case. An object with several
        /// matching views is visited once per view, but only its first visit can report a change.
        /// </summary>
        public bool SelectAll(GMEntities entityFilter, bool selected, 
            GMViewTypes viewFilter = GMViewTypes.All, 
            bool changeObjectSelection = true)
        {
            bool selectionChanged = false;

            foreach (var v in this.GetViews(viewFilter, entityFilter))
            {
                if (changeObjectSelection)
                {
                    if (v.GridObject.IsSelected != selected)
                        selectionChanged = true;

                    v.GridObject.IsSelected = selected;
                }
                v.IsSelected = selected;
            }

            return selectionChanged;
        }

        /// <summary>
        /// Lazy query over _views: it must be enumerated before Add or Remove runs, because
        /// changing the HashSet during enumeration throws InvalidOperationException.
        /// </summary>
        public IEnumerable<GridObjectView> GetViews(GMViewTypes viewFilter, 
            GMEntities entityFilter = GMEntities.All)
        {
            return this._views.Where(view =>
                view.ProfiledType.HasAny(viewFilter) && 
                view.GridObject.EntityType.HasAny(entityFilter));
        }

        /// <summary>
        /// Sets the flag on every view of the matching view types, whatever the entity type.
        /// </summary>
        public void SetBackground(GMViewTypes viewFilter, bool background)
        {
            foreach (var v in GetViews(viewFilter, GMEntities.All))
            {
                v.IsBackground = background;
            }
        }

        public void SetVisibility(GMViewTypes viewFilter, bool visible)
        {
            foreach (var v in GetViews(viewFilter, GMEntities.All))
            {
                v.IsVisible = visible;
            }
        }

        /// <summary>
        /// Returns null when nothing is picked or when the picked object is not a Segment.
        /// </summary>
        public SegmentChain PickSegmentChain(Vect2 screenPosition, GMEntities segmentType = GMEntities.Segments)
        {
            var obj = PickObject(screenPosition, 
                segmentType, GMViewTypes.All, true) as Segment;

            return obj?.Chain;
        }
        /// <summary>
        /// _visibleViews and _foregroundViews are stored without GlobalViewMask.
        /// _nonfeedbackViewsMemento holds _visibleViews from before BeginFeedback.
        /// </summary>
        private GMViewTypes _visibleViews;
        private GMViewTypes _foregroundViews;
        private GMViewTypes _nonfeedbackViewsMemento;

        public void UpdateViews(bool setConfiguredVisibilities = true)
        {
            // The group update and the visibility and foreground passes run between BeginOperation
            // and EndOperation on the drawing.
            this.Drawing.BeginOperation();

            this.GpGroup.UpdateViews();

            if (setConfiguredVisibilities)
            {
                // Rebuilds each view's visibility and background flags from the stored masks after
                // the group has updated its views.
                this.SetVisibleExclusive(this.VisibleViews);

                this.SetForegroundExclusive(this.ForegroundViews, GMEntities.All);
            }

            this.Drawing.EndOperation();
        }

        #endregion

        /// <summary>
        /// Unlike the overload taking view types, this one passes the change to each matching grid
        /// object's SetVisibility, together with the view filter, instead of setting view flags
        /// directly.
        /// </summary>
        public void SetVisibility(GMEntities entityFilter, bool visible, 
            GMViewTypes viewFilter = GMViewTypes.All)
        {
            foreach(var obj in GpGroup.GetObjects(entityFilter))
                obj.SetVisibility(visible, viewFilter);
        }
        
        /// <summary>
        /// Each view is visible only if its object is visible, its view type is in viewFilter and
        /// InactiveHidden is not set. Every other view is hidden, not left as it was.
        /// </summary>
        private void SetVisibleExclusive(GMViewTypes viewFilter)
        {
            foreach (var view in this._views)
                view.IsVisible = view.GridObject.IsVisible && viewFilter.HasAny(view.ProfiledType) 
                    && !view.InactiveHidden;
        }

        private void SetForegroundExclusive(GMViewTypes viewFilter, GMEntities entityFilter = GMEntities.All)
        {
            // Every view is put in the background first, then the matching ones are brought
            // forward. Swapping the two loops would leave all views in the background.
            foreach (var view in GetViews(GMViewTypes.All, GMEntities.All))
                view.IsBackground = true;
            foreach (var view in GetViews(viewFilter, entityFilter))
                view.IsBackground = false;
        }

        /// <summary>
        /// Infill dimensions go LeftOrBottom while profiles are visible and RightOrTop otherwise.
        /// Center-line and profile dimensions have fixed sides, and any other target throws
        /// NotImplementedException.
        /// </summary>
        public BoxPlacementType GetDimensionPlacementType(XDimensionTargets target)
        {
            switch (target)
            {
                case XDimensionTargets.Infills:
                    return this.VisibleViews.HasAny(GMViewTypes.SegmentProfiles) ? 
                        BoxPlacementType.LeftOrBottom : BoxPlacementType.RightOrTop;
                case XDimensionTargets.CenterLines:
                    return BoxPlacementType.LeftOrBottom;
                case XDimensionTargets.Profiles:
                    return BoxPlacementType.RightOrTop;
                default:
                    throw new NotImplementedException();
            }
        }

        public void DeactivateViews() 
        {
            // The group deactivates its views before the layer is cleared and removed.
            GpGroup.DeactivateViews();

            this.Drawing.ClearLayer(DrawingLayer);
            this.Drawing.RemoveLayer(DrawingLayer);
        }

        public void ActivateViews() 
        {
            // Recreates the layer under the same id only if it is missing, so calling this without
            // DeactivateViews first does not add a second layer.
            if(!this.Drawing.ContainsLayer(DrawingLayer))
                this.Drawing.CreateEmptyLayer(DrawingLayer);

            GpGroup.ActivateViews();
        }
    }

    /// <summary>
    /// Drawing settings for each display state of a view. All setters return the instance, so calls
    /// can be chained.
    /// </summary>
    public class ViewSettings
    {
        public ViewSubsettings NormalStateSettings { get; set; }
        public ViewSubsettings DimensionNormalStateSettings { get; set; }
        public ViewSubsettings BackgroundStateSettings { get; set; }
        public ViewSubsettings SelectionSettings { get; set; }
        public ViewSubsettings HoverSettings { get; set; }

        /// <summary>
        /// Leaves every subsettings property null. They must be assigned before any SetX call,
        /// which would otherwise dereference null.
        /// </summary>
        public ViewSettings()
        {
        }
        public ViewSettings(Vect4 lineColor, 
            Vect4? fillColor = null, 
            int priority = 0, 
            bool dashedLine = false, 
            int lineWidth = 1, 
            double? alpha = null, 
            string fontName = null, 
            double? fontSize = null, 
            bool? italicFont = null, 
            bool? boldFont = null)
        {
            // The object initializer sets line, fill, width, priority and dash. The Modify call
            // passes null for those and applies alpha and the font values; its result is what gets
            // stored.
            this.NormalStateSettings = new ViewSubsettings()
            {
                LineColor = lineColor,
                FillColor = fillColor,
                LineWidth = lineWidth,
                Priority = priority,
                DashedLine = dashedLine,
            }.Modify(null, null, null, null, null, alpha, fontName, 
                fontSize, italicFont, boldFont);

            // Background, selection and hover settings start from Clone() of the normal settings
            // and are changed later through the matching SetX calls.
            this.BackgroundStateSettings = NormalStateSettings.Clone();
            this.SelectionSettings = NormalStateSettings.Clone();
            this.HoverSettings = NormalStateSettings.Clone();

            this.DimensionNormalStateSettings = this.NormalStateSettings.Clone();
            // Dimension settings take their fill from their own line color and set alpha to 1.0.
            // The other values come unchanged from the clone of the normal settings.
            this.DimensionNormalStateSettings.Modify(
                lineColor: null,
                fillColor: DimensionNormalStateSettings.LineColor,
                priority: null,
                dashedLine: null,
                lineWidth: null,
                alpha: 1.0, 
                fontName: null, 
                fontSize: null, 
                italicFont: null, 
                boldFont: null);
        }

        /// <summary>
        /// Null arguments are passed on to Modify; only the values given are meant to change the
        /// normal-state settings.
        /// </summary>
        public ViewSettings SetNormal(
            Vect4? lineColor = null,
            Vect4? fillColor = null,
            int? priority = null,
            bool? dashedLine = null,
            int? lineWidth = null,
            double? alpha = null,
            string fontName = null,
            double? fontSize = null,
            bool? italicFont = null,
            bool? boldFont = null)
        {
            this.NormalStateSettings.Modify(lineColor, fillColor, priority, 
                dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);

            return this;
        }

        public ViewSettings SetBackground(
            Vect4? lineColor = null,
            Vect4? fillColor = null,
            int? priority = null,
            bool? dashedLine = null,
            int? lineWidth = null,
            double? alpha = null,
            string fontName = null,
            double? fontSize = null,
            bool? italicFont = null,
            bool? boldFont = null)
        {
            this.BackgroundStateSettings.Modify(lineColor, fillColor, priority,
                dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
            return this;
        }

        public ViewSettings SetSelection(
            Vect4? lineColor = null,
            Vect4? fillColor = null,
            int? priority = null,
            bool? dashedLine = null,
            int? lineWidth = null,
            double? alpha = null,
            string fontName = null,
            double? fontSize = null,
            bool? italicFont = null,
            bool? boldFont = null)
        {
            this.SelectionSettings.Modify(lineColor, fillColor, priority,
                dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
            return this;
        }

        public ViewSettings SetHover(
            Vect4? lineColor = null,
            Vect4? fillColor = null,
            int? priority = null,
            bool? dashedLine = null,
            int? lineWidth = null,
            double? alpha = null,
            string fontName = null,
            double? fontSize = null,
            bool? italicFont = null,
            bool? boldFont = null)
        {
            this.HoverSettings.Modify(lineColor, fillColor, priority,
                dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
            return this;
        }

        public ViewSettings SetDimension(
            Vect4? lineColor = null,
            Vect4? fillColor = null,
            int? priority = null,
            bool? dashedLine = null,
            int? lineWidth = null,
            double? alpha = null,
            string fontName = null,
            double? fontSize = null,
            bool? italicFont = null,
            bool? boldFont = null)
        {
            this.DimensionNormalStateSettings.Modify(lineColor, fillColor, priority,
                dashedLine, lineWidth, alpha, fontName, fontSize, italicFont, boldFont);
            return this;
        }
    }
    /// <summary>
    /// Lets a derived settings class chain its own setters and keep its own type. TSelf must be the
    /// derived class itself, or the casts in the setters throw InvalidCastException.
    /// </summary>
    public abstract class ViewSettings<TSelf> : ViewSettings
        where TSelf : ViewSettings
    {
        public ViewSettings(
            Vect4 lineColor, 
            Vect4? fillColor = null, 
            int priority = 0, 
            bool dashedLine = false, 
            int lineWidth = 1, 
            double? alpha = null,
            string fontName = null, 
            double? fontSize = null, 
            bool? italicFont = null, 
            bool? boldFont = null) 
            : base(lineColor, fillColor, priority, dashedLine, 
            lineWidth, alpha, fontName, fontSize, italicFont, boldFont)
        {
        }

        /// <summary>
        /// Hides the base method with new, so it takes effect only when called through a reference
        /// typed as this class or a subclass. Called through a plain ViewSettings reference, the
        /// base version runs and returns ViewSettings.
        /// </summary>
        public new TSelf SetNormal(
            Vect4? lineColor = null,
            Vect4? fillColor = null,
            int? priority = null,
            bool? dashedLine = null,
            int? lineWidth = null,
            double? alpha = null,
            string fontName = null,
            double? fontSize = null,
            bool? italicFont = null,
            bool? boldFont = null)
        {
            // The base method returns this, so the cast succeeds whenever the instance is a TSelf.
            return ((TSelf)base.SetNormal(
                lineColor, fillColor, priority, dashedLine,
                lineWidth, alpha, fontName, fontSize, italicFont, boldFont));
        }

        public new TSelf SetBackground(
            Vect4? lineColor = null,
            Vect4? fillColor = null,
            int? priority = null,
            bool? dashedLine = null,
            int? lineWidth = null,
            double? alpha = null,
            string fontName = null,
            double? fontSize = null,
            bool? italicFont = null,
            bool? boldFont = null)
        {
            return ((TSelf)base.SetBackground(
                lineColor, fillColor, priority, dashedLine,
                lineWidth, alpha, fontName, fontSize, italicFont, boldFont));
        }

        public new TSelf SetSelection(
            Vect4? lineColor = null,
            Vect4? fillColor = null,
            int? priority = null,
            bool? dashedLine = null,
            int? lineWidth = null,
            double? alpha = null,
            string fontName = null,
            double? fontSize = null,
            bool? italicFont = null,
            bool? boldFont = null)
        {
            return ((TSelf)base.SetSelection(
                lineColor, fillColor, priority, dashedLine,
                lineWidth, alpha, fontName, fontSize, italicFont, boldFont));
        }
    }
}
