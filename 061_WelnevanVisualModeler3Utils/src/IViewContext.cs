using System;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Utils
{
    /// <summary>
    /// View3D typically is associated with a SceneGraph.VisualObject&lt;P,M>
    /// object and an element of the Model..  This interface defines the
    /// methods needed to support operations in ViewManager.
    /// </summary>
    public interface IView3D
    {
        /// <summary>
        /// Does this view instance manage the placement of the 
        /// <see cref="SceneGraph.VisualObject"/>?
        /// </summary>
        bool ManagesObjectPlacement { get; }

        /// <summary>
        /// What is the <see cref="SceneGraph.VisualObject"/> being managed by this View instance?
        /// </summary>
        SceneGraph.VisualObject VisualObject { get; }

        /// <summary>
        /// The Element of the Model that is managed by this View instance.
        /// </summary>
        ProjectElement ProjectElement { get; }

        /// <summary>
        /// Identifies the specific type within the generating enumeration
        /// to which the <see cref="ProjectElement"/> observes and
        /// to which this instance is the View.  Callers should be able
        /// to cast the value without explicitly knowing the type of the <see cref="Enum"/>.
        /// </summary>
        System.Enum Type { get; }

        /// <summary>
        /// Identifies the specific type within the generating enumeration
        /// to which the <see cref="ProjectElement"/> observes and
        /// to which this instance is the View.  Callers should be able
        /// to cast the value without explicitly knowing the type of the <see cref="Enum"/>.
        /// </summary>
        ulong TypeUL { get; }
     }

    /// <summary>
    /// Adds a <see cref="ViewManager"/> property to the
    /// IViewContext interface.  An instance of this interface
    /// can be passed to IView.Update.
    /// </summary>
    public interface IViewContext3D : Welnevan.AppFwExt.ProjectFramework.IViewContext
    {
        /// <summary>
        /// Who is managing the View of the Model?
        /// </summary>
        ViewManager ViewManager { get; }
    }
}
