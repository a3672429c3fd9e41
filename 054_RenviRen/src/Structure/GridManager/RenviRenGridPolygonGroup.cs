/*
 * Extends grid polygon groups with menu tracking, an outline lock and static helpers that convert
 * between infills and wireframe geometry. Registered menus have their visibility reviewed when
 * they are added and after synchronizations that pass the Everything check. The outline lock is
 * copied onto every contour segment's selection flag when it changes and after those same
 * synchronizations. GetInfillVertices walks an infill's closed loop into an ordered vertex list
 * that includes arc subdivision points. ImportInfills goes the other way, turning covering-plane
 * faces into closed node loops with their materials.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.GridManager;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.Wireframe;
using RenviRen.Structure.GridManager.GridObjects;
using GridObject = Welnevan.GridManager.GridObjects.GridObject;

namespace RenviRen.Structure.GridManager
{
    public abstract class RenviRenGridPolygonGroup : GridPolygonGroup
    {
        /// <summary>
        /// A new comparer with tolerance 0.001 is created on every read.
        /// </summary>
        public static ApproximateComparer DefaultApx => new ApproximateComparer(DefaultToleranceEpsilon);

        public const double DefaultToleranceEpsilon = 0.001;

        /// <summary>
        /// The set ignores duplicate registrations of the same menu.
        /// </summary>
        private readonly HashSet<NCHMenu> _NCHMenus = new HashSet<NCHMenu>();

        private bool _lockOutline;

        protected GMEntities _enabledExtensionEntities;


        protected RenviRenGridPolygonGroup(RenviRenGridObjectFactory factory) : base(factory.ViewConfigurator?.Drawing, factory)
        {
        }

        public void InvalidateInfills() 
        {
            // Only marks the infills as dirty; nothing is rebuilt here.
            mInfillsDirty = true;
        }

        internal void AddNCHMenu(NCHMenu pMenu) 
        {
            _NCHMenus.Add(pMenu);
            pMenu.ReviewVisibility();
        }

        internal void RemoveNCHMenu(NCHMenu pMenu) 
        {
            _NCHMenus.Remove(pMenu);
        }

        public bool LockOutline
        {
            get => _lockOutline;
            set {
                // Skips walking all contour segments when the value is unchanged.
                if(_lockOutline != value) 
                {
                    _lockOutline = value;
                    UpdateContourSegments();
                }
            }
        }

        protected override void SynchronizeObjects(GMEntities pObjectsToSynchronize)
        {
            base.SynchronizeObjects(pObjectsToSynchronize);
            // Base synchronization always runs first, and both follow-up steps run only when CHECK
            // accepts the requested entities against Everything.
            if(GridObjectContainer.CHECK(pObjectsToSynchronize, GMEntities.Everything))
            {
                foreach(NCHMenu lMenu in _NCHMenus)
                {
                    lMenu.ReviewVisibility();
                }
            }
            if(GridObjectContainer.CHECK(pObjectsToSynchronize, GMEntities.Everything))
            {
                UpdateContourSegments();
            }
        }

        private void UpdateContourSegments() 
        {
            foreach (GridPolygon lPolygon in _gridPolygons.Keys)
            {
                foreach (ContourSegment lSegment in lPolygon.ContourSegments)
                {
                    // Selection mirrors the lock, so unlocking clears IsSelected on every segment,
                    // including segments selected by other means.
                    lSegment.IsSelected = LockOutline;
                }
            }
        }

        public static List<WireframeVertex> GetInfillVertices(GridPolygonInfill infill, System.Func<Vect2, WireframeVertex> findVertex, System.Func<Vect2, Vect2, WireframeVertex[]> findGhostVertices = null)
        {
            List<WireframeVertex> lVertices = new List<WireframeVertex>();
            // The first vertex is repeated at the end, so n entries give n-1 edges; for example,
            // A,B,C,A yields three iterations.
            IVertex2[] lNodes = infill.VerticesLastRepeated.ToArray();

            for (int i = 0; i < lNodes.Length - 1; i++)
            {
                IVertex2 lN1 = lNodes[i];
                IVertex2 lN2 = lNodes[i + 1];

                // Each edge adds only its start vertex, and the next edge adds the end, so the
                // closing repeat is never added twice.
                WireframeVertex lVertex = findVertex(lN1.Position);
                lVertices.Add(lVertex);

                IEdge2 lEdge = TopologyUtils.EdgeTowards(lN1, lN2);

                // Straight edges add only the optional ghost vertices. Any other edge is cast to
                // ArcSegment, and that cast throws for other edge types.
                if (lEdge is StraightSegment)
                {
                    if (findGhostVertices != null)
                    {
                        WireframeVertex[] lGhostVertices = findGhostVertices(lN1.Position, lN2.Position);
                        lVertices.AddRange(lGhostVertices);
                    }
                }
                else
                {
                    ArcSegment lArc = (ArcSegment)lEdge;
                    var lArcVertices = lArc.SubdivisionNodes.Select(sn => findVertex(sn.Position));
                    // Subdivision nodes are ordered from ArcStartNetNode, so they are reversed
                    // when the edge is walked from the other end, keeping the loop's direction.
                    if (lN1 != lArc.ArcStartNetNode)
                    {
                        lArcVertices = lArcVertices.Reverse();
                    }
                    lVertices.AddRange(lArcVertices);
                }
            }

            return lVertices;
        }

        public static void ImportInfills(GridPolygon gridPolygon, CoveringPlane coveringPlane, System.Func<WireframeVertex, NetNode> findNetNode)
        {
            List<IVertex2[]> lInfills = new List<IVertex2[]>();
            List<WireframeResourceCollection> lMaterials = new List<WireframeResourceCollection>();
            foreach (WireframeFace lFace in coveringPlane.Faces)
            {
                // Vertices without a net node are dropped; if none remain, First() throws.
                List<IVertex2> lNodes = lFace.Verts.Select(findNetNode).Where(n => n != null).ToList<IVertex2>();

                //make sure its closed.
                if (lNodes.First() != lNodes.Last())
                {
                    lNodes.Add(lNodes.First());
                }

                lInfills.Add(lNodes.ToArray());
                // Kept index-aligned with lInfills, with one material entry per face.
                lMaterials.Add(lFace.ResourceCollection);
            }

            gridPolygon.ImportInfills(lInfills.ToArray(), lMaterials, InfillImportMode.FromOutside);
        }
    }
}
