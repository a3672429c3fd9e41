/*
 * Links the elements dialog's measurement box to the selected point load. Editing is allowed only
 * while a load with an edge is selected. A new value moves the load along that edge, refreshes its
 * measurement display, and notifies the owning tool. The bar length the base class works with is
 * the distance between the edge's two vertices.
 */
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using Presentation.StaticConstruction.View3d;
using Presentation.StaticConstruction.View3d.Tool;

namespace Presentation.StaticConstruction.View3d
{
    /// <summary>
    /// Manages the displayed interface with the data about a point load. Used in elements dialog.
    /// </summary>
    public class PointsLoadMeasurementManager : ElementMeasurementManager
    {
        private PointsLoadView3d _pointLoad;
        private PointLoadTool _parent;

        /// <summary>
        /// Selected point load. Returns null if not set.
        /// </summary>
        public virtual PointsLoadView3d SelectedPointLoad
        {
            get
            {
                return _pointLoad;
            }
        }


        public PointsLoadMeasurementManager(PointLoadTool parent, Dialog.Control.StaticCalculation3DControl control) : base(parent, control)
        {
            _parent = parent;
            _pointLoad = null;
        }

        /// <summary>
        /// Set point load.
        /// </summary>
        public void SetPointLoad(PointsLoadView3d pointLoad)
        {
            _pointLoad = pointLoad;
        }

        protected override bool TbMeasurmentCanBeChanged()
        {
            // Guards the two methods below, which dereference _pointLoad and its Edge without
            // checks.
            return !(_pointLoad == null || _pointLoad.Edge == null);
        }

        protected override void TbMeasurmentOnValueChanged(double val)
        {
            // Reuses the current edge, so only the load's distance along it changes. The
            // measurement and the tool are updated afterwards, in that order.
            _pointLoad.UpdateEdge(_pointLoad.Edge, val);
            _pointLoad.Measurement.UpdateValues();
            _parent.OnMeasurementValueChanged(_pointLoad);
        }

        protected override double GetBarLength()
        {
            return (_pointLoad.Edge.StartVertex.Coords - _pointLoad.Edge.EndVertex.Coords).Length;
        }
    }
}
