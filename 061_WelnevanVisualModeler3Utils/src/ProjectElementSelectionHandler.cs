/*
 * Filters and translates scene-node selections into project-element selections. A node is
 * selectable when the type bits of its view meet a 64-bit view filter. That filter is either given
 * directly or built lazily from the view types the view registry reports for the handled element
 * types. When the selection changes, the selected visuals are mapped to their elements and cached,
 * and ModifySelection lets subclasses expand a picked element into several elements whose views
 * are mapped back to visuals. RecreateSelectionVisuals works the other way, choosing a 3D view for
 * each cached element. The generic subclass narrows these hooks to a single element type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.DebugUtils;
using Welnevan.Utils;

namespace Welnevan.VisualModeler3.Utils
{
   public class ProjectElementSelectionHandler : ObjectSelectionTool.SelectionHandler
   {
      private readonly Type[] _projectElementTypes;
      /// <summary>
      /// Used only when no constructor supplied a filter. It ORs together the used view types of
      /// each handled element type. For example, 0b0010 and 0b1000 give 0b1010. A result of zero
      /// throws. This path needs _viewContext, which only the type-list constructor sets.
      /// </summary>
      protected ulong ViewFilter
      {
         get
         {
            if (_viewFilter == null)
            {
               Expect.ShouldNotBeNull(_viewContext, "");
               _viewFilter = _projectElementTypes.Aggregate(0ul, (f, pt) => Convert.ToUInt64(_viewContext.ViewRegistry.GetUsedViewTypes(pt)) | f);
               if (_viewFilter.Value == 0ul)
               {
                  throw new Exception("Failed to extract correct ViewFilter for a ProjectElementSelectionHandler!");
               }
            }
            return _viewFilter.Value;
         }
      }
      /// <summary>
      /// Null until computed; the Enum and Flags64 constructors set it at once.
      /// </summary>
      private ulong? _viewFilter;
      private readonly IViewContext _viewContext;
      
      public IEnumerable<ProjectElement> SelectedProjectElements
      {
         get { return _selectedProjectElements; }
      }
      /// <summary>
      /// Starts empty so SelectedProjectElements is never null before the first selection change.
      /// </summary>
      private ProjectElement[] _selectedProjectElements = new ProjectElement[0];


      /// <summary>
      /// The enum is converted to its numeric value. _projectElementTypes stays null here, so the
      /// ManagesProjectElementType checks are usable only with the type-list constructor.
      /// </summary>
      public ProjectElementSelectionHandler(Enum viewFilter)
      {
         _viewFilter = Convert.ToUInt64(viewFilter);
      }

      public ProjectElementSelectionHandler(Flags64 viewFilter)
      {
         _viewFilter = (ulong) viewFilter;
      }

      public ProjectElementSelectionHandler(IViewContext viewContext, params Type[] projectElementTypes)
      {
         _viewContext = viewContext;
         _projectElementTypes = projectElementTypes;
      }

      /// <summary>
      /// Matches exact types only, so a subclass of a listed type is not counted as handled.
      /// </summary>
      protected bool ManagesProjectElementType(Type type)
      {
         return _projectElementTypes.Contains(type);
      }

      protected bool ManagesProjectElementType<T>() where T : ProjectElement
      {
         return ManagesProjectElementType(typeof (T));
      }

      protected bool ManagesProjectElementType(ProjectElement element)
      {
         return ManagesProjectElementType(element.GetType());
      }

      protected virtual bool IsMemberOfCurrentLassoMode(ISelectionGroup selectionGroup)
      {
         return false;
      }

      /// <summary>
      /// A node without a view is rejected. The view's type must share at least one bit with the
      /// filter: with a filter of 0b1010, a view of 0b0011 passes. The element-level overload then
      /// decides.
      /// </summary>
      protected internal override bool CanSelect(VisualNode node, bool multiselection, bool isLasso)
      {
         var view = ViewManager.GetView(node);
         if (view == null)
         {
            return false;
         }
         var type = view.TypeUL;
         return (ViewFilter & type) != 0ul && CanSelect(view.ProjectElement, multiselection, isLasso);
      }

      protected internal virtual bool CanSelect(ProjectElement projectElement, bool multiselection, bool isLasso)
      {
         return true;
      }

      /// <summary>
      /// Tests only the view type and reads the _viewFilter field rather than the lazily computed
      /// property.
      /// </summary>
      protected bool CheckView(VisualNode node)
      {
         var view = ViewManager.GetView(node);
         if (view == null)
         {
            return false;
         }
         var type = view.TypeUL;
         return (_viewFilter & type) != 0ul;
      }

      /// <summary>
      /// Nodes that map to no element are dropped. The result is snapshotted into an array.
      /// </summary>
      internal override void __PrepareSelectionChanged()
      {
         _selectedProjectElements = SelectedVisuals
            .Select(ViewManager.GetProjectElement)
            .Where(p => p != null)
            .ToArray();
      }

      /// <summary>
      /// For each element ModifySelection returns, the last view whose type bits all lie inside the
      /// filter is chosen. This is stricter than the CanSelect test: with a filter of 0b1010, a
      /// view of 0b0011 is skipped. Last throws if no view qualifies. Each chosen view is cast to
      /// IView3D to reach its visual.
      /// </summary>
      protected internal override IEnumerable<VisualNode> ModifySelection(VisualNode selectedNode, out bool clearPreviousSelection)
      {
         var pe = ViewManager.GetProjectElement(selectedNode);
         return ModifySelection(pe, out clearPreviousSelection)
            .Select(pe2 => pe2.Views.Last(view => (_viewFilter & view.TypeUL) == view.TypeUL))
            .Select(view => ((IView3D)view).VisualObject);
      }

      /// <summary>
      /// The default keeps the picked element alone and leaves the previous selection in place.
      /// </summary>
      protected virtual IEnumerable<ProjectElement> ModifySelection(ProjectElement selectedElement, out bool clearPreviousSelection)
      {
         clearPreviousSelection = false;
         return Enumerable.Repeat(selectedElement, 1);
      }

      /// <summary>
      /// Replaces the cache. When asked, each element is first expanded through ModifySelection and
      /// the clear flags are discarded. Visuals are rebuilt only on request.
      /// </summary>
      protected internal void UpdateSelection(IEnumerable<ProjectElement> selectedElements, bool recreateVisuals = false, bool shouldInvokeModifySelection = false)
      {

             _selectedProjectElements = shouldInvokeModifySelection
                                                       ? GetAllSelectedElementsFromSelectionGroups(
                                                          selectedElements)
                                                       : selectedElements.ToArray();

             if (recreateVisuals)
             {
                 this.RecreateSelectionVisuals();
             }

      }

      private ProjectElement[] GetAllSelectedElementsFromSelectionGroups(
          IEnumerable<ProjectElement> selectionGroups)
      {
          var selectedElements = Enumerable.Empty<ProjectElement>().ToList();
          foreach (ProjectElement selectionGroup in selectionGroups)
          {
              bool clearPreviousSelection;
              selectedElements.AddRange(ModifySelection(selectionGroup, out clearPreviousSelection));
          }
          return selectedElements.ToArray();
      }

      /// <summary>
      /// For each cached element this prefers a 3D view whose visual is already selected. Otherwise
      /// it takes the first 3D view whose type bits lie inside ViewFilter, and First throws if
      /// there is none.
      /// </summary>
      public override void RecreateSelectionVisuals()
      {
         base.UpdateSelection(_selectedProjectElements.Select(
             element =>
             (element.Views.OfType<IView3D>().FirstOrDefault(v => SelectedVisuals.Contains(v.VisualObject)) ??
             element.Views.OfType<IView3D>().First(v => v.TypeUL == (v.TypeUL & ViewFilter))).VisualObject),
             InvokeSelectionChanged.InvokeThisHandler,
             true); // this should not executed if event listener of SelectionChanged are to be invoked 
      }
   }

   public class ProjectElementSelectionHandler<TProjectElement> : ProjectElementSelectionHandler where TProjectElement : ProjectElement
   {
      public new IEnumerable<TProjectElement> SelectedProjectElements
      {
         // Each cached element is cast, so an element of another type, possible through
         // UpdateSelection, throws InvalidCastException.
         get { return base.SelectedProjectElements.Select(p => (TProjectElement)p); }
      }

      public ProjectElementSelectionHandler(IViewContext viewContext) : base(viewContext, typeof(TProjectElement))
      {
      }

      public ProjectElementSelectionHandler(Enum viewFilter) : base(viewFilter)
      {
      }

      public ProjectElementSelectionHandler(Flags64 viewFilter) : base(viewFilter)
      {
      }

      protected virtual IEnumerable<TProjectElement> ModifySelection(TProjectElement selectedElement, out bool clearPreviousSelection)
      {
         clearPreviousSelection = false;
         return Enumerable.Repeat(selectedElement, 1);
      }

      /// <summary>
      /// The cast to TProjectElement throws for elements of other types, so CanSelect's type check
      /// must have admitted the element.
      /// </summary>
      protected override IEnumerable<ProjectElement> ModifySelection(ProjectElement selectedElement, out bool clearPreviousSelection)
      {
         return ModifySelection((TProjectElement)selectedElement, out clearPreviousSelection);
      }

      /// <summary>
      /// Elements of other types are rejected before the typed hook runs, and the isLasso flag is
      /// not passed on.
      /// </summary>
      protected internal override bool CanSelect(ProjectElement projectElement, bool multiselection, bool isLasso)
      {
         if (!(projectElement is TProjectElement))
         {
            return false;
         }

         return CanSelect((TProjectElement)projectElement, multiselection);
      }

      protected virtual bool CanSelect(TProjectElement projectElement, bool multiselection)
      {
         return true;
      }
   }
}
