/*
 * Declares a class with no members, internal by default, in the grid manager namespace.
 */
namespace Welnevan.GridManager
{
    class GridPolygonFilterDelegate
    {
    }
}
