/*
 * Camera contract that exposes view, projection and inverse projection matrices together with eye
 * location, look direction and up vectors. It adds two Fit overloads, one of which takes an
 * axis-aligned bounding box, and links the camera to a render canvas.
 */
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Geometry;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.Presentation
{
	public interface ICamera : IDuplicatable
	{
		ICameraCanvas RenderData { get; set; }

		Matrix4F ViewMatrix { get; }

		Matrix4F ProjectionMatrix { get; }

		Matrix4F InverseProjectionMatrix { get; }

		Vect3F EyeLocation { get; }

		Vect3F LookDirection { get; }

		Vect3F UpDir { get; }

		void Fit();

		void Fit(AABB3F bb);
	}
}
