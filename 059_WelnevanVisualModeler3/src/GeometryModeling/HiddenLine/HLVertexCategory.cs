/*
 * Internal hidden-line vertex categories, with Invisible as the zero default.
 */
namespace Welnevan.VisualModeler3.GeometryModeling.HiddenLine
{
	enum HLVertexCategory
	{
		Invisible = 0, InnerVertex, BoundaryVertex
	}
}
