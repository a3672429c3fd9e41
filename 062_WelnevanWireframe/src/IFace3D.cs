/*
 * Planar face in 3D: its 2D polygon, normal, and a transform with its inverse.
 */
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Wireframe
{
    public interface IFace3D
    {
        Matrix4x4 Transform { get; }
        Matrix4x4 InverseTransform { get; }
        SimplePolygon2 Polygon2D { get; }
        Vect3 Normal { get; }
    }
}
