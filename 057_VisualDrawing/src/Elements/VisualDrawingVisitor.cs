/*
 * A default visitor where each typed Visit overload passes the element, cast to its base type, to
 * the overload for that base. Calls climb the type chain until they end in
 * Visit(VisualDrawingElement), which does nothing. A subclass overrides only the overloads it
 * needs. For example, a VisualLockableDimension goes to VisualDimension, then VisualSymbol, then
 * VisualDrawingElement.
 */
namespace VisualDrawing.Elements
{
	/// <summary>
	/// Basic visual drawing visitor. All function delegate its work
	/// to its base class.
	/// </summary>
	public class VisualDrawingVisitor : IVisualDrawingVisitor
	{
		#region IVisualDrawingVisitor Members

		/// <summary>
		/// This is the end of every forwarding chain, and it is empty, so element kinds with no
		/// override are ignored.
		/// </summary>
		public virtual void Visit(VisualDrawingElement element)
		{

		}

		public virtual void Visit(VisualSymbol symbol)
		{
			// The cast picks the base overload at compile time; without it the call would resolve
			// to this same overload and recurse.
			Visit(symbol as VisualDrawingElement);
		}

		public virtual void Visit(VisualAngleDimension angleDimension)
		{
			Visit(angleDimension as VisualSymbol);
		}

		public virtual void Visit(VisualCADDimension cadDimension)
		{
			Visit(cadDimension as VisualSymbol);
		}

		public virtual void Visit(VisualDimension dimension)
		{
			Visit(dimension as VisualSymbol);
		}

		public virtual void Visit(VisualLockableDimension lockableDimension)
		{
			Visit(lockableDimension as VisualDimension);
		}



		public virtual void Visit(VisualDot dot)
		{
			Visit(dot as VisualDrawingElement);
		}

		public virtual void Visit(VisualCurve curve)
		{
			Visit(curve as VisualDrawingElement);
		}

		public virtual void Visit(VisualLine line)
		{
			Visit(line as VisualCurve);
		}

		public virtual void Visit(VisualSimpleArc simpleArc)
		{
			Visit(simpleArc as VisualCurve);
		}

		public virtual void Visit(VisualEllipticalArc ellipticalArc)
		{
			Visit(ellipticalArc as VisualCurve);
		}

		public virtual void Visit(VisualPolyCurve polyCurve)
		{
			Visit(polyCurve as VisualDrawingElement);
		}

		public virtual void Visit(VisualCircle circle)
		{
			Visit(circle as VisualDrawingElement);
		}

		public virtual void Visit(VisualEllipse ellipse)
		{
			Visit(ellipse as VisualDrawingElement);
		}

		public virtual void Visit(VisualShape shape)
		{
			Visit(shape as VisualDrawingElement);
		}

		public virtual void Visit(VisualPicture picture)
		{
			Visit(picture as VisualDrawingElement);
		}

		public virtual void Visit(VisualText text)
		{
			Visit(text as VisualDrawingElement);
		}

		#endregion
	}
}
