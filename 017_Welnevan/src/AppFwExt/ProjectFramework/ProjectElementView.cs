/*
 * Base for a single view of a project element, driven by a flag state machine. Activation and
 * deactivation mark the view invalid. Update then creates, rebuilds or deletes its content to
 * match the active flag. Visibility and selection changes are forwarded to overridable hooks.
 */
using System;
using System.Collections.Generic;
using Welnevan.Utils;

namespace Welnevan.AppFwExt.ProjectFramework {

    public abstract class ProjectElementView {

        #region Properties

        /// <summary>
        /// Starts true, so the first Update of an active view calls Create.
        /// </summary>
        public bool IsInvalid { get; private set; } = true;

		protected ProjectElementView() {
		}


		protected ProjectElementView( ProjectElement element ) {
			_element = element;
			_viewContext = element.ViewContext;
		}

		protected ProjectElementView( ProjectElement element, Flags64 viewType64 ) : this( element ) {
			ViewType64 = viewType64;
		}

		protected ProjectElementView( Flags64 viewType64 ) {
			ViewType64 = viewType64;
		}

		public Flags64 ViewType64 { get; protected set; }
        

        public ProjectElement ProjectElement {
			get {
				return _element;
			}
			// Captures the element's view context at the time of assignment. If the element has
			// none yet, the view keeps null.
			internal set {
				_element = value;
				_viewContext = _element.ViewContext;
			}
		}
		protected IViewContext ViewContext {
			get {
				return _viewContext;
			}
		}
		/// <summary>
		/// A non-null Type, via the obsolete override, wins. Otherwise the value comes from
		/// ViewType64.
		/// </summary>
		public ulong TypeUL {
			get {
				return Type == null ? TypeULImpl : Convert.ToUInt64( Type );
			}
		}
		#endregion // Properties

		#region Machinery

		protected internal void Invalidate() {
			IsInvalid = true;
		}

		/// <summary>
		/// Does nothing unless the view is invalid. An active, ungenerated view runs Create, an
		/// active, generated one runs UpdateImpl, and an inactive, generated one runs Delete. After
		/// any of these the view is marked valid.
		/// </summary>
		public void Update() {
			if ( IsInvalid ) {
				if ( _isActive ) {
					if ( !_genarated ) {
						Create();
						_genarated = true;
					} else {
						UpdateImpl();
					}
				} else if ( _genarated ) {
					Delete();
					_genarated = false;
				}
				IsInvalid = false;
			}
		}

		public bool IsVisible {
			get {
				return _isVisible;
			}
			// The hook fires only when the value changes and the view is both active and already
			// generated.
			set {
				if ( _isVisible != value ) {
					_isVisible = value;
					if ( _isActive ) {
						if ( _genarated ) {
							OnVisibilityChanged();
						}
					}
				}
			}
		}
		public bool IsSelected {
			get {
				return _isSelected;
			}
			// Unlike visibility, the hook fires for any active view, even one not yet generated.
			set {
				if ( _isSelected != value ) {
					_isSelected = value;
					if(_isActive){
						OnSelectionChanged();
					}
				}
			}
		}
		public bool IsActive {
			get {
				return _isActive;
			}
			// Any change marks the view invalid, so the next Update creates or deletes its
			// content.
			set {
				if ( _isActive != value ) {
					_isActive = value;
					Invalidate();
				}
			}
		}

		private bool _isVisible = true;
		private bool _isActive = true;

		protected abstract void Create();
		protected abstract void Delete();

		protected ProjectElementView GetParentView( Enum pViewType ) {
			return ProjectElement.Parent.GetView( pViewType );
		}

		protected virtual void UpdateImpl() {
			Delete();
			Create();
		}


		[Obsolete("Use ViewType64 instead!")]
		public virtual Enum Type {
			get {
				return null;
			}
		}

		[Obsolete("Use ViewType64 instead!")]
		protected virtual ulong TypeULImpl {
			get {
				return (ulong)ViewType64;
			}
		}

        protected virtual void OnSelectionChanged( ) {
        }
        protected virtual void OnVisibilityChanged( ) {
        }
        protected virtual int Priority {
            get {
                return 0;
            }
        }
        IViewContext	_viewContext;
		ProjectElement	_element;

        // flags
        bool _genarated = false;
        bool _isSelected = false;

		/// <summary>
		/// Sorts by descending priority: with priorities 0 and 5, y - x puts the view of priority 5
		/// first.
		/// </summary>
		internal class ViewPriorityComparer : IComparer<ProjectElementView> {
			public static readonly ViewPriorityComparer Instance = new ViewPriorityComparer();
			public int Compare( ProjectElementView x, ProjectElementView y ) {
				return y.Priority - x.Priority;
			}
		}
        #endregion // Machinery
    }
}
