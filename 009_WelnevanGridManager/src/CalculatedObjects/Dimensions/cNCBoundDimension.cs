/*
 * Holds one end of a dimension as a handle position plus a signed gap, and derives lengths and
 * changes from a pair of such ends. The extensions on INCBoundDimension turn a requested dimension
 * length into a shift, a new handle spacing, a position change descriptor or a bay thickness
 * proxy.
 */
using System;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.GridManager;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.GridManager.Commands;
using Welnevan.ProductModeling;

namespace Welnevan.GridManager.CalculatedObjects.Dimensions {
	public struct DimensionTermination{
		public double Position{get; private set;}
		public double Gap{get; private set;}
		public double AbsGap {
			get { return System.Math.Abs(Gap); }
		}
				
		public DimensionTermination(double position, double gap){
			this.Position = position;
			this.Gap = gap;
		}
		
		/// <summary>
		/// The gap is signed, so a negative gap moves the measured point below the handle position.
		/// </summary>
		public double DimensionPos{
			get{
				return Position + Gap;
			}
		}
		
		public static double GetDimensionLength(DimensionTermination start, DimensionTermination end) {
			return end.DimensionPos - start.DimensionPos;
		}
	}
	
	public static class NCBoundDimensionExtensions {
		/// <summary>
		/// The shift is the requested length minus the current one: from 460 to 500 gives 40, and
		/// shrinking gives a negative value.
		/// </summary>
		public static double GetNetComponentOffset (double changedLength, DimensionTermination startInfo, DimensionTermination endInfo) {
			double dimlen = DimensionTermination.GetDimensionLength(startInfo, endInfo);
			double offset = changedLength - dimlen;
			return offset;
		}
		
		public static double GetNetComponentOffset (this INCBoundDimension dimension, double changedLength) {
			return GetNetComponentOffset(changedLength, dimension.Start, dimension.End);
		}
		
		public static double GetThicknessAfterChange(this INCBoundDimension dimension, double changedDimensionLenth) {
			double nodesOffset = dimension.GetNetComponentOffset(changedDimensionLenth);
			// Gaps stay fixed, so the handle spacing changes by the same amount as the dimension:
			// positions 100 and 600 with shift 40 give 540.
			return dimension.End.Position - dimension.Start.Position + nodesOffset;
		}
		
		public static NCBoundXDimension.PositionChangeDescriptor CreatePositionChangeDescriptor (this INCBoundDimension dimension, double changedDimensionLenth) {
			double newThickness = dimension.GetThicknessAfterChange(changedDimensionLenth);
			return new NCBoundXDimension.PositionChangeDescriptor(dimension.Start.Position, dimension.End.Position, newThickness);
		}
		
		/// <summary>
		/// On a variable typed as NCBoundXDimension the instance method with the same name wins
		/// over this extension; this one always passes a null root template proxy.
		/// </summary>
		public static GChangeBayThicknessCommand.Proxy CreateChangeCommandProxy(this INCBoundDimension dimension, BayExtensionMode extensionMode, double changedDimensionLenth, ChainingMode chainingMode) {
			double newThickness = dimension.GetThicknessAfterChange(changedDimensionLenth);
			return new GChangeBayThicknessCommand.Proxy(dimension.Orientation.OppositeOrientation(), dimension.Start.Position, dimension.End.Position, newThickness, extensionMode, chainingMode, null);
		}
	}
}
