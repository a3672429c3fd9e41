/*
 * Converts vectors, matrices, planes, boxes and colours between the program's math types and
 * XNA's. It also provides two helpers built on these conversions: copying directional light
 * settings onto an XNA light, and turning a screen point into a world-space pick ray. Matrix
 * element mIJ always maps to MIJ, so row and column order carry over unchanged in both directions.
 */
using System.Linq;
using Welnevan.VisualModeler3.Presentation.Platform.Renderables;
using Welnevan.VisualModeler3.SceneGraph;

using Vector2F = Welnevan.MathF.LinearAlgebra.Vect2F;
using SpriteFont = Microsoft.Xna.Framework.Graphics.SpriteFont;

namespace Welnevan.VisualModeler3.Presentation.Xna
{
	static class CC
	{
		/// <summary>
		/// Measures with the XNA font and returns the width and height as the program's own vector
		/// type.
		/// </summary>
		public static Vector2F MeasureString(SpriteFont font, string text)
		{
			Microsoft.Xna.Framework.Vector2 v = font.MeasureString(text);
			return new Vector2F(v.X, v.Y);
		}
		/// <summary>
		/// Copies only Enabled, the two colours and Direction; any other state on the XNA light is
		/// left as it was.
		/// </summary>
		public static void ApplyOn(this DirectionalLightParameters lightParameters, Microsoft.Xna.Framework.Graphics.DirectionalLight light)
		{
			light.Enabled = lightParameters.Enabled;
			light.DiffuseColor = ToXna(lightParameters.DiffuseColor);
			light.SpecularColor = ToXna(lightParameters.SpecularColor);
			light.Direction = ToXna(lightParameters.Direction);
		}
		/// <summary>
		/// Unprojects the screen point at depth 0 and at depth 1 through the camera's projection
		/// and view, with an identity world. Both points are therefore in world space. The ray
		/// starts at the depth-0 point and its direction is the normalized difference from the
		/// depth-0 point to the depth-1 point. screenPosition is in the viewport's pixel
		/// coordinates, as Viewport.Unproject expects.
		/// </summary>
		public static MathF.Geometry.RayF PickRay(Microsoft.Xna.Framework.Graphics.Viewport viewport, ICamera camera, float aspectRatio, MathF.LinearAlgebra.Vect2F screenPosition){
			var nearScreenPosition = new Microsoft.Xna.Framework.Vector3 (screenPosition.x, screenPosition.y, 0);
			var farScreenPosition = new Microsoft.Xna.Framework.Vector3 (screenPosition.x, screenPosition.y, 1);

			var viewM = ToXna(camera.ViewMatrix);
			var projectionM = ToXna(camera.ProjectionMatrix);

			nearScreenPosition = viewport.Unproject (nearScreenPosition, projectionM, viewM, Microsoft.Xna.Framework.Matrix.Identity);
			farScreenPosition = viewport.Unproject (farScreenPosition, projectionM, viewM, Microsoft.Xna.Framework.Matrix.Identity);
			var direction = Microsoft.Xna.Framework.Vector3.Normalize(farScreenPosition - nearScreenPosition);

			return new MathF.Geometry.RayF (FromXna(nearScreenPosition), FromXna(direction));
		}
		public static Microsoft.Xna.Framework.Vector2 ToXna(Vector2F v)
		{
			return new Microsoft.Xna.Framework.Vector2(v.x, v.y);
		}
		public static Microsoft.Xna.Framework.Vector3 ToXna(MathF.LinearAlgebra.Vect3F v)
		{
			return new Microsoft.Xna.Framework.Vector3 (v.x, v.y, v.z);
		}
		public static Microsoft.Xna.Framework.Vector4 ToXna(MathF.LinearAlgebra.Vect4F v)
		{
			return new Microsoft.Xna.Framework.Vector4 (v.x, v.y, v.z, v.w);
		}
		public static Microsoft.Xna.Framework.BoundingBox ToXna(MathF.Geometry.AABB3F bb)
		{
			return new Microsoft.Xna.Framework.BoundingBox(ToXna(bb.Min), ToXna(bb.Max));
		}
		/// <summary>
		/// The ref overloads give the same result as the by-value ones but avoid copying the struct
		/// argument.
		/// </summary>
		public static Microsoft.Xna.Framework.BoundingBox ToXna(ref MathF.Geometry.AABB3F bb)
		{
			return new Microsoft.Xna.Framework.BoundingBox(ToXna(bb.Min), ToXna(bb.Max));
		}
		public static Microsoft.Xna.Framework.Matrix ToXna(MathF.LinearAlgebra.Matrix4F a)
		{
			var result = new Microsoft.Xna.Framework.Matrix ();
			result.M11 = a.m11;
			result.M12 = a.m12;
			result.M13 = a.m13;
			result.M14 = a.m14;

			result.M21 = a.m21;
			result.M22 = a.m22;
			result.M23 = a.m23;
			result.M24 = a.m24;

			result.M31 = a.m31;
			result.M32 = a.m32;
			result.M33 = a.m33;
			result.M34 = a.m34;

			result.M41 = a.m41;
			result.M42 = a.m42;
			result.M43 = a.m43;
			result.M44 = a.m44;

			return result;
		}
		public static Microsoft.Xna.Framework.Matrix ToXna(ref MathF.LinearAlgebra.Matrix4F a)
		{
			var result = new Microsoft.Xna.Framework.Matrix ();
			result.M11 = a.m11;
			result.M12 = a.m12;
			result.M13 = a.m13;
			result.M14 = a.m14;

			result.M21 = a.m21;
			result.M22 = a.m22;
			result.M23 = a.m23;
			result.M24 = a.m24;

			result.M31 = a.m31;
			result.M32 = a.m32;
			result.M33 = a.m33;
			result.M34 = a.m34;

			result.M41 = a.m41;
			result.M42 = a.m42;
			result.M43 = a.m43;
			result.M44 = a.m44;

			return result;
		}
		/// <summary>
		/// Embeds a 3x3 matrix as a 2D transform in a 4x4. The upper-left 2x2 is copied as is, and
		/// the third row's m31 and m32 become the translation M41 and M42. m13, m23 and m33 are
		/// dropped, and everything else stays identity. For example, a third row of (5, 7, 1) gives
		/// an XNA matrix that moves x by 5 and y by 7 and leaves z unchanged.
		/// </summary>
		public static Microsoft.Xna.Framework.Matrix ToXna(ref MathF.LinearAlgebra.Matrix3F a)
		{
			Microsoft.Xna.Framework.Matrix result = Microsoft.Xna.Framework.Matrix.Identity;
			result.M11 = a.m11;
			result.M12 = a.m12;

			result.M21 = a.m21;
			result.M22 = a.m22;

			result.M41 = a.m31;
			result.M42 = a.m32;
			return result;
		}

		public static Microsoft.Xna.Framework.Plane ToXna(MathF.Geometry.PlaneF p)
		{
			return new Microsoft.Xna.Framework.Plane (ToXna (p.Normal), p.D);
		}
		public static Microsoft.Xna.Framework.Plane ToXna(ref MathF.Geometry.PlaneF p)
		{
			return new Microsoft.Xna.Framework.Plane (ToXna (p.Normal), p.D);
		}
		/// <summary>
		/// XNA's float Color constructor expects components from 0 to 1 and scales them to bytes,
		/// so 1 becomes 255.
		/// </summary>
		public static Microsoft.Xna.Framework.Color ToXnaColor(MathF.LinearAlgebra.Vect4F v)
		{
			return new Microsoft.Xna.Framework.Color (v.x, v.y, v.z, v.w);
		}
		/// <summary>
		/// With no alpha supplied, the XNA colour comes out fully opaque.
		/// </summary>
		public static Microsoft.Xna.Framework.Color ToXnaColor(MathF.LinearAlgebra.Vect3F v)
		{
			return new Microsoft.Xna.Framework.Color(v.x, v.y, v.z);
		}
		public static Vector2F FromXna(Microsoft.Xna.Framework.Vector2 v)
		{
			return new Vector2F(v.X, v.Y);
		}
		public static MathF.LinearAlgebra.Vect3F FromXna(Microsoft.Xna.Framework.Vector3 v)
		{
			return new MathF.LinearAlgebra.Vect3F (v.X, v.Y, v.Z);
		}
		/// <summary>
		/// The inverse of ToXna for Matrix4F: each XNA element MIJ goes back to position mIJ.
		/// </summary>
		public static MathF.LinearAlgebra.Matrix4F FromXna(Microsoft.Xna.Framework.Matrix a)
		{
			return new MathF.LinearAlgebra.Matrix4F (a.M11, a.M12, a.M13, a.M14,
				a.M21, a.M22, a.M23, a.M24,
				a.M31, a.M32, a.M33, a.M34,
				a.M41, a.M42, a.M43, a.M44);
		}

	}
}
