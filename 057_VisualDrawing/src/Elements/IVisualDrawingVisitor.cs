/*
 * Visitor contract over the drawing element types, with one Visit overload per element type and a
 * general overload for the base element class.
 */
namespace VisualDrawing.Elements
{
	public interface IVisualDrawingVisitor
	{
		/// <summary>
		/// C# picks an overload from the static type at compile time, so an argument typed only as
		/// VisualDrawingElement always reaches this overload.
		/// </summary>
		void Visit(VisualDrawingElement element);
		void Visit(VisualSymbol symbol);
		void Visit(VisualAngleDimension angleDimension);
		void Visit(VisualCADDimension cadDimension);
		void Visit(VisualDimension dimension);
		void Visit(VisualLockableDimension lockableDimension);
		void Visit(VisualDot dot);
		void Visit(VisualCurve curve);
		void Visit(VisualLine line);
		void Visit(VisualSimpleArc simpleArc);
		void Visit(VisualEllipticalArc ellipticalArc);
		void Visit(VisualPolyCurve polyCurve);
		void Visit(VisualCircle circle);
		void Visit(VisualEllipse ellipse);
		void Visit(VisualShape shape);
		void Visit(VisualPicture picture);
		void Visit(VisualText text);
	}
}
