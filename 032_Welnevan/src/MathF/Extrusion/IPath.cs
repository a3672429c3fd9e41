using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;

namespace Welnevan.MathF.Extrusion
{
   /// <summary>
   /// Defines an interface for parametric paths that form a profile's node.
   /// </summary>
   public interface IPath : IDuplicatable
   {
      /// <summary>
      /// Switches the path's smoothing technique to the given smoothing technique.
      /// </summary>
      /// <param name="smoothingTechnique">The new smoothing technique.</param>
      void ChangeSmoothing( SmoothingTechnique smoothingTechnique );

      /// <summary>
      /// The definition manager that is used to communicate with the UI.
      /// </summary>
      IDefinitionManager PathDefinition { get; }

      /// <summary>
      /// Attempts to reverses the direction of the path.
      /// </summary>
      /// <returns>True if the reversal was successful, otherwise false.</returns>
      bool TryReverse();
   }
}
