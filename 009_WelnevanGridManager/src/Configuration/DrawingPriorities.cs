/*
 * Holds the drawing priority values that drawing code passes when it creates visual elements, such
 * as the straight segment priority used for movement previews. The parameterless constructor keeps
 * the field defaults; the other replaces all ten values at once.
 */
namespace Welnevan.GridManager.Configuration
{
	public class DrawingPriorities
	{
		public readonly int		GridPolygonPriority = 10;
		public readonly int		ContourPriority = 25;
		public readonly int		StraightSegmentPriority = 50;
		public readonly int		NetComponentLinePriority = 20;
		public readonly int		ArcSegmentPriority = 55;
		public readonly int		NetComponentHandlePriority = 30;
		public readonly int		ExternConnectionPriority = 70;
		public readonly int		DimensionPriority = 25;
		public readonly int		BayHandlePriorty = 28;
		/// <summary>
		/// Nothing in this class checks that the other priorities stay below this value.
		/// </summary>
		public readonly int		MaxPriority = 1000;

		/// <summary>
		/// Keeps the initializer values, so for example straight segments (50) get a higher
		/// priority than grid polygons (10).
		/// </summary>
		public DrawingPriorities()
		{
		}

		/// <summary>
		/// The fields are readonly, so these assignments override the initializers; after
		/// construction the values cannot change.
		/// </summary>
		public DrawingPriorities(int gridPolygonPriority,
			int contourPriority,
			int straightSegmentPriority,
			int netComponentLinePriority,
			int arcSegmentPriority,
			int netComponentHandlePriority,
			int externConnectionPriority,
			int dimensionPriority,
			int bayHandlePriority,
			int maxPriority)
		{
			this.GridPolygonPriority = gridPolygonPriority;
			this.ContourPriority = contourPriority;
			this.StraightSegmentPriority = straightSegmentPriority;
			this.NetComponentLinePriority = netComponentLinePriority;
			this.ArcSegmentPriority = arcSegmentPriority;
			this.NetComponentHandlePriority = netComponentHandlePriority;
			this.ExternConnectionPriority = externConnectionPriority;
			this.DimensionPriority = dimensionPriority;
			this.BayHandlePriorty = bayHandlePriority;
			this.MaxPriority = maxPriority;
		}
	}
}
