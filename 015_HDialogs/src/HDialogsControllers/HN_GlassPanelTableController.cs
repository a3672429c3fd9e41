using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using HDialogs.GlassPanelTable;
using HDialogsDataModels;

namespace HDialogsControllers
{
    /// <summary>
    /// Presenter of the glass/panel table: opens the table on an article and carries out what the
    /// view asks (type switch, thickness expressions, summary, images, price table).
    /// </summary>
    public class HN_GlassPanelTableController : IHN_GlassPanelTableController
    {
        private readonly IHN_GlassTableModel _model;
        private readonly IHN_GlassTableInitialData _initialData;
        private IHN_GlassTableModel_Component _selectedComponent;
        private IHN_GlassTableModel_Compound _selectedCompound;
        private bool _insideImageSelected;

        public event Action OpenView;
        public event Action SetCompositionsToModel;
        public event Action<bool> SetWeightControlEnable;
        public event Action<IHN_GlassTableModel_Component> SelectComponent;
        public event Action<bool> EnableImageModificationIcons;
        public event Action<bool, bool, bool, bool> SetTotalThicknessVisibility;

        public HN_GlassPanelTableController(IHN_GlassTableModel model, IHN_GlassTableInitialData initialData)
        {
            _model = model;
            _initialData = initialData;
        }

        /// <summary>
        /// Opens the table as a modal dialog; with OK the dialog's state is written to the article
        /// and true is returned.
        /// </summary>
        public bool Open()
        {
            using (var view = new Dlg_WF_GlassPanelTable())
            {
                view.BindModel(_model, _initialData, this);
                OpenView?.Invoke();
                if (!view.OpenForm())
                    return false;
                view.InvalidateModel();
                return true;
            }
        }

        /// <summary>
        /// An aluminium sheet has a single layer, so the composition is cut down to its first one.
        /// </summary>
        public void SwitchTypeTo(byte calculationType)
        {
            _model.FixedGlazingArticleType = (FIXED_GLAZING_ARTICLE_TYPE)calculationType;
            if (_model.FixedGlazingArticleType == FIXED_GLAZING_ARTICLE_TYPE.ALUMINIUM_SHEET)
                _model.Compositions.AmountPanes = 1;
        }

        /// <summary>
        /// Works out the layers' thicknesses from their expressions. The layers form three groups
        /// (outside, insulation, inside); "@" layers share what the group's total leaves after its
        /// fixed layers, and stay 0 while the total is "@" too. A group without "@" layers is the
        /// sum of its layers. False, with a message unless blocked, for an expression that is not a
        /// number or a calculation.
        /// </summary>
        public bool RecalculateThicknessExpression(bool blockErrorMessages)
        {
            SetCompositionsToModel?.Invoke();
            var compositions = _model.Compositions;
            if (!compositions.ThicknessAreExpressions)
            {
                compositions.CalculateThickness();
                compositions.CalculateWeight();
                return true;
            }

            // The group totals are read first: the view resets a total to "@" when a layer of its
            // group changes.
            var outsideTotal = compositions.TotalThicknessForExpressionOutside;
            var insulationTotal = compositions.TotalThicknessForExpressionInsulation;
            var insideTotal = compositions.TotalThicknessForExpressionInside;
            var layers = compositions.GetFlatComponentsList();
            var outside = layers.TakeWhile(l => l.IsExtended).ToList();
            var insulation = layers.Skip(outside.Count).TakeWhile(l => !l.IsExtended).ToList();
            var inside = layers.Skip(outside.Count + insulation.Count).Where(l => l.IsExtended).ToList();
            foreach (var layer in layers.Where(l => l.ThicknessExpression.Trim() != "@"))
            {
                double value;
                if (!TryEvaluate(layer.ThicknessExpression, out value))
                {
                    if (!blockErrorMessages)
                        MessageBox.Show("Invalid thickness: " + layer.ThicknessExpression, layer.Name, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                layer.Thickness = value;
            }

            compositions.TotalThicknessOutside = ShareGroupTotal(outside, outsideTotal);
            compositions.TotalThicknessInsulation = ShareGroupTotal(insulation, insulationTotal);
            compositions.TotalThicknessInside = ShareGroupTotal(inside, insideTotal);
            compositions.CalculateThickness();
            compositions.CalculateWeight();
            return true;
        }

        private static double ShareGroupTotal(List<IHN_GlassTableModel_Component> group, string totalExpression)
        {
            var auto = group.Where(l => l.ThicknessExpression.Trim() == "@").ToList();
            var fixedSum = group.Except(auto).Sum(l => l.Thickness);
            double total;
            if (auto.Count == 0 || !TryEvaluate(totalExpression, out total) || total < fixedSum)
                total = fixedSum;
            foreach (var layer in auto)
                layer.Thickness = (total - fixedSum) / auto.Count;
            return total;
        }

        private static bool TryEvaluate(string expression, out double value)
        {
            expression = expression.Trim();
            if (double.TryParse(expression, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return true;
            try
            {
                value = Convert.ToDouble(new DataTable().Compute(expression, null), CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The glass written the usual way, its layers' thicknesses from outside in: "4/16/4".
        /// </summary>
        public void EvaluateGlassSummary()
        {
            _model.Summary = string.Join("/", _model.Compositions.GetFlatComponentsList()
                .Select(l => l.Thickness.ToString("0.##", CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Outside and inside layers extend (take part in the outer groups); insulation ones do not.
        /// </summary>
        public void ValidateExtendFieldByComponent(IHN_GlassTableModel_Component component)
        {
            component.IsExtended = component.SelectedExtensionType != COMPONENT_EXTENSION_TYPE.INSULATION;
        }

        public void ValidateExtendFieldInComposition()
        {
            foreach (var layer in _model.Compositions.GetFlatComponentsList())
                ValidateExtendFieldByComponent(layer);
        }

        public bool CompositionsSelectionsWasChangedTo(IHN_GlassTableModel_Component component)
        {
            if (component == _selectedComponent && _selectedCompound == null)
                return false;
            _selectedComponent = component;
            _selectedCompound = null;
            SelectComponent?.Invoke(component);
            return true;
        }

        public void CompositionsSelectionsWasChangedToCompound(IHN_GlassTableModel_Compound compound)
        {
            _selectedCompound = compound;
            _selectedComponent = null;
        }

        /// <summary>
        /// The outer faces of the first and last layer show the colour of the technical data.
        /// </summary>
        public void UpdateSidesColorsUsingTechnicalData()
        {
            var layers = _model.Compositions.GetFlatComponentsList();
            if (layers.Count == 0 || _model.TechnicalPart.UseSurfaceFinish)
                return;
            foreach (var layer in new[] { layers.First(), layers.Last() })
                layer.ExternalColor = _model.TechnicalPart.Color;
        }

        /// <summary>
        /// The solar data of a surface finish are read from the native article database, which is
        /// not part of these files: the values stay as they are.
        /// </summary>
        public void UpdateSolarFactorValueFromSurfaceFinish()
        {
        }

        public void ChangeOutsideImageFromFile(string fileName)
        {
            _model.OutsideImage = LoadImage(fileName);
            _insideImageSelected = false;
            EnableImageModificationIcons?.Invoke(true);
        }

        public void ChangeInsideImageFromFile(string fileName)
        {
            _model.InsideImage = LoadImage(fileName);
            _insideImageSelected = true;
            EnableImageModificationIcons?.Invoke(true);
        }

        private static Bitmap LoadImage(string fileName)
        {
            using (var image = new Bitmap(fileName))
                return new Bitmap(image);
        }

        public void RotateSelectedImage90Left()
        {
            ChangeSelectedImage(RotateFlipType.Rotate270FlipNone);
        }

        public void MirrorSelectedImage()
        {
            ChangeSelectedImage(RotateFlipType.RotateNoneFlipX);
        }

        private void ChangeSelectedImage(RotateFlipType change)
        {
            var image = _insideImageSelected ? _model.InsideImage : _model.OutsideImage;
            if (image == null)
                return;
            var changed = new Bitmap(image);
            changed.RotateFlip(change);
            if (_insideImageSelected)
                _model.InsideImage = changed;
            else
                _model.OutsideImage = changed;
        }

        public void RemoveSelectedImage()
        {
            if (_insideImageSelected)
                _model.InsideImage = null;
            else
                _model.OutsideImage = null;
            EnableImageModificationIcons?.Invoke(false);
        }

        /// <summary>
        /// The complete description and the base information are edited in the native article
        /// dialogs, which are not part of these files.
        /// </summary>
        public void EditCompleteDescription()
        {
        }

        public void EditBaseInformation()
        {
        }

        /// <summary>
        /// The price fields are bound to the article, so there is nothing to gather first.
        /// </summary>
        public void UpdatePrices()
        {
        }

        public bool ApplyPrices(IntPtr owner)
        {
            return UpdatePriceTable(owner);
        }

        /// <summary>
        /// A changed comprehensive price or minimum surface has a table to adapt when it has rows.
        /// </summary>
        public bool ChangeInclusivePrice()
        {
            return _model.CommercialPart.PriceTable.Rows.Count > 0;
        }

        /// <summary>
        /// Fills each cell (width and height in cm) with the price per m² of its surface, at least
        /// the minimum surface, and at least the comprehensive price when that is chosen.
        /// </summary>
        public bool UpdatePriceTable(IntPtr owner)
        {
            var commercial = _model.CommercialPart;
            var table = commercial.PriceTable;
            if (table.Rows.Count == 0 || table.Columns.Count == 0)
                return false;
            var minimumSurface = _model.GeneralPart.MinimumSurface.GetValueOrDefault();
            foreach (var row in table.Rows)
            {
                row.Cells.Clear();
                foreach (int width in table.Columns)
                {
                    var price = commercial.PricePerSquare * Math.Max(width * row.RowName / 10000.0, minimumSurface);
                    if (commercial.ComprehensivePriceChoosen && commercial.MinPriceValue.HasValue)
                        price = Math.Max(price, commercial.MinPriceValue.Value);
                    row.Cells.Add(price);
                }
            }
            return true;
        }
    }
}
