/*
 * Pairs a perspective camera with a pixel width and height so the pair works as a 3D transform
 * whose matrix is the camera's view times its projection. Setting the camera links it back to this
 * object through RenderData, so Duplicate and CreateUpdated each give the new copy its own
 * duplicated camera.
 */
using System;
using System.Drawing;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.Presentation
{
	public class PerspectiveCameraTransform : Welnevan.MathF.Transformations.Transform3D, ICameraCanvas, IEquatable<PerspectiveCameraTransform>
	{
		PerspectiveCamera _camera;

		public int Width { get;set; }
		public int Height { get; set; }
		public Vect2 Size => new Vect2(Width, Height);
		public PerspectiveCamera Camera 
		{
			get => _camera;
			// Each assignment, including the constructor's, points the camera's RenderData at this
			// instance, so a camera shared by two transforms points at whichever set it last.
			set 
			{
				_camera = value;
				_camera.RenderData =  this;
			}
		}

		public PerspectiveCameraTransform()
		{
			Camera = new PerspectiveCamera();
		}

		public override bool IsIdentity => false;

		public override Matrix4x4 GetValue()
		{
			return (Matrix4x4)(Camera.ViewMatrix * Camera.ProjectionMatrix);
		}

		public override object Duplicate(DuplicationContext context)
		{
			return new PerspectiveCameraTransform() {
				Width = Width,
				Height = Height,
				Camera = context.Duplicate(Camera)
			};
		}

		ICamera ICameraCanvas.Camera => Camera;
		
		public bool Equals(PerspectiveCameraTransform other)
		{
			if (ReferenceEquals(other, null))
				return false;
			if (ReferenceEquals(this, other))
				return true;
			return Width == other.Width
				&& Height == other.Height
				&& Equals(Camera, other.Camera);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != GetType())
				return false;
			return Equals((PerspectiveCameraTransform)obj);
		}
		
		public override int GetHashCode()
		{
			unchecked
			{
				// Only the size is hashed, which stays consistent with Equals; Width 2, Height 3
				// gives 794 ^ 3 = 793.
				return (Width * 397) ^ Height;
			}
		}

		/// <summary>
		/// Takes the canvas's current size and a duplicated camera, so this instance is left
		/// unchanged.
		/// </summary>
		internal PerspectiveCameraTransform CreateUpdated(ICanvasBase canvas)
		{
			return new PerspectiveCameraTransform() {
				Width = canvas.Width,
				Height = canvas.Height,
				Camera = Camera.DuplicateMe()
			};
		}
	}
}
