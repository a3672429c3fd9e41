/*
 * An orbit camera that stores its eye position as spherical values around LookAtPoint: Distance,
 * RelativeAzimuth, and RelativeInclination measured from +Z. It converts these to and from a
 * Cartesian eye position when asked. Rotate, Pan and Zoom change these values, and when
 * AutoUpdateFrustrum is set they refit the near and far planes to the scene box; RenderData must
 * then be an IRenderer. The view and projection matrices are rebuilt from the current state on
 * every read.
 */
using System;
using System.Linq;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Geometry;
using Welnevan.MathF;
using m=Welnevan.Math;

namespace Welnevan.VisualModeler3.Presentation {
	public class PerspectiveCamera:IUserCamera,ProductModeling.IDuplicatable {
		public PerspectiveCamera() {
			EyeLocation=new Vect3F(10,10,5);
			NearPlane=0.1f;
			FarPlane=1000;
			AutoUpdateFrustrum=true;
			// This is assigned after EyeLocation, so the setter keeps the eye at (10,10,5) and
			// sets Distance to 15.
			LookAtPoint=Vect3F.Zero;
			UpDir=Vect3F.UnitZ;
			FovY=(float)System.Math.PI/4;
		}
		Vect3F _lookAtPoint;
		public Vect3F LookAtPoint {
			get { return _lookAtPoint; }
			set {
				// The eye is saved and reassigned so its spherical values are recomputed against
				// the new target, and the eye stays fixed in space.
				Vect3F eyeLocation=EyeLocation;
				_lookAtPoint=value;
				EyeLocation=eyeLocation;
			}
		}
		public Vect3F UpDir { get; set; }
		public Vect3F EyeLocation {
			get {
				// With inclination π/2 and azimuth 0, the eye lies at (Distance,0,0) from
				// LookAtPoint.
				float x=Distance*MathX.Sin(RelativeInclination)*MathX.Cos(RelativeAzimuth);
				float y=Distance*MathX.Sin(RelativeInclination)*MathX.Sin(RelativeAzimuth);
				float z=Distance*MathX.Cos(RelativeInclination);
				return new Vect3F(x,y,z)+LookAtPoint;
			}

			set {
				Vect3F d=value-LookAtPoint;
				Distance=d.Length;
				RelativeAzimuth=(float)System.Math.Atan2(d.y,d.x);
				// Acos gives an inclination in [0,π] and Atan2 gives an azimuth in (-π,π].
				RelativeInclination=(float)System.Math.Acos(d.z/Distance);
			}
		}
		public float Distance { get; set; }
		public float RelativeAzimuth { get; set; }
		public float RelativeInclination { get; set; }
		public float AspectDistortion { get; set; } = 1;
		public float FovY { get; set; }
		public float NearPlane { get; set; }
		public float FarPlane { get; set; }
		public ICameraCanvas RenderData { get; set; }

		public Vect3F LookDirection {
			get {
				return LookAtPoint-EyeLocation;
			}
		}
		public virtual void Rotate(Vect2F fromMouse,Vect2F toMouse) {
			Vect2F m=toMouse-fromMouse;
			// A drag across the full width turns the azimuth by 2π, and a drag across the full
			// height changes the inclination by π.
			m.x=-2*(float)System.Math.PI*m.x/RenderData.Width;
			m.y=-1*(float)System.Math.PI*m.y/RenderData.Height;
			RelativeAzimuth+=m.x;
			float newInclination=RelativeInclination+m.y;
			// Changes that would reach 0 or π are dropped, which keeps the eye off the Z poles.
			if(newInclination<(float)System.Math.PI && newInclination>0) {
				RelativeInclination=newInclination;
			}
			if(AutoUpdateFrustrum) {
				UpdateFrustrum();
			}
		}
		protected virtual float PanScale {
			get {
				// For example, Distance 10 and FarPlane 1000 give a pan scale of 0.01.
				return Distance/FarPlane;
			}
		}
		public virtual void Pan(Vect2F fromMouse,Vect2F toMouse) {
			Vect3F p0=PresentationUtils.Unproject(RenderData,new Vect3F(fromMouse,1));
			Vect3F p1=PresentationUtils.Unproject(RenderData,new Vect3F(toMouse,1));
			Vect3F delta=(p1-p0);
			delta*=PanScale;
			// The LookAtPoint setter holds the eye still, so the eye is shifted by the next line
			// for the whole camera to move.
			LookAtPoint-=delta;
			EyeLocation-=delta;
			if(AutoUpdateFrustrum) {
				UpdateFrustrum();
			}
		}
		public virtual void Zoom(int delta) {
			if(delta>0) {
				// A positive value brings the eye closer by dividing Distance by 1.05, while zero
				// or a negative value multiplies it by 1.05.
				Distance/=1.05f;
			} else {
				Distance*=1.05f;
			}
			if(AutoUpdateFrustrum) {
				UpdateFrustrum();
			}
		}
		public Matrix4F ViewMatrix {
			get {
				return Matrix4F.CreateLookAt(EyeLocation,LookAtPoint,UpDir);
			}
		}
		public virtual Matrix4F ProjectionMatrix {
			get {
				return Matrix4F.CreatePerspectiveFieldOfView(FovY,PresentationUtils.AspectRatio(RenderData)*AspectDistortion,NearPlane,FarPlane);
			}
		}
		public virtual Matrix4F InverseProjectionMatrix {
			get {
				return Matrix4F.CreateInversePerspectiveFieldOfView(FovY,PresentationUtils.AspectRatio(RenderData)*AspectDistortion,NearPlane,FarPlane);
			}
		}

		public void Fit() {
			IRenderer renderer=RenderData as IRenderer;
			if(renderer==null) {
				throw new Exception("Camera.Fit(): RenderData is not IRenderer!");
			}
			Fit(renderer.SafeSceneBB);
		}
		public virtual void Fit(AABB3F bb) {
			// The target moves to the box centre while the eye holds, then setting Distance to the
			// diagonal slides the eye along that new direction; the frustum is refitted even when
			// AutoUpdateFrustrum is off.
			LookAtPoint=bb.Center;
			Distance=bb.DiagonalLength;
			UpdateFrustrum(bb);
		}
		public void UpdateFrustrum() {
			IRenderer renderer=RenderData as IRenderer;
			if(renderer==null) {
				throw new InvalidOperationException("Camera.UpdateFrustrum() is invalid when RenderData is not an IRenderer! instance!");
			}

			UpdateFrustrum(renderer.SafeSceneBB);
		}
		public void UpdateFrustrum(AABB3F bb) {
			UpdateFrustrum(ref bb);
		}
		public void UpdateFrustrum(ref AABB3F bb) {
			Vect3F eyePosition=EyeLocation;
			m.Geometry.Line3 c=m.Geometry.Line3.From2Points((m.LinearAlgebra.Vect3)eyePosition,(m.LinearAlgebra.Vect3)_lookAtPoint);
			// d0 is the eye's distance to the box centre projected onto the view line, and r is
			// just over half the diagonal, so it encloses the box.
			float d0=Vect3F.Distance(eyePosition,(Vect3F)c.Project((m.LinearAlgebra.Vect3)bb.Center));
			float r=bb.DiagonalLength*0.51f;
			FarPlane=d0+r;
			// For example, d0 20 and r 5 give far 25 and near 15; when d0 is r or less, near
			// becomes r×0.001 so it stays positive.
			NearPlane=System.Math.Max(r*0.001f,d0-r);
		}

		public virtual PerspectiveCamera Clone() {
			// Setting Distance and the angles after LookAtPoint overwrites the eye that the setter
			// kept from the defaults. RenderData is not copied, so the clone needs one before
			// Rotate, Pan or a frustum update.
			return new PerspectiveCamera {
				LookAtPoint=LookAtPoint,
				Distance=Distance,
				UpDir=UpDir,
				RelativeAzimuth=RelativeAzimuth,
				RelativeInclination=RelativeInclination,
				FovY=FovY,
				AutoUpdateFrustrum=AutoUpdateFrustrum,
				NearPlane=NearPlane,FarPlane=FarPlane,
				AspectDistortion=AspectDistortion
			};
		}
		public bool AutoUpdateFrustrum { get; set; }

		#region IDuplicatable Members

		public object Duplicate(ProductModeling.DuplicationContext context) {
			return Clone();
		}

		#endregion

		public override string ToString() {
			return string.Format("(lookat:{0},eye:{1},FovY:{2})",LookAtPoint,EyeLocation,FovY);
		}
		/// <summary>
		/// lookAt位置とpseudoUpDirのepsだけ後方にずらした場所にcameraを移動させます。
		/// </summary>
		/// <param name="distance">lookAt位置からカメラまでの距離</param>
		/// <param name="pseudoUpDir">視点が真上や真下すぎる場合はlookAt方向と直交するベクトルで代用してください。</param>
		public void LookFromTop(float distance,Vect3F pseudoUpDir,float eps) {
			// The new eye is distance along the normalized UpDir from LookAtPoint, then moved eps
			// against pseudoUpDir; LookAtPoint itself does not move.
			Vect3F lookAt=LookAtPoint+UpDir.Normalized*distance;
			pseudoUpDir.Normalize();
			lookAt-=pseudoUpDir*eps;
			EyeLocation=lookAt;
		}

		public void Transform(ref m.LinearAlgebra.Matrix4x4 transfomationMatrix) {
			// Because the target setter holds the eye, the eye is transformed on its own
			// afterwards so both points are mapped by the matrix.
			LookAtPoint=(Vect3F)transfomationMatrix.HomogeneTransform((m.LinearAlgebra.Vect3)LookAtPoint);
			EyeLocation=(Vect3F)transfomationMatrix.HomogeneTransform((m.LinearAlgebra.Vect3)EyeLocation);
		}
	}
}
