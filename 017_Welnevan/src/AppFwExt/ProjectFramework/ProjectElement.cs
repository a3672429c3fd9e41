/*
 * Tree node of a project model that owns its children and a lazily built set of views. Adding a
 * child sets its Parent and activates its views. Removing a child clears its Parent, deactivates
 * its views and, by default, parks it in a deleted list. A later recursive UpdateViews then lets
 * those views delete what they built before the list is cleared. Views come from the view
 * context's registry and are generated on first need. An element without its own context borrows
 * its parent's. Every view operation takes a 64-bit type filter, where a null enum filter means
 * all bits set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;

using Welnevan.ProductModeling;


namespace Welnevan.AppFwExt.ProjectFramework {
    public abstract class ProjectElement : CoreProjectElement, IDuplicatable, IProjectElement {

		#region data members

		/// <summary>
		/// Stays null until LazyInitViews finds a view context. After that it holds the registry's
		/// views, sorted by descending priority.
		/// </summary>
		[Skip]
		private ProjectElementView[] _views;

		/// <summary>
		/// May hold any ICoreProjectElement, but only ProjectElement children get a Parent, views,
		/// and a place in the deleted list.
		/// </summary>
		[WeakCollection("ProjectElement.Children", WeaknessMode.Weak)]
		private readonly List<ICoreProjectElement> _children;


		/// <summary>
		/// Removed children whose views still have to be told to delete on the next recursive
		/// UpdateViews. It stays null when MaintainDeletedChildrenCollection is false.
		/// </summary>
		[Skip]
		private readonly List<ProjectElement> _deletedChildren;

		[Skip]
		private IViewContext _viewContext;


		/// <summary>
		/// Bit mask given at construction, with all bits set (~0) unless an enum filter is passed
		/// in.
		/// </summary>
		internal ulong EnabledViewTypes {
			get;
		}

		#endregion data members

		[Ref("ProjectElement.Parent")]
		public ProjectElement Parent { get; private set; }

		/// <summary>
		/// We have to keep it for compatibility, not used anymore.
		/// </summary>
		[Obsolete("ProjectElement.Id has no sense at all. Use the object itself for equality comparsion and stuff like that!")]
		public Guid Id { get; }


		[Skip]
		private ProjectElementPath _cachedPath;
		
		[Skip]
		private ProjectElementPath _cacheDualdPath;



		/// <summary>
		/// When this returns true, each path is computed once on first access and then returned as
		/// is on every later call.
		/// </summary>
		protected virtual bool EnableProjectElementPathCaching {
			get {
				return false;
			}
		}

		public ProjectElementPath PathFromRoot {
			get {
				if ( EnableProjectElementPathCaching ) {
					return _cachedPath ?? ( _cachedPath = ProjectElementPath.FromRootTo( this, dual: false ) );
				} else {
					return ProjectElementPath.FromRootTo( this, dual: false );
				}
			}
		}

		public ProjectElementPath DualPathFromRoot {
			get {
                if ( EnableProjectElementPathCaching ) {
                    return _cacheDualdPath ?? ( _cacheDualdPath = ProjectElementPath.FromRootTo( this, dual: true ) );
                }
                else {
                    return ProjectElementPath.FromRootTo( this, dual: true );
                }
            }
		}

		/// <summary>
		/// By default the same as Parent. Derived classes may redirect it, and
		/// IndexingParentsUpToRoot follows this chain instead of Parent.
		/// </summary>
		public virtual ProjectElement IndexingParent {
			get {
				return Parent;
			}
		}

		protected ProjectElement() : this( viewContext: null ) { }
		protected ProjectElement( IViewContext viewContext ) : this( viewContext, ~0ul ) { }
		protected ProjectElement( IViewContext viewContext, Enum enabledViewTypes ) :
			this( viewContext, GetUint64Filter( enabledViewTypes ) ) { }
		/// <summary>
		/// All public construction paths end here. The deleted-children list is created only if the
		/// virtual flag allows it at this point.
		/// </summary>
		private ProjectElement( IViewContext viewContext, ulong enabledViewTypes ) {
			Id = Guid.NewGuid();
			_viewContext = viewContext;
			EnabledViewTypes = enabledViewTypes;

			_children = new List<ICoreProjectElement>();
			if ( MaintainDeletedChildrenCollection ) {
				_deletedChildren = new List<ProjectElement>();
			}
		}

		/// <summary>
		/// Read only once, in the base constructor, before any derived constructor body has run. An
		/// override should therefore return a constant.
		/// </summary>
		protected virtual bool MaintainDeletedChildrenCollection {
			get {
				return true;
			}
		}

		public IViewContext ViewContext {
			get {
				return _viewContext;
			}
			// The context can be set only once. Setting it also pushes it down, recursively
			// through the setter, to ProjectElement children that inherit contexts and have none
			// yet. Children with their own context keep it.
			set {
				if ( _viewContext != null ) {
					throw new Exception( "ViewContext has been already set for this object!" );
				}
				_viewContext = value;
				foreach( var child in _children.OfType<ProjectElement>() ) {
					if ( child.ViewContextInheritanceMode == ViewContextInheritanceMode.InheritViewContext && child.ViewContext == null ) {
						child.ViewContext = value;
					}
				}
			}
		}

		public override IEnumerable<ICoreProjectElement> Children {
			get {
				return _children;
			}
		}

		public override int ChildCount {
			get {
				return _children.Count;
			}
		}

		#region Freeze
		/// <summary>
		/// Shrinks the child list's capacity once no further adds or removes are allowed.
		/// </summary>
		protected override void FreezeImpl() {
			_children.TrimExcess();
		}
		#endregion // Freeze

		#region Iteration

		public IEnumerable<ProjectElement> ParentsUpToRoot {
			get {
				// Yields the nearest ancestor first and stops at the root. The element itself is
				// not included.
				for ( var parent = Parent; parent != null; parent = parent.Parent ) {
					yield return parent;
				}
			}
		}

		public IEnumerable<ProjectElement> IndexingParentsUpToRoot {
			get {
				for ( var parent = IndexingParent; parent != null; parent = parent.IndexingParent ) {
					yield return parent;
				}
			}
		}

		#endregion // Iteration

		#region ProjectElement level methods

		#region Children:
		/// <summary>
		/// Adds new children to the children collection.
		/// </summary>
		/// <param name="children">The children to be added.</param>
		public void AddChildren( params ICoreProjectElement[] children ) {
			AddChildren( (IEnumerable<ICoreProjectElement>)children );
		}

		public void AddChildren( IEnumerable<ICoreProjectElement> children ) {
			foreach ( var child in children ) {
				AddChild( child );
			}
		}

		/// <summary>
		/// Fails on a frozen element. Otherwise it goes through the same checks and view activation
		/// as AddChildUnchecked.
		/// </summary>
		public void AddChild( ICoreProjectElement child ) {
			this.CheckNotFrozen( "AddChild" );
			AddChildUnchecked( child );
		}
		/// <summary>
		/// Rejects a child that already has a parent, is this element's parent or grandparent, or
		/// is already in the list by reference.
		/// </summary>
		protected void AddChildUnchecked( ICoreProjectElement child ) {
			var projElChild = child as IProjectElement;
			if ( projElChild != null && projElChild.Parent != null ) {
				throw new Exception( "The given child ProjectElement already has a parent!" );
			}

			VerifyNotAncestor( child );

			for ( int i = 0;  i < _children.Count;  ++i ) {
				if ( object.ReferenceEquals( _children[i], child ) ) {
					throw new Exception( "Child element already added!" );
				}
			}
			_children.Add( child );

			var projChild = child as ProjectElement;
			if ( projChild != null ) {
				// A re-added child leaves the deleted list, so the next UpdateViews does not treat
				// it as removed.
				if ( _deletedChildren != null ) {
					RemoveElementFromCollection( _deletedChildren, projChild );
				}
				// Parent must be set before ActivateViews. LazyInitViews can then borrow the new
				// parent's view context when it generates the child's views.
				projChild.Parent = this;
				projChild.ActivateViews();
			}
		}

		/// <summary>
		/// Checks only two levels up: the parent and the grandparent.
		/// </summary>
		private void VerifyNotAncestor( ICoreProjectElement child ) {
			if ( object.ReferenceEquals( Parent, child ) || object.ReferenceEquals( Parent?.Parent, child ) ) {
				throw new InvalidOperationException( $"Can not add {this}-s ancestor as {child}!" );
			}
		}


		/// <summary>
		/// The special method for those situations, when we need to maintain hierarchical structure of children.
		/// </summary>
		/// <param name="child"></param>
		internal void AddChildInternal( ICoreProjectElement child ) {
			if ( child.GetType().Name == "NetComponent" ) {
				Debug.WriteLine( child );
			}
			// Unlike AddChild, it skips the parent and duplicate checks, leaves the deleted list
			// alone and does not activate views. It only sets Parent.
			this.CheckNotFrozen( "AddChildInternal" );
			VerifyNotAncestor( child );
			_children.Add( child );

			var projChild = child as ProjectElement;
			if ( projChild != null ) {
				projChild.Parent = this;
			}
		}

		/// <summary>
		/// Removes the first entry that is the same object, using reference identity rather than
		/// Equals. It returns false when nothing matched.
		/// </summary>
		private static bool RemoveElementFromCollection<T>( List<T> list, T element ) {
			int index = 0;
			for ( ;  index < list.Count;  ++index ) {
				if ( object.ReferenceEquals( list[index], element ) ) {
					break;
				}
			}
			if ( index < list.Count ) {
				list.RemoveAt( index );
				return true;
			}
			return false;
		}

		/// <summary>
		/// Throws when the child is not found, so it returns only true.
		/// </summary>
		public bool RemoveChild( ICoreProjectElement child ) {
			this.CheckNotFrozen( "RemoveChild" );
			if ( !RemoveElementFromCollection( _children, child ) ) {
				throw new Exception( "Child element not found!" );
			}
			RemoveChildImpl( child );
			return true;
		}

		/// <summary>
		/// Each child is detached and deactivated before the list is emptied in one step.
		/// </summary>
		public void ClearChildren() {
			this.CheckNotFrozen( "ClearChildren" );
			foreach ( var child in _children ) {
				RemoveChildImpl( child );
			}
			_children.Clear();
		}

		/// <summary>
		/// Non-ProjectElement children just leave the list. A ProjectElement child loses its Parent
		/// and has its subtree's existing views set inactive, which invalidates them.
		/// </summary>
		private void RemoveChildImpl( ICoreProjectElement child ) {
			var projChild = child as ProjectElement;
			if ( projChild == null ) {
				return;
			}

			_deletedChildren?.Add( projChild );
			projChild.Parent = null;
			projChild.DeactivateViews();
		}
		#endregion // Children:


		#region Views:

		/// <summary>
		/// These public overloads differ only in defaults. A missing or null enum filter becomes
		/// all bits, and recursion is on unless turned off.
		/// </summary>
		public void InvalidateViews() {
			InvalidateViews( viewFilter: null, recursive: true );
		}

		public void InvalidateViews( bool recursive ) {
			InvalidateViews( viewFilter: null, recursive: recursive );
		}

		public void InvalidateViews( Enum viewFilter, bool recursive = true ) {
			InvalidateViewsImpl( GetUint64Filter(viewFilter), recursive );
		}

		public void InvalidateViews( ulong viewFilter, bool recursive = true ) {
			InvalidateViewsImpl( viewFilter, recursive );
		}

		public void UpdateViews() {
			UpdateViews( viewFilter: null, recursive: true );
		}

		public void UpdateViews( bool recursive ) {
			UpdateViews( viewFilter: null, recursive: recursive );
		}

		public void UpdateViews( Enum viewFilter, bool recursive = true ) {
			UpdateViewsImpl( GetUint64Filter(viewFilter), recursive );
		}

		public void UpdateViews( ulong viewFilter, bool recursive = true ) {
			UpdateViewsImpl( viewFilter, recursive );
		}

		public void ActivateViews() {
			ActivateViews( viewFilter: null, recursive: true );
		}

		public void ActivateViews( bool recursive ) {
			ActivateViews( viewFilter: null, recursive: recursive );
		}

		public void ActivateViews( Enum viewFilter, bool recursive = true ) {
			ActivateViewsImpl( GetUint64Filter(viewFilter), recursive );
		}

		public void ActivateViews( ulong viewFilter, bool recursive = true ) {
			ActivateViewsImpl( viewFilter, recursive );
		}

		public void DeactivateViews() {
			DeactivateViews( viewFilter: null, recursive: true );
		}

		public void DeactivateViews( bool recursive ) {
			DeactivateViews( viewFilter: null, recursive: recursive );
		}

		public void DeactivateViews( Enum viewFilter, bool recursive = true ) {
			DeactivateViewsImpl( GetUint64Filter(viewFilter), recursive );
		}

		public void SetVisibility( bool visible ) {
			SetVisibility( visible, viewFilter: null, recursive: true );
		}

		public void SetVisibility( bool visible, bool recursive ) {
			SetVisibility( visible, viewFilter: null, recursive: recursive );
		}

		public void SetVisibility( bool visible, Enum viewFilter, bool recursive = true ) {
			SetVisibilityImpl( visible, GetUint64Filter(viewFilter), recursive );
		}

		public void SetVisibility( bool visible, ulong viewFilter, bool recursive = true ) {
			SetVisibilityImpl( visible, viewFilter, recursive );
		}

		/// <summary>
		/// Views whose type shares a bit with the filter become visible and all others hidden. A
		/// filter of 0 makes every view visible.
		/// </summary>
		public void SetVisibleExclusive( Enum viewFilter, bool recursive = true ) {
			SetVisibleExclusiveImpl( GetUint64Filter( viewFilter ), recursive );
		}

		public void SetVisibleExclusive( ulong viewFilter, bool recursive = true ) {
			SetVisibleExclusiveImpl( viewFilter, recursive );
		}

		public void SetSelection( bool selected ) {
			SetSelection( selected, viewFilter: null, recursive: true );
		}

		public void SetSelection( bool selected, bool recursive ) {
			SetSelection( selected, viewFilter: null, recursive: recursive );
		}

		public void SetSelection( bool selected, Enum viewFilter, bool recursive = true ) {
			SetSelectionImpl( selected, GetUint64Filter( viewFilter ), recursive );
		}

		public void SetSelection( bool selected, ulong viewFilter, bool recursive = true ) {
			SetSelectionImpl( selected, viewFilter, recursive );
		}
		#endregion // Views:

		#endregion // ProjectElement level methods

		#region Machinery

		public IEnumerable<ProjectElementView> Views {
			get {
				return _views;
			}
		}


		public delegate void UpdateDelegate( ProjectElement pElement );

		/// <summary>
		/// For example, a null filter gives 0xFFFFFFFFFFFFFFFF, while an enum value of 4 gives the
		/// mask 4.
		/// </summary>
		internal static ulong GetUint64Filter( Enum viewFilter ) {
			return viewFilter == null ? ~0ul : Convert.ToUInt64(viewFilter);
		}

		/// <summary>
		/// Visits descendants depth-first before this element's own views, so children are always
		/// handled before their parent. Deleted children are visited only when
		/// includeDeletedChildren is true.
		/// </summary>
		void ForEachView( ulong viewFilter, bool recursive, bool skipIfNotCreated, Action<ProjectElementView> action, bool includeDeletedChildren = false ) {
			if ( recursive ) {
				IEnumerable<ICoreProjectElement> childrenToIterate;
				if ( !includeDeletedChildren || _deletedChildren == null ) {
					childrenToIterate = _children;
				} else {
					childrenToIterate = _children.Union( _deletedChildren );
				}

				foreach ( var child in childrenToIterate.OfType<ProjectElement>() ) {
					child.ForEachView( viewFilter, recursive: true, skipIfNotCreated: skipIfNotCreated, action: action, includeDeletedChildren: includeDeletedChildren );
				}
			}
			ForEachLocalView( viewFilter, skipIfNotCreated, action );
		}
        /// <summary>
        /// With skipIfNotCreated, an element whose views were never generated is left untouched.
        /// Otherwise views are generated first. With no reachable context nothing runs.
        /// </summary>
        void ForEachLocalView(ulong viewFilter, bool skipIfNotCreated, Action<ProjectElementView> action) {
            if (skipIfNotCreated && _views == null) {
                return;
            }
            LazyInitViews();
            if (_views != null) {
                foreach ( var view in GetViews(viewFilter) ) {
                    action(view);
                }
            }
        }
        /// <summary>
        /// Only marks existing views. It never causes views to be generated.
        /// </summary>
        void InvalidateViewsImpl( ulong viewFilter, bool recursive ) {
            ForEachView( viewFilter, recursive, skipIfNotCreated: true, action: view => { view.Invalidate(); } );
        }
        protected virtual void OnUpdateViews( ulong viewFilter, bool recursive ) {
		}
		/// <summary>
		/// The order of steps matters. The hook runs first, then live children, then deleted
		/// children with the full mask, so inactive views can reach Delete. Only after that is the
		/// deleted list cleared across the subtree, and finally the local views update, being
		/// generated if needed.
		/// </summary>
		void UpdateViewsImpl( ulong viewFilter, bool recursive ) {
			OnUpdateViews( viewFilter, recursive );

			if ( recursive ) {
				foreach ( var child in _children.OfType<ProjectElement>() ) {
					child.UpdateViewsImpl( viewFilter, recursive: true );
				}
				if ( _deletedChildren != null ) {
					foreach ( var child in _deletedChildren ) {
						child.UpdateViewsImpl( ~0ul, recursive: true );
					}
				}
				ClearDeletedChildren();
			}

			ForEachLocalView( viewFilter, false, view => view.Update() );
		}
		/// <summary>
		/// Unlike the other operations, this one generates missing views, so newly added children
		/// get views once a context is reachable.
		/// </summary>
		void ActivateViewsImpl( ulong viewFilter, bool recursive = true ) {
			ForEachView( viewFilter, recursive, skipIfNotCreated: false, action: view => { view.IsActive = true; } );
		}

		void DeactivateViewsImpl( ulong viewFilter, bool recursive = true ) {
			ForEachView( viewFilter, recursive, skipIfNotCreated: true, action: view => { view.IsActive = false; } );
		}

		private void SetVisibilityImpl( bool visible, ulong viewFilter, bool recursive = true ) {
			ForEachView( viewFilter, recursive, skipIfNotCreated: true, action: view => { view.IsVisible = visible; } );
		}

		/// <summary>
		/// Visits all views with the full mask and decides visibility per view from its type bits.
		/// </summary>
		private void SetVisibleExclusiveImpl( ulong viewFilter, bool recursive = true ) {
			ForEachView( ~0ul, recursive, skipIfNotCreated: true,
				action: view => { view.IsVisible = viewFilter == 0 || ( viewFilter & view.TypeUL ) != 0; } );
		}

		private void SetSelectionImpl( bool selected, ulong viewFilter, bool recursive = true ) {
			ForEachView( viewFilter, recursive, skipIfNotCreated: true, action: view => { view.IsSelected = selected; } );
		}

		/// <summary>
		/// Clears the list at every level of the subtree, including levels already cleared by their
		/// own recursive update.
		/// </summary>
		private void ClearDeletedChildren() {
			_deletedChildren?.Clear();
			foreach ( var child in _children.OfType<ProjectElement>() ) {
				child.ClearDeletedChildren();
			}
		}

        /// <summary>
        /// Keeps a view only when every bit of its type is inside the filter. With filter 0b0110,
        /// type 0b0010 is kept, type 0b0011 is dropped, and a view of type 0 is always kept.
        /// </summary>
        IEnumerable<ProjectElementView> GetViews(ulong viewFilter) {
            return _views.Select(view => new { view, typeUL = view.TypeUL }).Where(a => ((viewFilter & a.typeUL) == a.typeUL)).Select(a => a.view);
        }
        protected IEnumerable<ProjectElementView> GetViews(Enum viewFilter) {
            return GetViews(Convert.ToUInt64(viewFilter));
        }

        /// <summary>
        /// Borrows the context only from the direct parent, and only if that parent already has one
        /// and this element inherits contexts. The generated views are sorted so higher priorities
        /// come first.
        /// </summary>
        private void LazyInitViews() {
            if (_viewContext == null) {
                if (Parent?._viewContext != null && ViewContextInheritanceMode == ViewContextInheritanceMode.InheritViewContext) {
                    _viewContext = Parent._viewContext;
                }
            }
            if (_viewContext != null && _views == null) {
                _views = ViewContext.ViewRegistry.GenerateViewsForProjectElement( this ).ToArray();
                if ( _views.Length > 1 ) {
                    Array.Sort( _views, ProjectElementView.ViewPriorityComparer.Instance );
                }
            }
        }

		/// <summary>
		/// Does not generate views. _views must already exist and contain a view of exactly this
		/// type, or the LINQ call throws.
		/// </summary>
		internal ProjectElementView GetView( Enum viewType ) {
			return _views.First( v => v.TypeUL == Convert.ToUInt64( viewType ) );
		}
		#endregion // Machinery


		protected virtual ViewContextInheritanceMode ViewContextInheritanceMode {
			get {
				return ViewContextInheritanceMode.InheritViewContext;
			}
		}

		#region serialization

		/// <summary>
		/// An inheriting element takes the context the deserializer currently holds. Any other
		/// element makes its own context current for the elements read after it.
		/// </summary>
		internal override void BeforeDeserializationInternal( DeserializationContext context ) {
			if ( ViewContextInheritanceMode == ViewContextInheritanceMode.InheritViewContext ) {
				_viewContext = (IViewContext)context.CurrentViewContext;
			} else {
				context.CurrentViewContext = _viewContext;
			}
		}

		#endregion // serialization

		#region Duplication

		/// <summary>
		/// Creates an object which is considered a copy of this one.
		/// </summary>
		protected virtual ProjectElement CreateClone( DuplicationContext ctx ) {
			// Needs a parameterless constructor on the runtime type.
			return (ProjectElement)Activator.CreateInstance( GetType() );
		}

		/// <summary>
		/// The clone is registered with the context before CopyTo runs.
		/// </summary>
		public virtual object Duplicate( DuplicationContext ctx ) {
			var clone = CreateClone( ctx );
			ctx.StoreClone( this, clone );
			CopyTo( clone, ctx );
			return clone;
		}

		protected virtual bool DuplicateViewContext {
			get {
				return false;
			}
		}

		#endregion // Duplication

		IProjectElement IProjectElement.Parent {
			get {
				return Parent;
			}
		}

		IProjectElement IProjectElement.IndexingParent {
			get {
				return IndexingParent;
			}
		}

		public virtual int  DAGPriority {
			get {
				return 0;
			}
		}

		public virtual IEnumerable<ICoreProjectElement> AdditionalDAGDescendants {
			get {
				return Enumerable.Empty<ICoreProjectElement>();
			}
		}

		/// <summary>
		/// Copies the view context only if DuplicateViewContext is true, and the setter throws if
		/// the clone already has one. The Index is duplicated through the context.
		/// </summary>
		public virtual void CopyTo( ProjectElement other, DuplicationContext ctx ) {
			if ( DuplicateViewContext ) {
				other.ViewContext = ViewContext;
			}
			other.Index = ctx.Duplicate( Index );
		}
	}

}
