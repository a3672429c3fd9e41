/*
 * Manages named camera views of a project. ProjectViewCollection keeps each view both in a
 * dictionary keyed by name, for lookup, and in a BindingList, for UI binding. Add, delete and
 * rename update both stores together and invoke the added and deleted callbacks. After
 * deserialization the list is rebuilt from the dictionary and the dictionary's first view becomes
 * current. Enumerating the collection yields view names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;
using Welnevan.VisualModeler3.Presentation;

namespace RenviRen.Common.ProjectViews
{
    public class ProjectView
    {
        protected ICamera _camera;
        protected ProjectView()
        {
        }

        public ProjectView(string name, ICamera camera)
        {
            Id = Guid.NewGuid();
            Name = name;
            _camera = camera;
            // The field already starts true, so this assignment raises no change callback.
            IncludeInDocumentation = true;
        }

        private bool _includeInDocumentation = true;

        public Action<ProjectView> IncludeInDocumentationChanged;

        public Guid Id { get; private set; }

        public string Name { get; internal set; }

        public bool IncludeInDocumentation
        {
            get
            {
                return this._includeInDocumentation;
            }
            set
            {
                // The callback runs only when the value actually changes, not on every assignment.
                if (this._includeInDocumentation != value)
                {
                    this._includeInDocumentation = value;
                    if (IncludeInDocumentationChanged != null)
                        IncludeInDocumentationChanged(this);
                }
            }
        }

        public ICamera Camera
        {
            // Returns a clone, so callers cannot alter the stored camera. The cast throws if the
            // camera is not a PerspectiveCamera.
            get { return ((PerspectiveCamera)_camera).Clone(); }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class ProjectViewCollection : SerializationCallbackAdapter, IEnumerable<string>
    {
        public Action<ProjectView> ProjectViewAdded;

        public Action<ProjectView> ProjectViewDeleted;

        [Skip]
        public BindingList<ProjectView> BindingList { get; private set; }

        [Skip]
        public ProjectView Current { get; protected set; }

        public IEnumerable<ProjectView> Views
        {
            get
            {
                return this.BindingList;
            }
        }

        public int Count
        {
            get
            {
                return this.BindingList.Count;
            }
        }

        protected Dictionary<string, ProjectView> _views = new Dictionary<string, ProjectView>();

        public Func<ProjectView, bool> IsPhotoView;

        public ProjectViewCollection()
        {
            BindingList = new BindingList<ProjectView>();
        }

        /// <summary>
        /// A view whose name already exists is silently ignored, and no callback is raised for it.
        /// </summary>
        public virtual void Add(ProjectView view)
        {
            if (!ContainsView(view.Name))
            {
                this._views.Add(view.Name, view);
                this.BindingList.Add(view);
                if (ProjectViewAdded != null)
                    ProjectViewAdded(view);
            }
        }

        /// <summary>
        /// Returns false, and creates nothing, when the name is already taken.
        /// </summary>
        public bool CreateProjectView(string name, ICamera camera)
        {
            if (!ContainsView(name))
            {
                ProjectView view = new ProjectView(name, camera);
                Add(view);
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool ContainsView(string name)
        {
            return _views.ContainsKey(name);
        }

        public virtual void DeleteView(string name)
        {
            if (ContainsView(name))
            {
                // The view is removed from both stores before the deleted callback runs, so the
                // callback sees a collection without it.
                this.BindingList.Remove(this._views[name]);
                var viewToBeDeleted = this._views[name];
                this._views.Remove(name);
                if (ProjectViewDeleted != null)
                    this.ProjectViewDeleted(viewToBeDeleted);
            }
        }

        public virtual void RenameView(string oldName, string newName)
        {
            RenameView(this.BindingList, oldName, newName);
        }

        /// <summary>
        /// The getter returns null for an unknown name. The setter needs an existing name, since
        /// the dictionary indexer throws otherwise. It swaps the view in both stores without
        /// raising callbacks.
        /// </summary>
        public virtual ProjectView this[string name]
        {
            get
            {
                ProjectView view = null;
                this._views.TryGetValue(name, out view);
                return view;
            }
            set
            {
                var index = this.BindingList.IndexOf(this._views[name]);
                this._views[name] = value;
                if (index >= 0)
                    this.BindingList[index] = value;
            }
        }

        protected void RenameView(BindingList<ProjectView> viewList, string oldName, string newName)
        {
            if (ContainsView(oldName))
            {
                ProjectView v = this._views[oldName];
                // Removing the view and inserting it again at the same index makes the BindingList
                // report the renamed item. The dictionary entry then moves to the new key. An
                // unknown oldName does nothing.
                v.Name = newName;
                var index = viewList.IndexOf(v);
                viewList.Remove(this._views[oldName]);
                this._views.Remove(oldName);
                viewList.Insert(index, v);
                this._views[newName] = v;
            }
        }

        public void SetCurrentView(ProjectView view)
        {
            Current = view;
        }

        /// <summary>
        /// Names come in dictionary order, which may differ from the BindingList order.
        /// </summary>
        public IEnumerator<string> GetEnumerator()
        {
            return _views.Keys.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _views.Keys.GetEnumerator();
        }

        protected override void AfterFullDeserializationImpl(DeserializationContext ctx)
        {
            base.AfterFullDeserializationImpl(ctx);
            // With no views loaded, the existing list and Current are left as they are.
            if (this._views.Count == 0) return;
            BindingList = new BindingList<ProjectView>(_views.Values.ToList());
            Current = _views.Values.First();
        }
    }
}
