namespace Welnevan.MathF.Extrusion
{
   /// <summary>
   /// Base interface for a visitor to the profile shape.
   /// </summary>
   public interface IProfileShapeVisitor
   {
      /// <summary>
      /// Visitation for a RectangleShape element
      /// </summary>
      void Visit( RectangleShape rectangle );
      /// <summary>
      /// Fallback visitation for all profile element types that are not specifically supported.
      /// </summary>
      void Visit( ProfileShapeBase profile );
      /// <summary>
      /// Visitation for a ProfileShape element.
      /// </summary>
      void Visit( ProfileShape profile );
      /// <summary>
      /// Visitation for a ModifiedShape element.
      /// </summary>
      void Visit( ModifiedShape modifiedProfile );
      /// <summary>
      /// Visitation for a TransformedShape element.
      /// </summary>
      void Visit( TransformedShape transformedShape );
      /// <summary>
      /// Visitation for a CircleShape element.
      /// </summary>
      void Visit( CircleShape circle );
      /// <summary>
      /// Visitation for an EllipseShape element.
      /// </summary>
      void Visit( EllipseShape ellipse );
   }
}
