/*
 * Holds a glass composition as compounds, each a list of layers, and works out the pane count,
 * validity, total weight and total thickness from their flattened order. Setting AmountPanes grows
 * or shrinks the flat list two layers at a time at its end, always in the last compound, then
 * announces both AmountPanes and ValidCompositions. Weight and TotalThickness are refreshed only
 * when CalculateWeight or CalculateThickness is called, so callers run those after changing
 * layers. The per-group thicknesses and the expression texts are stored values that this class
 * never computes.
 */
using System.Collections.Generic;
using System.Linq;

namespace HDialogsDataModels
{
    /// <summary>
    /// Panes and the gaps between them alternate in the flat layer list (pane, gap, pane ...), so
    /// n panes are 2n-1 layers. A new pane comes with a new gap, both like the last ones.
    /// </summary>
    public class HN_GlassTableModel_Compositions : HN_NotifyModel, IHN_GlassTableModel_Compositions
    {
        private bool _thicknessAreExpressions;
        private double _weight;
        private double _totalThickness;
        private double _totalThicknessOutside;
        private double _totalThicknessInsulation;
        private double _totalThicknessInside;
        /// <summary>
        /// All four expression texts start as "@", and a null set is stored as an empty string.
        /// </summary>
        private string _totalThicknessForExpression = "@";
        private string _totalThicknessForExpressionOutside = "@";
        private string _totalThicknessForExpressionInsulation = "@";
        private string _totalThicknessForExpressionInside = "@";

        public List<IHN_GlassTableModel_Compound> Compounds { get; } = new List<IHN_GlassTableModel_Compound>();

        public int AmountPanes
        {
            // Integer division rounds down: 5 layers give (5+1)/2 = 3 panes, 1 layer gives 1, and
            // none gives 0.
            get { return (GetFlatComponentsList().Count + 1) / 2; }
            set
            {
                // A value below 1, the current count, or a composition with no compounds is
                // ignored, so no event fires when nothing changes.
                if (value < 1 || value == AmountPanes || Compounds.Count == 0)
                    return;
                // Going from 2 panes (pane, gap, pane) to 4 runs AddPane twice, 3 to 7 layers;
                // going from 4 to 2 runs RemovePane twice, 7 to 3 layers.
                while (AmountPanes < value)
                    AddPane();
                while (AmountPanes > value)
                    RemovePane();
                // Removing panes can delete whole compounds, so validity is announced as well.
                OnPropertyChanged(nameof(ValidCompositions));
                OnPropertyChanged(nameof(AmountPanes));
            }
        }

        /// <summary>
        /// Every compound holds at least one layer.
        /// </summary>
        public bool ValidCompositions
        {
            // A composition with no compounds at all counts as invalid.
            get { return Compounds.Count > 0 && Compounds.All(c => c.Components.Count > 0); }
        }

        public bool ThicknessAreExpressions
        {
            get { return _thicknessAreExpressions; }
            set { Set(ref _thicknessAreExpressions, value, nameof(ThicknessAreExpressions)); }
        }

        public double Weight
        {
            get { return _weight; }
            set { Set(ref _weight, value, nameof(Weight)); }
        }

        public double TotalThickness
        {
            get { return _totalThickness; }
            set { Set(ref _totalThickness, value, nameof(TotalThickness)); }
        }

        public double TotalThicknessOutside
        {
            get { return _totalThicknessOutside; }
            set { Set(ref _totalThicknessOutside, value, nameof(TotalThicknessOutside)); }
        }

        public double TotalThicknessInsulation
        {
            get { return _totalThicknessInsulation; }
            set { Set(ref _totalThicknessInsulation, value, nameof(TotalThicknessInsulation)); }
        }

        public double TotalThicknessInside
        {
            get { return _totalThicknessInside; }
            set { Set(ref _totalThicknessInside, value, nameof(TotalThicknessInside)); }
        }

        public string TotalThicknessForExpression
        {
            get { return _totalThicknessForExpression; }
            set { Set(ref _totalThicknessForExpression, value ?? "", nameof(TotalThicknessForExpression)); }
        }

        public string TotalThicknessForExpressionOutside
        {
            get { return _totalThicknessForExpressionOutside; }
            set { Set(ref _totalThicknessForExpressionOutside, value ?? "", nameof(TotalThicknessForExpressionOutside)); }
        }

        public string TotalThicknessForExpressionInsulation
        {
            get { return _totalThicknessForExpressionInsulation; }
            set { Set(ref _totalThicknessForExpressionInsulation, value ?? "", nameof(TotalThicknessForExpressionInsulation)); }
        }

        public string TotalThicknessForExpressionInside
        {
            get { return _totalThicknessForExpressionInside; }
            set { Set(ref _totalThicknessForExpressionInside, value ?? "", nameof(TotalThicknessForExpressionInside)); }
        }

        public List<IHN_GlassTableModel_Component> GetFlatComponentsList()
        {
            return Compounds.SelectMany(c => c.Components).ToList();
        }

        /// <summary>
        /// The weight of the composition in kg/m²: the sum of its layers' weights.
        /// </summary>
        public void CalculateWeight()
        {
            // With no layers the sum, and so the weight, is 0.
            Weight = GetFlatComponentsList().Sum(c => c.Material.Weight);
        }

        /// <summary>
        /// The thickness of the composition in mm: the sum of its layers' thicknesses.
        /// </summary>
        public void CalculateThickness()
        {
            // Only the numeric thicknesses are summed; ThicknessExpression plays no part here.
            TotalThickness = GetFlatComponentsList().Sum(c => c.Thickness);
        }

        private void AddPane()
        {
            var layers = GetFlatComponentsList();
            // The last layer is taken as the pane to repeat, which holds while the list keeps the
            // pane, gap, pane pattern.
            var lastPane = (HN_GlassTableModel_Component)layers[layers.Count - 1];
            // With a single layer there is no gap yet to copy, so a new layer named Gap, 16 thick,
            // with a blank material is made.
            var gap = layers.Count > 1
                ? ((HN_GlassTableModel_Component)layers[layers.Count - 2]).Copy()
                : new HN_GlassTableModel_Component("Gap", 16, new HN_MaterialModel());
            // Both new layers go to the end of the last compound, so earlier compounds keep their
            // layers unchanged.
            var compound = Compounds[Compounds.Count - 1];
            compound.Components.Add(gap);
            compound.Components.Add(lastPane.Copy());
        }

        /// <summary>
        /// Removes the last pane and the gap before it; a compound left empty goes too.
        /// </summary>
        private void RemovePane()
        {
            // Two passes remove the pane and then its gap. Each pass looks again for the last
            // compound still holding layers, so a pane and its gap in different compounds are both
            // found. The setter calls this only while more panes exist than the target, which is
            // at least 1, so at least three layers are present and Last always finds one.
            for (int i = 0; i < 2; i++)
            {
                var compound = Compounds.Last(c => c.Components.Count > 0);
                compound.Components.RemoveAt(compound.Components.Count - 1);
                if (compound.Components.Count == 0)
                    Compounds.Remove(compound);
            }
        }
    }
}
