/*
 * Gathers the scene-graph materials used to draw static-construction elements in 3D: per-axis
 * point loads with highlight, selected and translucent variants, edges, supports, line loads and
 * text backgrounds, plus a dictionary for result colors. Field initializers create fresh Material
 * objects for each instance, so code that must share materials has to share one context object.
 */
using Kernel.dotnet.SceneGraph;
using System.Collections.Generic;
using Presentation.StaticConstruction.Model;
using GlmSharp;

namespace Presentation.StaticConstruction.View3d
{
	/// <summary>
	/// Represents the materials of the static elements in 3d
	/// </summary>
	public class StaticMaterialContext
	{
		/// <summary>
		/// Point loads take one pure color per axis: X red, Y green, Z blue.
		/// </summary>
		public Material PointLoadX = new Material() { DiffuseColor = new vec3(1f, 0f, 0f), Alpha = 1f };
		public Material PointLoadY = new Material() { DiffuseColor = new vec3(0f, 1f, 0f), Alpha = 1f };
		public Material PointLoadZ = new Material() { DiffuseColor = new vec3(0f, 0f, 1f), Alpha = 1f };
		/// <summary>
		/// Highlight variants keep each axis hue and raise the other two channels to 0.666, which
		/// lightens it toward white.
		/// </summary>
		public Material PointLoadHighlightX = new Material() { DiffuseColor = new vec3(1f, 0.666f, 0.666f), Alpha = 1f };
		public Material PointLoadHighlightY = new Material() { DiffuseColor = new vec3(0.666f, 1f, 0.666f), Alpha = 1f };
		public Material PointLoadHighlightZ = new Material() { DiffuseColor = new vec3(0.666f, 0.666f, 1f), Alpha = 1f };
		/// <summary>
		/// Selected point loads are red on every axis, so a selection is not told apart by axis.
		/// </summary>
		public Material PointLoadSelectedX = new Material() { DiffuseColor = new vec3(1f, 0f, 0f), Alpha = 1f };
		public Material PointLoadSelectedY = new Material() { DiffuseColor = new vec3(1f, 0f, 0f), Alpha = 1f };
		public Material PointLoadSelectedZ = new Material() { DiffuseColor = new vec3(1f, 0f, 0f), Alpha = 1f };
		/// <summary>
		/// Same red as the selected materials, with alpha 0.6 instead of 1.
		/// </summary>
		public Material PointLoadSelectedTranspX = new Material() { DiffuseColor = new vec3(1f, 0f, 0f), Alpha = 0.6f };
		public Material PointLoadSelectedTranspY = new Material() { DiffuseColor = new vec3(1f, 0f, 0f), Alpha = 0.6f };
		public Material PointLoadSelectedTranspZ = new Material() { DiffuseColor = new vec3(1f, 0f, 0f), Alpha = 0.6f };
		/// <summary>
		/// Same color as PointLoadY, but a separate instance.
		/// </summary>
		public Material PointLoadEmpty = new Material() { DiffuseColor = new vec3(0f, 1f, 0f), Alpha = 1f };
		public Material Edge = new Material(1f, new vec3(0.41f, 0.41f, 0.41f), new vec3(0.41f, 0.41f, 0.41f), 4f);
		/// <summary>
		/// Differs from Edge only in the first constructor argument, 0.6 instead of 1.
		/// </summary>
		public Material EdgeTransp = new Material(0.6f, new vec3(0.41f, 0.41f, 0.41f), new vec3(0.41f, 0.41f, 0.41f), 4f);
		public Material EdgeIsSelectedMaterial = new Material(new vec3(0f, 1f, 0f), 1f); //Color: Green
		/// <summary>
		/// Built from the same arguments as Edge, but a separate instance.
		/// </summary>
		public Material EdgeNormalMaterial = new Material(1f, new vec3(0.41f, 0.41f, 0.41f), new vec3(0.41f, 0.41f, 0.41f), 4f);
		public Material EdgeMoveMaterial = new Material(new vec3(1f, 0f, 0f), 1f); //Color: Red
		public Material SupportPinned = new Material() { DiffuseColor = new vec3(1f, 0f, 0f), Alpha = 1f }; //Color: Red
		public Material SupportMove = new Material() { DiffuseColor = new vec3(0f, 0f, 1f), Alpha = 1f }; //Color: Blue
		public Material SupportFixed = new Material() { DiffuseColor = new vec3(0f, 0f, 1f), Alpha = 1f }; //Color: Blue
		public Material SupportSelected = new Material() { DiffuseColor = new vec3(0f, 1f, 0f), Alpha = 1f }; //Color: Green
		public Material SupportEmpty = new Material() { DiffuseColor = new vec3(1f, 1f, 1f), Alpha = 1f }; //Color: White
		public Material LineLoadLine = new Material() { DiffuseColor = new vec3(0.2f, 0.2f, 0.2f), Alpha = 1f };
		public Material LineLoadArrow = new Material() { DiffuseColor = new vec3(0f, 0f, 1f), Alpha = 1f };
		public Material TextBackground = new Material() { DiffuseColor = new vec3(1f, 1f, 1f), Alpha = 1f };
		/// <summary>
		/// Starts empty, and its keys are vec3 values, so a lookup finds only an exactly equal
		/// vector.
		/// </summary>
		public Dictionary<vec3, Material> ResultView = new Dictionary<vec3, Material>();
		public StaticMaterialContext()
		{
		}
	}
}
