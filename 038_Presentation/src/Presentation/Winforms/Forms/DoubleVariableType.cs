/*
 * Real is explicitly -1, so Distance, Angle and Variable implicitly take 0, 1 and 2.
 */
namespace Presentation.Winforms.Forms
{
    internal enum DoubleVariableType
    {
        Real = -1,
        Distance,
        Angle,
        Variable
    }
}
