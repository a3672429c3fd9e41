using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.MathF.Extrusion
{
   /// <summary>
   /// Base interface for all profile shapes.
   /// </summary>
   public interface IProfileShape : IPath
   {
      /// <summary>
      /// The definition manager that is used to communicate with the UI.
      /// </summary>
      IDefinitionManager ProfileDefinition { get; }

      /// <summary>
      /// Switches smoothing of the shape at the given index to the given smoothing technique.
      /// </summary>
      /// <param name="idx">The index of the shape.</param>
      /// <param name="smoothingTechnique">The new smoothing technique.</param>
      void ChangeSmoothing( int idx, SmoothingTechnique smoothingTechnique );

      /// <summary>
      /// Executes a single visitation on the given profile shape visitor.
      /// </summary>
      /// <param name="visitor">The profile shape visitor whose Visit method to execute.</param>
      void Accept( IProfileShapeVisitor visitor );
   }
}
