using System.Collections.Generic;
using System.Windows.Forms;
using Kernel.StaticConstruction.FrameworkHelper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Presentation.StaticConstruction.Dialog;
using Presentation.StaticConstruction.Dialog.Geometry;

namespace Presentation.StaticConstruction.Controller
{
    /// <summary>
    /// The geometry step: the input form of the construction's shape (sizes, members, supports),
    /// hosted by the step's form.
    /// </summary>
    public class StaticConstructionGeometryController
    {
        private readonly Dictionary<ShapeType, IGeometryForm> _forms = new Dictionary<ShapeType, IGeometryForm>();
        private IGeometryForm _active;

        public StaticConstructionGeometryController(StaticConstructionMainController mainController)
        {
            MainController = mainController;
        }

        public StaticConstructionMainController MainController { get; private set; }

        /// <summary>
        /// Shows the input form of the shape in the host (made the first time).
        /// </summary>
        public void SetGeometryForm(StaticCalculationGeometryForm host, ShapeType shape)
        {
            IGeometryForm form;
            if (!_forms.TryGetValue(shape, out form))
            {
                form = GeometryFormBase.Create(shape, this);
                _forms[shape] = form;
                Control control = (Control)form;
                control.Dock = DockStyle.Fill;
                host.Controls.Add(control);
            }
            foreach (IGeometryForm other in _forms.Values)
                ((Control)other).Visible = other == form;
            _active = form;
        }

        /// <summary>The input form shown.</summary>
        public IGeometryForm GetActiveForm()
        {
            return _active;
        }

        public void UpdateFromModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
        {
            _active?.UpdateFromModel(model.ShapeModel);
        }

        /// <summary>
        /// Writes the sizes into the shape; when they changed, the framework is made again from
        /// them and shown.
        /// </summary>
        public void UpdateToModel(Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction model)
        {
            if (_active == null)
                return;
            if (_active.UpdateToModel(model.ShapeModel))
            {
                ShapeGeometryHelper.GenerateFramework(model);
                MainController.UpdateView();
            }
        }

        public bool ModelIsValid()
        {
            return _active == null || _active.ModelIsValid();
        }

        public void ResetValues()
        {
            _active?.ResetValues();
        }

        /// <summary>
        /// Reads the members' distances back from the framework (after one was moved in the view)
        /// and shows them.
        /// </summary>
        public void UpdateModelDistances()
        {
            ShapeGeometryHelper.UpdateModelDistances(MainController.Model);
            _active?.UpdateFromModel(MainController.Model.ShapeModel);
        }
    }
}
