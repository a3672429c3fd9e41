/*
 * Base for wireframe views that build their scene object when created and register with the 3D
 * view manager, then unregister when deleted. The ViewManager is reached through a ViewContext
 * that must be an IViewContext3D. The project element and type are exposed through explicit
 * IView3D members.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.VisualModeler3.Utils;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.CustomGeometry
{
    public abstract class ManagedWireframeModelView : WireframeModelView, IView3D
    {
        public VisualObject VisualObject { get { return mObject; } }

        protected ManagedWireframeModelView(ProjectElement wireframeElement)
            : base(wireframeElement)
        { }

        public virtual bool ManagesObjectPlacement { get { return true; } }

        /// <summary>
        /// The cast throws InvalidCastException if the base context is not an IViewContext3D.
        /// </summary>
        protected new IViewContext3D ViewContext { get { return (IViewContext3D)base.ViewContext; } }

        protected ViewManager ViewManager { get { return ViewContext.ViewManager; } }

        protected override void Create()
        {
            // mObject is assigned before AddView, so VisualObject is already set when the manager
            // receives this view.
            mObject = CreateObject();
            ViewManager.AddView(this);
        }

        protected override void Delete()
        {
            ViewManager.RemoveView(this);
        }

        #region IView3D

        ProjectElement IView3D.ProjectElement
        {
            get
            {
                return ProjectElement;
            }
        }

        ulong IView3D.TypeUL
        {
            get
            {
                return TypeUL;
            }
        }

        #endregion
    }
}
