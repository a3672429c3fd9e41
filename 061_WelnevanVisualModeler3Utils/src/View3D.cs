using System;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Utils
{
    /// <summary>
    /// A project element's view in the 3D scene: a visual object made (or found again) by the
    /// subclass, registered with the context's ViewManager while the view exists.
    /// </summary>
    public abstract class View3D : ProjectElementView, IView3D
    {
        protected View3D(ProjectElement element) : base(element)
        {
        }

        public VisualObject VisualObject { get; private set; }

        /// <summary>
        /// The ViewManager puts the object into the world of its view type.
        /// </summary>
        public virtual bool ManagesObjectPlacement
        {
            get { return true; }
        }

        /// <summary>
        /// The cast throws if the view is hosted in a context that is not an IViewContext3D.
        /// </summary>
        protected new IViewContext3D ViewContext
        {
            get { return (IViewContext3D) base.ViewContext; }
        }

        protected ViewManager ViewManager
        {
            get { return ViewContext.ViewManager; }
        }

        /// <summary>
        /// Builds the view's object, or returns the current one when it can still be used.
        /// </summary>
        protected abstract VisualObject CreateOrFindObject();

        protected override void Create()
        {
            VisualObject = CreateOrFindObject();
            ViewManager.AddView(this);
        }

        protected override void Delete()
        {
            ViewManager.RemoveView(this);
            VisualObject = null;
        }

        /// <summary>
        /// A new object replaces the old one in the scene; the same object is kept where it is.
        /// </summary>
        protected override void UpdateImpl()
        {
            var visualObject = CreateOrFindObject();
            if (visualObject == VisualObject)
                return;
            ViewManager.RemoveView(this);
            VisualObject = visualObject;
            ViewManager.AddView(this);
        }

        protected override void OnVisibilityChanged()
        {
            VisualObject.IsVisible = IsVisible;
        }

        ProjectElement IView3D.ProjectElement
        {
            get { return ProjectElement; }
        }

        Enum IView3D.Type
        {
            get { return Type; }
        }
    }
}
