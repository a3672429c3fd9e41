using System;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching.P3P
{
    /// <summary>
    /// A point projected to infinity (homogeneous w of zero), as when the camera stands on it.
    /// </summary>
    public class HomogeneousPoint4DIsIdeal : Exception
    {
        public HomogeneousPoint4DIsIdeal() : base("The homogeneous point is ideal (w = 0).")
        {
        }
    }
}
