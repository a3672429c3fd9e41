/*
 * Keeps wireframe prototype resources grouped by vertex, edge and infill kind, and matches infills
 * captured in a snapshot to the current infills of a polygon group. InfillMap first pairs regions
 * that RegionUtil finds geometrically equal. Each leftover memento and current infill is then
 * wrapped in InfillData, and every pair is tested through InfillPair, which clips the two polygons
 * and compares the overlap area with each side's area. InfillData computes its polygon and area
 * once and reuses them in every pair it joins.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Welnevan.Wireframe;
using Welnevan.Math;
using Welnevan.Math.Algorithms;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.GenericPolygonClipping;
using Welnevan.Collections;
using Welnevan.GridManager.GridObjects;

namespace Welnevan.GridManager.ResourcePreservation {
	public class ResourcePrototypeCollection {
		public IEnumerable<WireframeResource> AllPrototypes {
			get { return _vertexPrototypes.Concat(_edgePrototypes).Concat(_infillPrototypes); }
		}

		public IEnumerable<WireframeResource> VertexPrototypes {
			get { return _vertexPrototypes; }
		}

		public IEnumerable<WireframeResource> EdgePrototypes {
			get { return _edgePrototypes; }
		}

		public IEnumerable<WireframeResource> InfillPrototypes {
			get { return _infillPrototypes; }
		}

		private WireframeResource[] _vertexPrototypes;
		private WireframeResource[] _edgePrototypes;
		private WireframeResource[] _infillPrototypes;

		public ResourcePrototypeCollection(IEnumerable<WireframeResource> vertexPrototypes, IEnumerable<WireframeResource> edgePrototypes, IEnumerable<WireframeResource> infillPrototypes) {
			_vertexPrototypes = vertexPrototypes.ToArray();
			_edgePrototypes = edgePrototypes.ToArray();
			_infillPrototypes = infillPrototypes.ToArray();
		}

		/// <summary>
		/// Segment kinds are tested with HasAny, so any flag value containing a segment flag
		/// returns the edge prototypes even if other flags are set. Net nodes and infills need an
		/// exact match, and anything else throws.
		/// </summary>
		public IEnumerable<WireframeResource> GetPrototypesFor(GMEntities entityType) {
			if (entityType.HasAny(GMEntities.Segments))
				return _edgePrototypes;
			if (entityType == GMEntities.NetNodes)
				return _vertexPrototypes;
			if (entityType == GMEntities.Infills)
				return _infillPrototypes;
			throw new ArgumentException("entityType");
		}

	}

	/// <summary>
	/// The typed views cast the stored base arrays on each enumeration. The constructor accepts
	/// only the matching types, so the casts hold for instances built through it.
	/// </summary>
	public class ResourcePrototypeCollection<TVertexResource, TEdgeResource, TInfillResource> : ResourcePrototypeCollection
									where TVertexResource : WireframeResource
									where TEdgeResource : WireframeResource
									where TInfillResource : WireframeResource {
		public new IEnumerable<TVertexResource> VertexPrototypes {
			get { return base.VertexPrototypes.Cast<TVertexResource>(); }
		}

		public new IEnumerable<TEdgeResource> EdgePrototypes {
			get { return base.EdgePrototypes.Cast<TEdgeResource>(); }
		}

		public new IEnumerable<TInfillResource> InfillPrototypes {
			get { return base.InfillPrototypes.Cast<TInfillResource>(); }
		}

		public ResourcePrototypeCollection(IEnumerable<TVertexResource> vertexPrototypes, IEnumerable<TEdgeResource> edgePrototypes, IEnumerable<TInfillResource> infillPrototypes)
			: base(vertexPrototypes, edgePrototypes, infillPrototypes) {
		}
	}

	internal class InfillData<TInfill> where TInfill : IRegion2 {
		public TInfill Infill {
			get;
			private set;
		}

		public double Area {
			get;
			private set;
		}

		private List<Vect2> _contour;
		private AABB2 _boundingBox;
		/// <summary>
		/// Kept as a field because PolygonClip takes it by ref. It stays null until LazyCalcPolygon
		/// runs.
		/// </summary>
		public PolygonClipping.Polygon Polygon = null;

		public InfillData(TInfill infill, AABB2 boundingBox) {
			Infill = infill;
			_boundingBox = boundingBox;
		}

		public bool BoxesIntersect<T2>(InfillData<T2> i2, ref ApproximateComparer apx) where T2 : IRegion2 {
			return AABB2.Intersect(ref _boundingBox, ref i2._boundingBox, ref apx);
		}

		/// <summary>
		/// Runs once per instance, guarded by _contour, so later calls with a different selector
		/// keep the first result. The first point is appended to close the contour before the
		/// signed area is taken: a triangle becomes four points.
		/// </summary>
		public void LazyCalcPolygon(Func<IVertex2, Vect2> positionSelector) {
			if (_contour == null) {
				_contour = Infill.Vertices.Select(v => positionSelector(v)).ToList();

				_contour.Add(_contour[0]);

				Area = GeometryUtils.SignedPolygonArea(_contour);
				Polygon = Vect2.CreatePolygonClippingPolygon(_contour);
			}
		}
	}

	internal class InfillPair {
		public InfillData<InfillMemento> MementoData {
			get;
			private set;
		}

		public InfillData<GridPolygonInfill> InfillData {
			get;
			private set;
		}

		private PolygonClipping.Polygon _intersection;

		public double IntersectionArea {
			get;
			private set;
		}

		public InfillPair(InfillData<InfillMemento> stubData, InfillData<GridPolygonInfill> infillData) {
			MementoData = stubData;
			InfillData = infillData;
		}

		public bool HasIntersection {
			get { return _intersection != null && _intersection.numContours > 0; }
		}

		/// <summary>
		/// Clips only once per pair, and only when the bounding boxes meet. A second call returns
		/// false even if the first found an overlap. Memento vertices are placed at their mapped
		/// current net node when NetNodeMap has one, otherwise at their stored position, so the old
		/// region is compared in current coordinates.
		/// </summary>
		public bool FindIntersection(ResourceMap resourceMap, ref ApproximateComparer apx) {
			if (_intersection == null && MementoData.BoxesIntersect(InfillData, ref apx)) {
				MementoData.LazyCalcPolygon(new Func<IVertex2, Vect2>(
				 ns => resourceMap.NetNodeMap.GetNetNode((NetNodeMemento) ns)?.Position ?? ns.Position));
				InfillData.LazyCalcPolygon(new Func<IVertex2, Vect2>(v => v.Position));
					
				var intersector = new PolygonClipping();
				_intersection = new PolygonClipping.Polygon();

				intersector.PolygonClip(PolygonClipping.Operation.INTERSECT, ref MementoData.Polygon, ref InfillData.Polygon, ref _intersection);

				if(_intersection.numContours > 0) {
					var intersectionContour = Vect2.GetPolygonClippingPolygonContour(_intersection);

					// The clipped contour is closed the same way as in LazyCalcPolygon so the
					// areas are comparable.
					intersectionContour.Add(intersectionContour[0]);

					IntersectionArea = GeometryUtils.SignedPolygonArea(intersectionContour);

					return true;
				}
			}

			return false;
		}
	}

	internal class InfillMap : Many2ManyMapping<InfillMemento, GridPolygonInfill> {
		/// <summary>
		/// Matching runs in two stages. Exact geometric pairs come first, and overlap tests then
		/// run only between the mementos and infills left unmatched.
		/// </summary>
		public InfillMap(ResourceMap resourceMap, GridPolygonGroup gpGroup) {
			var rutil = new RegionUtil(gpGroup.Apx, gpGroup.BoundingBox);

			var pairs = rutil.CollectGeometricallyEqualRegionPairs(resourceMap.Snapshot.Infills, gpGroup.AllInfills);

			var exactlyMatchedMementos = new HashSet<InfillMemento>();
			var exactlyMatchedInfills = new HashSet<GridPolygonInfill>();

			foreach (var pair in pairs) {
				exactlyMatchedMementos.Add(pair.Item1);
				exactlyMatchedInfills.Add(pair.Item2);

				AddAssociation(pair.Item1, pair.Item2);
			}

			var unmatchedInfillDatas = resourceMap.Snapshot.Infills
												.Where(stub => !exactlyMatchedMementos.Contains(stub))
												.Select(stub => new InfillData<InfillMemento>(stub, stub.BoundingBox))
												.ToArray();
			
			var unmatchedCurrentInfillDatas = gpGroup.AllInfills
														.Where(infill => !exactlyMatchedInfills.Contains(infill))
														.Select(infill => new InfillData<GridPolygonInfill>(infill, infill.BoundingBox))
														.ToArray();

			var apx = gpGroup.Apx;

			// The memento InfillData objects are shared across outer iterations, so each memento
			// polygon is computed at most once.
			foreach(var stub2infillData in unmatchedCurrentInfillDatas) {
				foreach(var stub1data in unmatchedInfillDatas) {
						var pair = new InfillPair(stub1data, stub2infillData);

						if(pair.FindIntersection(resourceMap, ref apx)) {
							// An overlap equal to the memento's area means the old region lies
							// inside the current infill. Several mementos can map to one infill,
							// so the inner loop continues.
							if(apx.Equals(pair.IntersectionArea, stub1data.Area)) {
								AddAssociation(stub1data.Infill, stub2infillData.Infill);
							}
							else if(apx.Equals(pair.IntersectionArea, stub2infillData.Area)) {
								AddAssociation(stub1data.Infill, stub2infillData.Infill);
								break;
							}
						}
				}
			}
		}

		/// <summary>
		/// Stores every memento/infill pair's intersection in the dictionary, or null when the
		/// bounding boxes do not meet. FindUnitedMatchings indexes that dictionary directly, so it
		/// must run after this method. stubArea is taken from the current infill's contour, so a
		/// match means the current infill lies within the memento. Matched infills are added to
		/// completed.
		/// </summary>
		private void FindSubdividedMatchings(ResourceMap resourceMap, GridPolygonGroup gpGroup, HashSet<GridPolygonInfill> completed, Dictionary<Tuple<InfillMemento, GridPolygonInfill>, PolygonClipping.Polygon> intersections) {
			var intersector = new PolygonClipping();

			foreach(var stub in resourceMap.Snapshot.Infills) {
				var stubPolygon = Vect2.CreatePolygonClippingPolygon(
										stub.Nodes
											.Select(ns => resourceMap.NetNodeMap.GetNetNode(ns)?.Position ?? ns.Position)
											.ToList());

				foreach(var current in gpGroup.AllInfills) {
					PolygonClipping.Polygon intersection = null;
					double stubArea = double.NaN;

					if(stub.BoundingBox.Intersect(current.BoundingBox)) {
						intersection = new PolygonClipping.Polygon();
						var currList = current.NetNodes.Select(n => n.Position).ToList();
						var currPolygon = Vect2.CreatePolygonClippingPolygon(currList);

						// The closing point is added after currPolygon is built, so it affects
						// only the area.
						currList.Add(currList[0]);

						stubArea = GeometryUtils.SignedPolygonArea(currList);

						intersector.PolygonClip(PolygonClipping.Operation.INTERSECT, ref stubPolygon, ref currPolygon, ref intersection);
					}

					intersections[new Tuple<InfillMemento, GridPolygonInfill>(stub, current)] = intersection;

					if(intersection != null && intersection.numContours > 0) {
						var intersectionContour = Vect2.GetPolygonClippingPolygonContour(intersection);

						intersectionContour.Add(intersectionContour[0]);

						double intersectionArea = GeometryUtils.SignedPolygonArea(intersectionContour);

						if(ApproximateComparer.Default.Equals(stubArea, intersectionArea)) {
							AddAssociation(stub, current);
							completed.Add(current);
						}
					}
				}
			}
		}

		/// <summary>
		/// Checks only infills not in completed. The memento area comes from NodesLastRepeated at
		/// stored positions, while the intersection used remapped positions. Equal areas associate
		/// the pair.
		/// </summary>
		private void FindUnitedMatchings(ResourceMap resourceMap, GridPolygonGroup gpGroup, HashSet<GridPolygonInfill> completed, Dictionary<Tuple<InfillMemento, GridPolygonInfill>, PolygonClipping.Polygon> intersections) {
			foreach(var current in gpGroup.AllInfills.Except(completed)) {
				foreach(var stub in resourceMap.Snapshot.Infills) {
					var intersection = intersections[new Tuple<InfillMemento, GridPolygonInfill>(stub, current)];

					if(intersection != null && intersection.numContours > 0) {
						double stubArea = GeometryUtils.SignedPolygonArea(stub.NodesLastRepeated);
						var intersectionContour = Vect2.GetPolygonClippingPolygonContour(intersection);

						intersectionContour.Add(intersectionContour[0]);

						double intersectionArea = GeometryUtils.SignedPolygonArea(intersectionContour);

						if(ApproximateComparer.Default.Equals(stubArea, intersectionArea)) {
							AddAssociation(stub, current);
						}
					}
				}
			}
		}
	}
}
