/*
 * Models a dimension measured between two net component positions, each shifted by a signed gap,
 * over a fixed set of grid polygons. Length is taken between the shifted positions of Start and
 * End, and a requested new length becomes a new handle spacing through the INCBoundDimension
 * extensions, which feed either the modification command or a bay thickness proxy.
 * CreateCenterlineDimension builds the zero-gap case straight from two handles.
 */
#region USINGS
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Geom = Welnevan.Math.Geometry;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.Commands.DimensionCommands;
using Welnevan.Math;

using Welnevan.ProductModeling;
#endregion USINGS

namespace Welnevan.GridManager.CalculatedObjects.Dimensions {	
	public class NCBoundXDimension: XDimension, INCBoundDimension{
		#region FIELDS
			private GridPolygon[] _gridPolygons;
		#endregion 
		
		public Geom.Orientation Orientation {get; private set;}
		public int PositionId {get; private set;}
		public DimensionTermination Start {get; private set;}
		public DimensionTermination End {get; private set;}
		public Geom.AABB2 GridPolygonsBB {get; private set;}
		public IEnumerable<GridPolygon> GridPolygons {get {return _gridPolygons;}}
		public double Length {
			get {
				return DimensionTermination.GetDimensionLength(Start, End);
			}
		}
		public NCBoundXDimension(){}
		
		/// <summary>
		/// gridPolygons must not be empty, since First() supplies the owner group; an array
		/// argument is kept as the same instance rather than copied. The default PositionId of -1
		/// is also what CreateCenterlineDimension passes.
		/// </summary>
		public NCBoundXDimension(Geom.Orientation orientation, XDimensionTargets target, double startNcPosition, double startNcGap, double endNcPosition, double endNcGap, IEnumerable<GridPolygon> gridPolygons, int positionNumber=-1):base(gridPolygons.First().OwnerGroup, target){
			Orientation = orientation;
			PositionId = positionNumber;
			
			Start = new DimensionTermination(startNcPosition, startNcGap);
			End = new DimensionTermination(endNcPosition, endNcGap);
			
			if( gridPolygons is GridPolygon[] )
				_gridPolygons = (GridPolygon[])gridPolygons;
			else
				_gridPolygons = gridPolygons.ToArray();
			GridPolygonsBB = Geom.AABB2.Union(_gridPolygons.Select(gp=>gp.BoundingBox));
			PostConstruct();
		}
		
		public static NCBoundXDimension CreateCenterlineDimension(NetComponentHandle startNCH, NetComponentHandle endNCH){
			// The start handle's owner group is itself used as the polygon sequence.
			var gridPolygons = startNCH.OwnerGroup;
			return CreateCenterlineDimension(startNCH, endNCH, gridPolygons);
		}
		
		public static NCBoundXDimension CreateCenterlineDimension(NetComponentHandle startNCH, NetComponentHandle endNCH, IEnumerable<GridPolygon> gridPolygons){
			// Both handles must share one orientation; the dimension takes the other one, because
			// it measures across them.
			if( startNCH.Orientation != endNCH.Orientation)
				throw new ArgumentException("!");
			return new NCBoundXDimension(startNCH.Orientation.OppositeOrientation(),
			                            XDimensionTargets.CenterLines,
			                            startNCH.Position,
			                            0,
			                            endNCH.Position, 
			                            0,
			                            gridPolygons, -1);
		}

		public override Command CreateModificationCommand(BayExtensionMode extensionMode, double changedDimensionLenth) {
			return new ChangeNCBoundXDimensionCommand(this, extensionMode, changedDimensionLenth);
		}
		
		public override GChangeBayThicknessCommand.Proxy CreateChangeCommandProxy (BayExtensionMode extensionMode, double changedDimensionLenth, ChainingMode chainingMode, IRootTemplateProxy rootTemplateProxy = null) {
			// Example: start at 100 with gap 20, end at 600 with gap -20 gives length 460; asking
			// for 500 shifts by 40, so the new thickness is 500 + 40 = 540.
			double newThickness = this.GetThicknessAfterChange(changedDimensionLenth);
			// The proxy is given the orientation back-converted to that of the handles.
			return new GChangeBayThicknessCommand.Proxy(this.Orientation.OppositeOrientation(), this.Start.Position, this.End.Position, newThickness, extensionMode, chainingMode, rootTemplateProxy);
		}

		#region OVERRIDEN STUFF
			public override string ToString () {
				return string.Format("DIM[{0} ->{1}]", this.Start.Position, this.End.Position);
			}
			
			public override void CopyTo (ProjectElement other, DuplicationContext ctx) {
				base.CopyTo (other, ctx);
				var other_ = (NCBoundXDimension)other;
				other_.End = this.End;
				other_.Start = this.Start;
				other_._gridPolygons = ctx.Duplicate(_gridPolygons);
				other_.GridPolygonsBB = GridPolygonsBB;
				other_.Orientation = Orientation;
				other_.PositionId = PositionId;
			}
		#endregion OVERRIDES
		/// <summary>
		/// Carries the current handle positions together with the thickness wanted after a change.
		/// </summary>
		public struct PositionChangeDescriptor{
			public readonly double StartNcPos;
			public readonly double EndNcPos;
			public readonly double NewThickness;
			
			public PositionChangeDescriptor(double startNcPos, double endNcPos, double newThickness) {
				this.StartNcPos = startNcPos;
				this.EndNcPos = endNcPos;
				this.NewThickness = newThickness;
			}
		}
	}
}
