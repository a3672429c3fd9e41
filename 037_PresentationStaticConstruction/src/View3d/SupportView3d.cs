using GlmSharp;
using Welnevan.Math.LinearAlgebra;
using Kernel.dotnet.SceneGraph;
using System.Collections.Generic;

namespace Presentation.StaticConstruction.View3d {
	/// <summary>
	/// Represents a view of support in 3d
	/// </summary>
	public class SupportView3d : StaticGraphElement {
		protected class SupportCylinder : Cylinder {
			public SupportCylinder(float radius, float length, int resolution)
				: base(radius, length, resolution) {
			}

			/// <summary>
			/// This exposes the protected wireframe reference of the base shape.
			/// </summary>
			public void SetWireframeRef(object obj) {
				mWireframeRef = obj;
			}
		}

		protected class SupportPyramid : Pyramid {
			public SupportPyramid(List<vec2> profileBase, float height)
				: base(profileBase, height) {
			}

			public void SetWireframeRef(object obj) {
				mWireframeRef = obj;
			}
		}

		/// <summary>
		/// The list is created on first access and shared by every support view, so it must not be
		/// modified.
		/// </summary>
		private static List<vec2> _baseCircuit = null;
		private vec3 _rotation;

		/// <summary>
		/// Material definition used to highlight the edge
		/// </summary>
		protected StaticMaterialContext _materials { get; private set; }
		protected static List<vec2> BaseCircuit {
			get {
				if (_baseCircuit == null) {
					_baseCircuit = StructureHelper.CreateCirclePrismBase(18, 60f);
				}
				return _baseCircuit;
			}
		}
		/// <summary>
		/// Support ID
		/// </summary>
		public int ID { get; private set; }
		/// <summary>
		/// Support RowID is this is not equal to ID if there are gaps after deleting/creating supports
		/// </summary>
		public int RowId { get; private set; }
		/// <summary>
		/// Indicates whether the support is highlighted
		/// </summary>
		public bool Highlighted { get; private set; }

		public SupportView3d(int id, int rowId, vec3 rotation, StaticMaterialContext materials) {
			ID = id;
			RowId = rowId;
			_rotation = rotation;
			_materials = materials;
			Highlighted = false;
		}
		/// <summary>
		/// Virtual method to highlight the support
		/// </summary>
		public virtual void HighlightOn() {
			Highlighted = true;
		}
		/// <summary>
		/// Virtual method to turn off the highlight of the support
		/// </summary>
		public virtual void HighlightOff() {
			Highlighted = false;
		}
		/// <summary>
		/// Sets the support position based on a Vect3
		/// </summary>
		/// <param name="position"></param>
		public void SetSupportPosition(Vect3 position) {
			vec3 pos = SConv.Vect(position);
			SetSupportPosition(pos);
		}
		/// <summary>
		/// Sets the support position based on a vec3
		/// </summary>
		/// <param name="position"></param>
		public void SetSupportPosition(vec3 position) {
			// The whole Transform is replaced. Z rotation applies first, then Y, then X, then
			// translation. GlmSharp takes the angles in radians.
			Transform = mat4.Translate(position) * mat4.RotateX(_rotation.x) * mat4.RotateY(_rotation.y) * mat4.RotateZ(_rotation.z);
		}

	}
}
