/*
 * Lays the glass contours of the sashes of one infill product side by side in one 2D grid, so
 * their divisions can be edited together and turned into parameter values. The constructor gathers
 * every child of the product whose definition name contains "sash", sorted by instance name. Init
 * evaluates each contour, advances a running x offset by the contour's right edge plus a fixed
 * gap, and builds a SashPolygon only for selected sashes. It then sets up the grid polygons and
 * adds the segments collected from them through commands. CalculateDivisions must run after
 * editing to fill InfillLevelParameterChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.GridManager;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.ProductConfigurator;
using Welnevan.ProductModeling;
using Welnevan.Wireframe;
using RenviRen.Structure.GridManager;

namespace RenviRen.Tools.GridManager
{
    /// <summary>
    /// Contains the sahsPolys for a whole product.
    /// </summary>
    public class SashDivisionEditingGridPolygonGroup : RenviRenGridPolygonGroup
    {
        /// <summary>
        /// The instance containing multiple sash instances.
        /// </summary>
        public ProductInstance InfillProduct { get; private set; }
        
        /// <summary>
        /// The offset mapping from this local space into some transformed space.
        /// </summary>
        public Vect2 GlobalOffset { get; private set; }

        /// <summary>
        /// All SashPolygon belonging to this product.
        /// </summary>
        public IEnumerable<SashPolygon> SashPolygons { get { return _sashPolygons; } }

        /// <summary>
        /// Gap between spanned by the generated polygons.
        /// </summary>
        public const double GapBetweenPolygons = 50.0;

        private IObjectCache _cache;

        private List<SashPolygon> _sashPolygons = new List<SashPolygon>();

        /// <summary>
        /// The selected sashes get polygons, while all sashes are used for the layout offsets, so a
        /// selected sash keeps the same position whatever else is selected.
        /// </summary>
        private ProductInstance[] _selectedSashProducts;
        
        private ProductInstance[] _allSashProducts;

        /// <summary>
        /// This parameter contains the sash instances.
        /// </summary>
        protected virtual string GlassContourStr { get { return "glass_contour"; } }

        /// <summary>
        /// CalculateDivisions writes a change only when the infill product defines a parameter with
        /// this name.
        /// </summary>
        protected virtual string SashDivisionStr { get { return "sash_division"; } }

        private SashDivisionEditingGridPolygonGroup(RenviRenGridObjectFactory factory, IObjectCache cache, IEnumerable<ProductInstance> selectedSashProducts)
            : base(factory)
        {
            _cache = cache;
            _selectedSashProducts = selectedSashProducts.ToArray();
            // Requires at least one selected product. The infill product is taken from the first
            // one only.
            InfillProduct = _selectedSashProducts[0].ParentGroup.Product;
            _allSashProducts = InfillProduct.Children.Where(e => e.Definition.Name.Contains("sash")).ToArray();
            // The sort fixes the left-to-right order of the layout in Init.
            Array.Sort(_allSashProducts, (p1, p2) => string.Compare(p1.InstanceName, p2.InstanceName));
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="sashOrLeafProducts">SASH_INSTANCES_OR_LEAF_AND_SASH_INSTANCES (selected instances)</param>
        /// <returns>A new instance of a SashDivisionEditingGridPolygonGroup.</returns>
        public static SashDivisionEditingGridPolygonGroup Create(IEnumerable<ProductInstance> sashOrLeafProducts, IObjectCache cache,
                                                                 RenviRenViewFactory viewConfiguratorFactory = null)
        {
            var drawingDb = viewConfiguratorFactory != null ? viewConfiguratorFactory.Drawing : null;

            RenviRenGridObjectFactory factory = new RenviRenGridObjectFactory(viewConfiguratorFactory, true, false);
            SashDivisionEditingGridPolygonGroup sashDivEditingGPG = new SashDivisionEditingGridPolygonGroup(factory, cache, sashOrLeafProducts);
            sashDivEditingGPG.Init();
            return sashDivEditingGPG;
        }

        // SashDivision parameter changes for the iChange predictor.
        public IDictionary<string, object> InfillLevelParameterChanges { get; private set; }

        /// <summary>
        /// Initialization method.
        /// </summary>
        private void Init()
        {
            IObjectContext symbols = InfillProduct.Library;
            Vect2 curOff = Vect2.Zero;
            // The 'real' sash instances...
            foreach (var sashProduct in _allSashProducts)
            {
                // Create xy-only (thus 'Profiles') geometry from the vertices of a sash
                ProfileShape localSashProfShape =
                    ((IProfileShape)sashProduct.Parameters[GlassContourStr].Value).EvaluateProfile(symbols);
                // Box of the contour's vertices in the sash's local coordinates.
                AABB2 localSashBox = new AABB2(localSashProfShape.Contour.Vertices);
                // Filter for selected sash instances
                if (_selectedSashProducts.Contains(sashProduct))
                {
                    var sashPoly = new SashPolygon(sashProduct, localSashProfShape, this, curOff);
                    _sashPolygons.Add(sashPoly);
                    sashPoly.BoundingBox = new AABB2(localSashBox.Min, localSashBox.Max);
                }
                // Advances for unselected sashes too. Example: first sash Max.x 800 gives the
                // second offset (850,0), and a second Max.x of 600 puts the third at (1500,0).
                curOff += Vect2.UnitX * (localSashBox.Max.x + GapBetweenPolygons);
            }

            // Component-wise minimum of the selected offsets. If only the second and third sashes
            // above are selected, GlobalOffset is (850,0).
            GlobalOffset = Vect2.MinCoords(_sashPolygons.Select(sp => sp.Offset));

            foreach (var sashPoly in _sashPolygons)
            {
                sashPoly.InitGridPolygon();
            }

            BeginOperation();
            // The empty operation runs only after every sash polygon has its grid polygon, and
            // segments are added afterwards.
            EndOperation();

            UpdateDrawingElements(GMEntities.objectWF | GMEntities.displayFacesAll | GMEntities.decorationObject);
            
            // Finally, add the segments collected from the sash polygons
            var lines = new List<LineBase2>();
            // Straight lines from all sashes go into one flat list added by a single command,
            // while arcs are grouped per grid polygon, one action each.
            var arcs = new Dictionary<GridPolygon, List<Arc>>();
            foreach (var sashPoly in _sashPolygons)
            {
                sashPoly.CollectLinesAndArcs(lines, arcs);
            }

            var groupACmd = new GAddStraightSegmentGroupCommand(this, -1, lines);
            groupACmd.Execute();
            foreach (var gpArcsPair in arcs)
            {
                var addACmd = new AddArcSegmentGroupAction(gpArcsPair.Key, gpArcsPair.Value);
                addACmd.Execute();
            }
        }

        public void CalculateDivisions()
        {
            foreach(var sashPolygon in _sashPolygons)
            {
                sashPolygon.CalculateDivisionParameterValues();
            }

            // A new dictionary is created on each call, so it is empty when the product lacks the
            // sash division parameter.
            InfillLevelParameterChanges = new Dictionary<string, object>();

            if(InfillProduct.Definition.ParameterDefinitions.Any(pd => pd.ParameterName == SashDivisionStr))
            {
                // One sash polygon in custom mode is enough to switch the whole product to custom
                // division mode.
                var customSashDivisionMode = _sashPolygons.Any(sp => sp.CustomSashDivisionMode);
                var mode = SashPolygon.GetSashDivisionModeParameterValue(customSashDivisionMode);
                InfillLevelParameterChanges[SashDivisionStr] = mode;
            }
        }
    }
}
