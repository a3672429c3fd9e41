/*
 * Tool phases with explicit numbers for node, edge, infill and face division steps.
 */
namespace FwkEditor3D.Tools
{
    public enum Phase
    {
        Node = 0,
        Edge = 1,
        ColinearEdge = 2,
        Infill = 3,
        FaceDivision = 4
    }
}
