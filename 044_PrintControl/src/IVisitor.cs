/*
 * Declares one visit callback for each SVG element kind handled: polygon, path, text, line and
 * circle.
 */
using SVGLib;
namespace PrintControl
{
	internal interface IVisitor
	{
		void VisitSvgPolygon(SvgPolygon pPolygon);
		void VisitSvgPath(SvgPath pPath);
		void VisitSvgText(SvgText pText);
		void VisitSvgLine(SvgLine pLine);
		void VisitSvgCircle(SvgCircle pCircle);
	}
}
