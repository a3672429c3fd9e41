/*
 * Lays out the glass contours of an infill product's sashes side by side and edits them as one
 * grid polygon group. The constructor collects every child whose definition name contains "sash",
 * sorted by instance name, but only the selected ones get a SashPolygon. Init places the sashes,
 * builds the grid polygons, and then adds their straight and arc segments. CalculateDivisions
 * later turns the edited segments into per-sash parameter values and an optional infill-level
 * division mode.
 */
using Welnevan.GridManager;
using Welnevan.GridManager.Commands;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.ProductConfigurator;
using Welnevan.ProductModeling;
using Welnevan.RubyScripting.ParameterManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using RenviRen.Structure.GridManager;

namespace Presentation.Winforms.Framework.Tools.GridManager
{
    /// <summary>
    /// Grid polygon group for editing the divisions of glazing sashes, i.e. connecting the sashes with segments 
    /// to create the desired splitting 
    /// </summary>
    public class SashDivisionEditingGridPolygonGroup : RenviRenGridPolygonGroup
    {
        private List<SashPolygon> _sashPolygons = new List<SashPolygon>();

        public ProductInstance InfillProduct { get; private set; }

        public Vect2 GlobalOffset { get; private set; }

        public IEnumerable<SashPolygon> SashPolygons => _sashPolygons;

        /// <summary>
        /// These strings are the parameter names looked up on the sash and infill products, and
        /// subclasses can override them.
        /// </summary>
        protected virtual string GlassContourStr => "glass_contour";
        protected virtual string SashDivisionStr => "sash_division";

        private IObjectCache _cache;
        private ProductInstance[] _selectedSashProducts;
        private ProductInstance[] _allSashProducts;

        private SashDivisionEditingGridPolygonGroup(RenviRenGridObjectFactory factory, IObjectCache cache, IEnumerable<ProductInstance> selectedSashProducts) : base(factory)
        {
            _cache = cache;
            _selectedSashProducts = selectedSashProducts.ToArray();
            // At least one product must be selected; with an empty sequence, indexing the first
            // element throws.
            InfillProduct = _selectedSashProducts[0].ParentGroup.Product;

            // We want all the sashes (allowing us to create preview for the new sash divisions, including potential neighbours)
            _allSashProducts = InfillProduct.Children.Where(e => e.Definition.Name.Contains("sash")).ToArray();
            // Sorting by instance name fixes the left-to-right order in Init, whatever the order
            // of the children.
            Array.Sort(_allSashProducts, (p1, p2) => string.Compare(p1.InstanceName, p2.InstanceName));
        }

        /// <summary>
        /// This is the horizontal spacing left between consecutive sash contours in the layout.
        /// </summary>
        public const double GapBetweenPolygons = 50d;

        public static SashDivisionEditingGridPolygonGroup Create(IEnumerable<ProductInstance> sashOrLeafProducts, IObjectCache cache, RenviRenViewFactory viewConfiguratorFactory = null)
        {
            var v = viewConfiguratorFactory?.Drawing;

            var newGpGroup = new SashDivisionEditingGridPolygonGroup(new RenviRenGridObjectFactory(viewConfiguratorFactory, true, false), cache, sashOrLeafProducts);

            newGpGroup.Init();

            return newGpGroup;
        }

        private void Init()
        {
            var context = InfillProduct.Library;
            var offset = Vect2.Zero;

            foreach (var sash in _allSashProducts)
            {
                var evaluatedContour = ((IProfileShape)sash.Parameters[GlassContourStr].Value).EvaluateProfile(context);
                var boundingBox = new AABB2(evaluatedContour.Contour.Vertices);

                // Unselected sashes get no SashPolygon but still take up space in the layout.
                var canCutGlass = _selectedSashProducts.Contains(sash); // Only the selected sashes otherwise this will be a preview 

                if (canCutGlass)
                {
                    SashPolygon cpd = new SashPolygon(sash, evaluatedContour, this, offset);
                    _sashPolygons.Add(cpd);

                    cpd.BoundingBox = new AABB2(boundingBox.Min, boundingBox.Max);
                }

                // The next offset is the current one plus Max.x plus the gap. For example, if sash
                // A has Max.x 800 and sash B has 600, A sits at 0, B at 850, and a third sash at
                // 1500.
                offset += Vect2.UnitX * (boundingBox.Max.x + GapBetweenPolygons);
            }

            // If only B in that example is selected, GlobalOffset is (850, 0).
            GlobalOffset = Vect2.MinCoords(_sashPolygons.Select(sp => sp.Offset));

            foreach (var cpd in _sashPolygons)
            {
                // Grid polygons are initialised only after every offset and GlobalOffset are set.
                cpd.InitGridPolygon();
            }

            BeginOperation();
            EndOperation();

            UpdateDrawingElements(GMEntities.OBJECTS_VIEW | GMEntities.OBJECT_COVERING_3D_POLYGON_GROUP);

            // Lines from all sashes go into one list so that a single command adds them, while
            // arcs are grouped per grid polygon, with one action for each polygon.
            var lineList = new List<LineBase2>();
            var arcgp_arcs = new Dictionary<GridPolygon, List<Arc>>();

            foreach (var cpd in _sashPolygons)
            {
                cpd.CollectLinesAndArcs(lineList, arcgp_arcs);
            }

            new GAddStraightSegmentGroupCommand(this, -1, lineList).Execute();

            foreach (var item in arcgp_arcs)
            {
                new AddArcSegmentGroupAction(item.Key, item.Value).Execute();
            }
        }

        public IDictionary<string, object> InfillLevelParameterChanges { get; private set; }

        public void CalculateDivisions()
        {
            foreach (var cpd in _sashPolygons)
            {
                cpd.CalculateDivisionParameterValues();
            }
            // The dictionary is replaced on each call, so entries from an earlier calculation
            // don't remain.
            InfillLevelParameterChanges = new Dictionary<string, object>();
            if (InfillProduct.Definition.ParameterDefinitions.Any(pd => pd.ParameterName == SashDivisionStr))
            {
                // The mode depends only on whether any sash uses a custom division mode, and it is
                // set only when the infill product defines that parameter.
                string mode = SashPolygon.GetSashDivisionModeParameterValue(_sashPolygons.Any(sp => sp.CustomSashDivisionMode));
                InfillLevelParameterChanges[SashDivisionStr] = mode;
            }
        }
    }
}
