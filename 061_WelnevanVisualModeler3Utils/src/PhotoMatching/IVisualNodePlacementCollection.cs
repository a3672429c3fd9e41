using System.Collections.Generic;
using System.Linq;
using Welnevan.MathF.Geometry;
using MathNet.Numerics;
using Welnevan.MathF;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching
{
    /// <summary>
    /// Contract for a collection of photo placements that can be listed through Placements and have
    /// an individual placement removed by passing the same PhotoPlacement instance.
    /// </summary>
    public interface IVisualNodePlacementCollection
    {
        /// <summary>
        /// Provides an explicit list of Placements in the collection.
        /// </summary>
        IEnumerable<PhotoPlacement> Placements { get; }

        /// <summary>
        /// Removes the specified Placement from the collection.
        /// </summary>
        /// <param name="placement"><see cref="PhotoPlacement"/> instance to remove.</param>
        void Remove(PhotoPlacement placement);
    }
}
