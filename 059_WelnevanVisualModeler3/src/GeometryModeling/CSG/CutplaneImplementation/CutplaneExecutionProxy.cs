/*
 * Packs a mesh, a cutting plane and a relative tolerance into a serializable object, so a cutplane
 * call can be stored as a Base64 string and rebuilt later. The mesh is turned into its proxy form
 * when stored and back into a Mesh when restored.
 */
using System;
using Welnevan.H3D;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Utils;

namespace Welnevan.VisualModeler3.GeometryModeling.CSG.CutplaneImplementation {
	[Serializable]
	class CutplaneExecutionProxy {
		public MeshProxy Mesh;
		public PlaneF Plane;
		public float RelativeEpsilon;

		/// <summary>
		/// Creates a proxy object, which can be serialized. </summary>
		public static CutplaneExecutionProxy Create(Mesh mesh, PlaneF plane, float relativeEpsilon) {
			// The ToProxy result is cast to MeshProxy, so any other proxy type throws
			// InvalidCastException here.
			return new CutplaneExecutionProxy {
				Mesh = (MeshProxy) mesh.ToProxy(null),
				Plane = plane,
				RelativeEpsilon = relativeEpsilon
			};
		}

		public Tuple<Mesh, PlaneF, float> Restore() {
			return new Tuple<Mesh, PlaneF, float>((Mesh) this.Mesh.ToObject(null),
		                                              this.Plane,
		                                              this.RelativeEpsilon);
		}

		/// <summary>
		/// This works like Restore but returns the values through out parameters; ToObject runs
		/// again on each call.
		/// </summary>
		public void RestoreTo(out Mesh mesh, out PlaneF plane, out float relativeEpsilon) {
			mesh = (Mesh) this.Mesh.ToObject(null);
			plane = this.Plane;
			relativeEpsilon = this.RelativeEpsilon;
		}

		/// <summary>
		/// The string round-trips through FromBase64String below.
		/// </summary>
		public String ToBase64String() {
			return IOUtils.ToBase64String(this);
		}

		public static CutplaneExecutionProxy FromBase64String(String base64Dump) {
			return IOUtils.FromBase64String<CutplaneExecutionProxy>(base64Dump);
		}
	}
}
