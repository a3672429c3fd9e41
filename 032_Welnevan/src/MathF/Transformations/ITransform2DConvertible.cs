namespace Welnevan.MathF.Transformations
{
   /// <summary>
   /// Defines an interface for classes that allow themselves to be converted to Transform2D.
   /// </summary>
   public interface ITransform2DConvertible
   {
      /// <summary>
      /// Converts this to a Transform2D.
      /// </summary>
      Transform2D ToTransform2D();
   }
}
