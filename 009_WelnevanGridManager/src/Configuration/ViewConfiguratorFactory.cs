/*
 * Abstract source of drawing resources and parameters for grid objects. Subclasses must supply
 * handle, dimension, segment and extern connection appearance, while detailed dimensions and arc
 * segments fall back to the overall dimension and straight segment resources. Drawing priorities
 * default to one DrawingPriorities instance per factory. The debug resources are built lazily on
 * first access from the drawing's factory, registered with the drawing and then cached in fields.
 */
using Welnevan.GridManager.GridObjects;
using VisualDrawing;
using VisualDrawing.Graphics;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.GridManager.Configuration
{
	public abstract class ViewConfiguratorFactory
	{
		#region fundamental appearance

		public abstract GraphicNCHandleParameters		GraphicNCHandleParameters { get; }

		public abstract VisualGraphicsResource			NetComponentLineRsc { get; }

		public abstract VisualGraphicsResource			NetComponentHandleRsc { get; }

		public abstract GraphicBayHandleParameters		GraphicBayHandleParameters { get; }

		public abstract VisualGraphicsResource			BayHandleRsc { get; }

		public abstract GraphicDimensionParameters		GraphicOverallDimensionParameters { get; }

		public abstract VisualGraphicsResource			OverallDimensionRsc { get; }

		public abstract GraphicDimensionParameters		GraphicDetailedDimensionParameters { get; }

		public abstract VisualGraphicsResource			PolygonShapeAndContourRsc { get; }

		public abstract VisualGraphicsResource			StraightSegmentRsc { get; }

		public abstract VisualGraphicsResource			ExternConnectionRsc { get; }

		#endregion


		#region optional appearance members

		/// <summary>
		/// Uses the overall dimension resource unless a subclass overrides it.
		/// </summary>
		public virtual VisualGraphicsResource			DetailedDimensionRsc
		{
			get
			{
				return OverallDimensionRsc;
			}
		}
		/// <summary>
		/// Uses the straight segment resource unless a subclass overrides it.
		/// </summary>
		public virtual VisualGraphicsResource			ArcSegmentRsc
		{
			get
			{
				return StraightSegmentRsc;
			}
		}
		#endregion

		public virtual DrawingPriorities DrawingPriorities
		{
			get
			{
				return mDefaultDrawingPriorities;
			}
		}

		public VisualDrawingDevice Device
		{
			get;
		}

		protected VisualDrawingDatabase	Drawing
		{
			get;
		}

		/// <summary>
		/// Created with the field defaults; the DrawingPriorities property returns it unless
		/// overridden.
		/// </summary>
		protected DrawingPriorities mDefaultDrawingPriorities = new DrawingPriorities();

		/// <summary>
		/// The debug resource getters read Drawing, so it must be non-null before they are used.
		/// </summary>
		protected ViewConfiguratorFactory(VisualDrawingDatabase pDrawing, VisualDrawingDevice pDevice)
		{
			Drawing		=	pDrawing;
			Device		=	pDevice;
		}


		#region optional debug appearances

		public virtual VisualGraphicsResource			DebugNetNodeRsc
		{
			get
			{
				// Built once and added to the drawing; later calls return the cached resource
				// without adding it again.
				if (mDebugNetNodeRsc == null)
				{
					var yRsc =		Drawing.Factory.GetGraphicsResource();

					var yPen		=	new VisualPen(
											Blue,
											1,
											VisualPen.LineStyles.Solid);

					var yBrush		=	new VisualBrush(
											Purple,
											VisualBrush.FillStyles.Transparent);

					var yErrBrush	=	new VisualBrush(
											Red,
											VisualBrush.FillStyles.Transparent);

					yRsc.SetPen(yPen);
					// The second slot gets the red error brush and the other three get the purple
					// brush.
					yRsc.SetBrushes(yBrush, yErrBrush, yBrush, yBrush);

					Drawing.AddResource(yRsc);

					mDebugNetNodeRsc = yRsc;
				}

				return mDebugNetNodeRsc;				
			}
		}

		public virtual VisualGraphicsResource			DebugSubdivisionRsc
		{
			get
			{
				if (mDebugSubdivisionRsc == null)
				{
					var yRsc =		Drawing.Factory.GetGraphicsResource();

					var yPen		=	new VisualPen(
											Blue,
											1,
											VisualPen.LineStyles.Solid);

					yRsc.SetPen(yPen);
					Drawing.AddResource(yRsc);

					mDebugSubdivisionRsc = yRsc;
				}

				return mDebugSubdivisionRsc;				
			}
		}

		public virtual double							DebugNetNodeCircleRadius
		{
			get
			{
				return 1;
			}
		}

		protected static readonly Vect4					Purple = new Vect4(0.7, 0, 0.7, 1);
		protected static readonly Vect4					Blue = Vect4.Blue;
		protected static readonly Vect4					Red = Vect4.Red;
		/// <summary>
		/// Protected so subclasses can replace or reset the cached node resource; the subdivision
		/// cache is private.
		/// </summary>
		protected VisualGraphicsResource				mDebugNetNodeRsc;
		private VisualGraphicsResource					mDebugSubdivisionRsc;


		#endregion
	}
}
