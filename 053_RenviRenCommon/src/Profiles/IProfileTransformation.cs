/*
 * Read-only profile transformation: rotation angle, 2D translation and per-axis mirror flags.
 */
using Welnevan.MathF.LinearAlgebra;

namespace RenviRen.Common.Profiles {
    public interface IProfileTransformation
    {
        float RotationAngle { get; }
        Vect2F Translation { get; }

        bool MirrorX { get; }
        bool MirrorY { get; }
    }
}
