using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Presentation.StaticConstruction.Controller;
using Presentation.StaticConstruction.Utilities;
using Presentation.Winforms.Translation;

namespace Presentation.StaticConstruction.Dialog.Geometry
{
    /// <summary>
    /// The input form of a shape's geometry, hosted by the geometry step.
    /// </summary>
    public interface IGeometryForm
    {
        void UpdateFromModel(ShapeModel model);

        /// <summary>Writes the values into the shape; true when a size or a member count changed.</summary>
        bool UpdateToModel(ShapeModel model);

        bool ModelIsValid();

        void ResetValues();

        /// <summary>A change of the geometry (e.g. of the supports) undoes the calculation after it.</summary>
        void ResetCalculation();
    }

    /// <summary>
    /// A shape's geometry as a column of number boxes, one per size and member count of the
    /// shape's model (its writable number properties), and, for the shapes that have them, the
    /// supports of its panels.
    /// </summary>
    public class GeometryFormBase : UserControl, IGeometryForm
    {
        private readonly StaticConstructionGeometryController _controller;
        private readonly List<KeyValuePair<PropertyInfo, TextBox>> _fields = new List<KeyValuePair<PropertyInfo, TextBox>>();
        private readonly ErrorProvider _errors = new ErrorProvider { BlinkRate = 100 };
        private readonly TableLayoutPanel _table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Top };
        private ShapeModel _model;
        private bool _loading;

        /// <summary>The supports of the panels (null for shapes without).</summary>
        public SupportsFixationForm _supportsFixationForm;

        protected GeometryFormBase(StaticConstructionGeometryController controller, ShapeType shape, ShapeType? supportsShape)
        {
            _controller = controller;
            AutoSize = true;
            Shape = shape;
            if (supportsShape.HasValue)
            {
                _supportsFixationForm = new SupportsFixationForm(this, supportsShape.Value, controller) { Dock = DockStyle.Top };
                Controls.Add(_supportsFixationForm);
            }
            Controls.Add(_table);
        }

        public ShapeType Shape { get; private set; }

        /// <summary>The input form of the shape.</summary>
        public static GeometryFormBase Create(ShapeType shape, StaticConstructionGeometryController controller)
        {
            switch (shape)
            {
                case ShapeType.OnePane:
                    return new GeometrySlopedPaneFacadeForm(controller);
                case ShapeType.TwoPanes:
                    return new Geometry2PanelsRoofForm(controller);
                case ShapeType.Facade:
                    return new GeometryFacadeForm(controller);
                case ShapeType.SloppedFacade:
                    return new GeometrySlopedFacadeForm(controller);
                case ShapeType.Veranda:
                    return new GeometryVerandaForm(controller);
                default:
                    return new GeometryFormBase(controller, shape, null);
            }
        }

        /// <summary>The sizes and member counts of the model a user gives: its writable number properties.</summary>
        private static IEnumerable<PropertyInfo> Inputs(ShapeModel model)
        {
            return model.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && (p.PropertyType == typeof(double) || p.PropertyType == typeof(int)))
                .OrderBy(p => p.MetadataToken);
        }

        private void BuildFields(ShapeModel model)
        {
            if (_fields.Count > 0)
                return;
            Translation translation = Translation.amadeusTranslationInterface;
            translation.Begin("STT_GEO");
            _table.SuspendLayout();
            foreach (PropertyInfo property in Inputs(model))
            {
                Label label = new Label { Text = translation.TranslateMessage(0, property.Name), AutoSize = true, Anchor = AnchorStyles.Left };
                TextBox box = new TextBox { Width = 90, Name = "tb" + property.Name };
                box.TextChanged += (s, e) => { if (!_loading) ResetCalculation(); };
                _table.Controls.Add(label);
                _table.Controls.Add(box);
                _fields.Add(new KeyValuePair<PropertyInfo, TextBox>(property, box));
            }
            _table.ResumeLayout();
            translation.End();
        }

        public virtual void UpdateFromModel(ShapeModel model)
        {
            _model = model;
            BuildFields(model);
            _loading = true;
            foreach (KeyValuePair<PropertyInfo, TextBox> field in _fields)
                field.Value.Text = Convert.ToString(field.Key.GetValue(model), CultureInfo.CurrentCulture);
            _supportsFixationForm?.FromModel(model);
            _loading = false;
        }

        public virtual bool UpdateToModel(ShapeModel model)
        {
            BuildFields(model);
            bool changed = false;
            foreach (KeyValuePair<PropertyInfo, TextBox> field in _fields)
            {
                double value;
                if (!double.TryParse(field.Value.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                    continue;
                object typed = field.Key.PropertyType == typeof(int) ? (object)(int)Math.Round(value) : value;
                if (!Equals(field.Key.GetValue(model), typed))
                {
                    field.Key.SetValue(model, typed);
                    changed = true;
                }
            }
            _supportsFixationForm?.ToModel(model);
            return changed;
        }

        /// <summary>The sizes are positive numbers, the member counts numbers of at least 0.</summary>
        public virtual bool ModelIsValid()
        {
            _errors.Clear();
            bool valid = true;
            foreach (KeyValuePair<PropertyInfo, TextBox> field in _fields)
            {
                bool count = field.Key.PropertyType == typeof(int);
                if (!FormValidationHelper.IsNumberTextBoxValid(_errors, field.Value, count ? 0 : double.Epsilon, double.MaxValue, false))
                    valid = false;
            }
            if (_supportsFixationForm != null && !_supportsFixationForm.ModelIsValid())
                valid = false;
            return valid;
        }

        /// <summary>The values of the construction again.</summary>
        public virtual void ResetValues()
        {
            if (_model != null)
                UpdateFromModel(_model);
        }

        public void ResetCalculation()
        {
            _controller.MainController.ResetCalculations(StaticConstructionWizardStep.Parameters, true, true);
        }
    }

    /// <summary>A one-pane canopy: width, fall and depth, rafters and transoms, and its supports.</summary>
    public class GeometrySlopedPaneFacadeForm : GeometryFormBase
    {
        public GeometrySlopedPaneFacadeForm(StaticConstructionGeometryController controller)
            : base(controller, ShapeType.OnePane, ShapeType.onePane)
        {
        }
    }

    /// <summary>A roof of two inclined panes.</summary>
    public class Geometry2PanelsRoofForm : GeometryFormBase
    {
        public Geometry2PanelsRoofForm(StaticConstructionGeometryController controller)
            : base(controller, ShapeType.TwoPanes, ShapeType.twoPanes)
        {
        }
    }

    /// <summary>A facade of mullions and transoms.</summary>
    public class GeometryFacadeForm : GeometryFormBase
    {
        public GeometryFacadeForm(StaticConstructionGeometryController controller)
            : base(controller, ShapeType.Facade, ShapeType.facade)
        {
        }
    }

    /// <summary>A facade with a sloped part on top.</summary>
    public class GeometrySlopedFacadeForm : GeometryFormBase
    {
        public GeometrySlopedFacadeForm(StaticConstructionGeometryController controller)
            : base(controller, ShapeType.SloppedFacade, ShapeType.sloppedFacade)
        {
        }
    }

    /// <summary>A veranda: a sloped roof on a front facade.</summary>
    public class GeometryVerandaForm : GeometryFormBase
    {
        public GeometryVerandaForm(StaticConstructionGeometryController controller)
            : base(controller, ShapeType.Veranda, ShapeType.veranda)
        {
        }
    }
}
