namespace VisualDrawing.CADInterop
{
    /// <summary>
    /// Provides function to tell the number of segments that shall be converted per arc depending on their radius and sweep angle.
    /// </summary>
    public interface IArcSegmentationStrategy
    {
        /// <summary>
        /// Returns the number of segments in which an arc shall be splitted.
        /// </summary>
        /// <param name="radius">The radius of the arc.</param>
        /// <param name="sweepAngle">The sweep angle of the arc.</param>
        uint GetNumberOfSegments(double radius, double sweepAngle);
    }
}
