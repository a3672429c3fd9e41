/*
 * Produces wireframe models from a view context and a view filter given at construction; each
 * CreateWireframe call returns a new model.
 */
using Welnevan.AppFwExt.ProjectFramework;
using System;

namespace Welnevan.Wireframe.Scripting
{
    public class DefaultWireframeModelFactory : IWireframeModelFactory
    {
        /// <summary>
        /// This is settable after construction, so later models use the new context while the
        /// filter stays fixed.
        /// </summary>
        public IViewContext ViewContext { get; set; }
        private readonly Enum _viewFilter;

        public DefaultWireframeModelFactory(IViewContext viewContext = null, Enum viewFilter = null)
        {
            ViewContext = viewContext;
            _viewFilter = viewFilter;
        }

        public virtual WireframeModel CreateWireframe()
        {
            return new WireframeModel(ViewContext, _viewFilter);
        }

    }
}
