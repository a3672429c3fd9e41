using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;

namespace Welnevan.MathF.Extrusion
{
   /// <summary>
   /// Defines an interface to an evaluated and discretized path that can be used to extrude profiles.
   /// </summary>
   public interface IEvaluatedPath : IPath, IDuplicatable
   {
      /// <summary>
      /// The vertices of the discretized path.
      /// </summary>
      Vect3[] PathVertices { get; }
      /// <summary>
      /// A mask indicating which vertices, if any, are smooth.
      /// </summary>
      bool[] SmoothMask { get; }
      /// <summary>
      /// A value indicating whether the path is closed.
      /// </summary>
      bool Closed { get; }
   }
}
