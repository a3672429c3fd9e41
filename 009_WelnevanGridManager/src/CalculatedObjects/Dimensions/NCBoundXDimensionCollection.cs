/*
 * Builds the chained dimensions between neighbouring visible handle positions of a polygon set,
 * once for horizontal and once for vertical dimensions. For each position, Build gets the handle,
 * the polygons with a contour vertex on it, and its start and end gaps. Then each pair of
 * neighbours becomes a dimension unless their boundary polygon sets are both non-empty and
 * disjoint. Dimensions are looked up by orientation and by the index of their start handle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Commands;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.ProductModeling;

namespace Welnevan.GridManager.CalculatedObjects.Dimensions {
	public class NCBoundXDimensionCollection: GridObject, IEnumerable<NCBoundXDimension>{
		#region FIELDS
		private GridPolygon[] _gridPolygons;
		private List<NCBoundXDimension> _dimensions = new List<NCBoundXDimension>();
		#endregion
		#region PROPS
		/// <summary>
		/// Bestimmungsweise des Gaps der Ausgangs- und Endpositionen.
		/// </summary>
		public XDimensionTargets Targets{ get; private set;}
		#endregion PROPS
		
		#region CT
		public NCBoundXDimensionCollection(){}
		
		public NCBoundXDimensionCollection(XDimensionTargets targets, IEnumerable<GridPolygon> gridPolygons):base(gridPolygons.First().OwnerGroup){
			this.Targets = targets;
			
			if ( gridPolygons is GridPolygon[] )
				_gridPolygons = (GridPolygon[])gridPolygons;
			else
				_gridPolygons = gridPolygons.ToArray();
			
			// Horizontal dimensions are built first, so they come before all vertical ones in the
			// list and in enumeration.
			Build(Orientation.Horizontal);
			Build(Orientation.Vertical);

			PostConstruct();
		}
		#endregion
		
		#region INTERNALS
		public NCBoundXDimension GetDimension(Orientation orientation, int positionId){
			// First() throws when no dimension matches, which includes the ids of neighbour pairs
			// that Build skipped.
			return _dimensions.First( (NCBoundXDimension dim) => dim.Orientation == orientation && dim.PositionId == positionId);
		}
		
		public NCBoundXDimension GetHorizontalDimension(int positionId){
			return GetDimension(Orientation.Horizontal, positionId);
		}
		
		public NCBoundXDimension GetVerticalDimension(int positionId){
			return GetDimension(Orientation.Vertical, positionId);
		}
		
		private void Build(Orientation orientation){
			Orientation oc = orientation.OppositeOrientation(); ///not to be confused with opposite: senkrechte Strecken sind trotzdem vertical orientiert
			double[] pos = OwnerGroup.GetVisibleHandlePositions(orientation, _gridPolygons);
			// When building vertical dimensions the handles are horizontal, and their start and
			// end gaps are swapped before use.
			bool mustSwap = oc == Orientation.Horizontal;
			
			var startGaps = new double[pos.Length];
			var endGaps = new double[pos.Length];
			var handles = new NetComponentHandle[pos.Length];
			var bndGPs = new ISet<GridPolygon>[pos.Length];
			
			//alle ermitteln
			for ( int i = 0; i < pos.Length; i++ ) {
				var nch = OwnerGroup.GetHandle(oc, pos[i]);
				handles[i] = nch;
				bndGPs[i] = GetBoundaryPolygons(nch);
				OwnerGroup.ExtendedModel.GetGaps(nch, Targets, _gridPolygons, out startGaps[i], out endGaps[i]);
				if( mustSwap ) {
					GMUtils.Swap(ref startGaps[i], ref endGaps[i]);
				}
			}
			
			for ( int i = 0; i < handles.Length-1; i++ ) {
				var startNch = handles[i];
				var endNch = handles[i+1];
				
				var bndGPs1 = bndGPs[i];
				var bndGPs2 = bndGPs[i+1];
				
				// An empty boundary set on either side always produces a dimension; otherwise the
				// two handles must touch a common polygon.
				if( bndGPs1.Count == 0 || bndGPs2.Count == 0 || bndGPs1.Intersect(bndGPs2).Any()){
					var dim = new NCBoundXDimension(orientation,
					                                Targets,
					                                startNch.Position, startGaps[i],
					                                endNch.Position, endGaps[i+1],
					                                _gridPolygons, i);
					_dimensions.Add(dim);
				}
			}
			
		}
		
		private ISet<GridPolygon> GetBoundaryPolygons (NetComponentHandle nch) {
			return new HashSet<GridPolygon>(_gridPolygons.Where(gp=>IsAtBoundaryOfGp(nch, gp)));
		}
		
		/// <summary>
		/// A horizontal handle matches a vertex by its y coordinate, a vertical one by x, both
		/// through the group's approximate comparison.
		/// </summary>
		private static bool IsAtBoundaryOfGp (NetComponentHandle nch, GridPolygon gp) {
			var apx = gp.OwnerGroup.Apx;
			return nch.Orientation == Orientation.Horizontal ? 
				gp.ContourPolygon.Vertices.Any(v=>apx.Equals(v.y, nch.Position)) :
				gp.ContourPolygon.Vertices.Any(v=>apx.Equals(v.x, nch.Position));
		}
		#endregion INTERNALS
		
		public override void Remove () {
			// Every owned dimension is removed before the collection itself.
			foreach ( var dim in _dimensions ) {
				dim.Remove();
			}
			base.Remove();
		}
		
		#region FROM PROJECTELEMENT
		public override GMEntities EntityType {
			get {
				return GMEntities.XDimensions;
			}
		}
		
		public override void CopyTo (ProjectElement other, DuplicationContext ctx) {
			base.CopyTo (other, ctx);
			var other_ = (NCBoundXDimensionCollection)other;
			other_.Targets = this.Targets;
			other_._dimensions = ctx.Duplicate(_dimensions);
			other_._gridPolygons = ctx.Duplicate(_gridPolygons);
		}
		#endregion

		#region IENUMERABLE
		public IEnumerator<NCBoundXDimension> GetEnumerator () {
			return _dimensions.GetEnumerator(); //not thread safe
		}

		IEnumerator IEnumerable.GetEnumerator () {
			return _dimensions.GetEnumerator();
		}
		#endregion IENUMERABLE
	}
}
