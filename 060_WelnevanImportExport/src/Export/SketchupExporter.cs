/*
 * Walks a visual scene graph and feeds its visible geometry to an ExportSketchup writer, which
 * builds the output as a stream or a file. Export creates the primitive evaluation context,
 * initialises the writer, visits each root node and then flushes the collected primitives, so
 * every WriteTo call repeats the whole traversal. Visit opens a writer group at the root and at
 * each product-data node. VisitPrimitive either hands triangles straight to the writer or
 * registers geometry and materials with the current group. Transforms are tracked in the current
 * group's traversal context, while materials come from one separate context that spans all groups.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using Welnevan.Math.Utils;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Utils;
using Welnevan.VisualModeler3;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.SceneGraph.Utils;
using Welnevan.ImportExport.Sketchup;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Primitives;

namespace Welnevan.ImportExport.Export
{
	public class SketchupExporter : SceneVisitor, IExporter
	{
		/// <summary>
		/// Forwarded to the writer; the constructor sets it to 4.
		/// </summary>
		public int MergePrimitivesAfter { get { return _exporter.MergePrimitivesAfter; } set { _exporter.MergePrimitivesAfter = value; } }

		/// <summary>
		/// A primitive is exported only if all of its layer flags are contained here; defaults to
		/// the scene's visible layers at construction time.
		/// </summary>
		public Flags64 LayerFilter { get; set; }

		public bool DoubleFace { get { return _exporter.DoubleFace; } set { _exporter.DoubleFace = value; } }

		/// <summary>
		/// When true, primitives go to the writer as raw triangles instead of being registered with
		/// their materials and parameters.
		/// </summary>
		public bool ExportTriangleSoup { get; set; }

		#region Ctor and properties

		/// <summary>
		/// The inverse of 25.4 millimetres per inch; applied once at the root group so the whole
		/// export is scaled to inches.
		/// </summary>
		private const float MmToInchRatio = 0.03937008f;
		private static readonly Matrix4F MmToInchTransform = Matrix4F.CreateUniformScale(MmToInchRatio);

		/// <summary>
		/// Tracks appearance inheritance along the whole traversal, whichever writer group is open;
		/// it does not watch transforms, which the group contexts track.
		/// </summary>
		private readonly TraversalContext _appearanceContext;

		private readonly ExportSketchup _exporter;
		private readonly VisualScene _scene;
		/// <summary>
		/// Created anew by each Export call, and parametric primitives are evaluated against it, so
		/// VisitPrimitive relies on Export having set it.
		/// </summary>
		private PrimitiveEvaluationContext _primitiveCtx;

		/// <summary>
		/// Resolved through the writer on every access, so it follows whichever group the writer
		/// currently has open.
		/// </summary>
		private TraversalContext CurrentTraversalContext
		{
			get { return _exporter.CurrentGroupContext.Context; }
		}

		private GroupContext CurrentGroupContext
		{
			get { return _exporter.CurrentGroupContext; }
		}

		private Matrix4F CurrentTransform
		{
			get { return (Matrix4F)CurrentTraversalContext.TransformStack3D.CurrentProduct; }
		}

		/// <summary>
		/// Read when Export builds the evaluation context, so a change applies to the next export.
		/// </summary>
		public float ReconstructorRelativeDistanceEps { get; set; }

		public float ReconstructorPolarEpsRad { get; set; }

		/// <summary>
		/// Exports the whole scene, treating the scene itself as the single root node.
		/// </summary>
		public SketchupExporter(VisualScene scene, string productName = null, string encodedProduct = null)
			: this(scene, scene, productName, encodedProduct)
		{ }

		public SketchupExporter(VisualScene scene, VisualNode node, string productName = null, string encodedProduct = null)
			: this(scene, Enumerable.Repeat(node, 1), productName, encodedProduct)
		{ }

		private readonly List<VisualNode> _nodes = new List<VisualNode>();

		public SketchupExporter(VisualScene scene, IEnumerable<VisualNode> nodes, string productName = null, string encodedProduct = null)
		{
			_scene = scene;
			TextureCache cache;
			// The success flag is ignored; the material cache gets whatever cache value this call
			// assigned.
			_scene.TryGetTextureCache(0, out cache);
			var materialRefCache = new MaterialRefCache(cache);
			_nodes.AddRange(nodes);
			_appearanceContext = new TraversalContext
			{
				WatchTransform = false
			};
			_exporter = new ExportSketchup(materialRefCache, productName, encodedProduct);

			MergePrimitivesAfter = 4;
			ReconstructorRelativeDistanceEps = 0.001f;
			ReconstructorPolarEpsRad = 0.017453292f;

			LayerFilter = scene.VisibleLayers;
		}

		#endregion

		#region SceneVisitor

		private void EnterNode(VisualNode node)
		{
			_appearanceContext.EnterNode(node);
			CurrentTraversalContext.EnterNode(node);
		}

		/// <summary>
		/// Leaves in the reverse order of EnterNode so both contexts stay balanced.
		/// </summary>
		private void LeaveNode()
		{
            CurrentTraversalContext.LeaveNode();
			_appearanceContext.LeaveNode();
		}

		public override void Visit(VisualNode node)
		{
			// Returning here skips the node's whole subtree.
			if (!node.IsVisible || node.IsCollisionOnly)
				return;

			var asProductData = node as IProductData;
            // Product-data nodes become their own groups, and a node reached while the writer is
            // at the root gets one as well, which is where the unit scale is applied.
            var pushGroup = _exporter.IsAtRoot || asProductData != null;
            if (pushGroup)
            {
                // Read before EnterNode, so the group receives the transform accumulated above
                // this node, not the node's own.
                var currentTransform = CurrentTransform;
                if (_exporter.IsAtRoot)
                    currentTransform *= MmToInchTransform;
                // The product definition name wins over the node name; null falls back to an empty
                // string.
                var name = (asProductData != null ? asProductData.ProductDefinitionName : node.Name) ?? "";
                _exporter.PushGroup(currentTransform, name);
            }

            EnterNode(node);
            VisitChildrenExcept(node, n => n.IsDeleted);
			LeaveNode();

            // Popped only after LeaveNode, so the node is left in the same group context it was
            // entered in.
            if (pushGroup)
                _exporter.PopGroup();
		}

		public override void VisitPrimitive(VisualPrimitive primitive)
		{
			// The layer is computed as if the primitive were entered, before EnterNode runs, so a
			// filtered-out primitive leaves both contexts untouched.
			if (!LayerFilter.HasAll(CurrentTraversalContext.CalculateLayerIfEntered(primitive)) || !primitive.IsVisible || primitive.IsCollisionOnly)
				return;

			EnterNode(primitive);

			PrimitiveParameters parameters = null;
			var asParametricPrimitive = primitive as IParametricPrimitive;
			if (asParametricPrimitive != null)
			{
				// Evaluation fills EffectiveParameters, which are read next and registered along
				// with the geometry.
				asParametricPrimitive.EvaluateGeometry(_primitiveCtx);
				parameters = asParametricPrimitive.EffectiveParameters;
			}

			if (ExportTriangleSoup)
			{
				_exporter.ExportTriangles(primitive);
			}
			else
			{
				// Materials come from the appearance context, which already includes this
				// primitive because EnterNode ran above.
				var matArr = primitive.Appearance.GetMaterialValues(_appearanceContext);
				// A primitive with a null or empty name is registered under its runtime type name.
				CurrentGroupContext.RegisterPrimitive(
					primitive.Geometry, matArr,
					string.IsNullOrEmpty(primitive.Name) ? primitive.GetType().Name : primitive.Name,
					parameters);
			}

			LeaveNode();
		}

		#endregion

		public MemoryStream WriteToStream()
		{
			Export();
			return _exporter.WriteToStream();
		}

		public void WriteToFile(string fileName)
		{
			var path = Path.GetFullPath(fileName);
			// Write rights on the target directory are checked up front, so a failure throws
			// before any traversal or writing.
			if (!IOUtils.DirectoryHasPermission(Path.GetDirectoryName(path), FileSystemRights.WriteData))
				throw new ArgumentOutOfRangeException("fileName", "The current user does not have the necessary rights to create the specified file: " + path);

			Export();
			_exporter.WriteToFile(fileName);
		}

		private void Export()
		{
			// Built per export from the current epsilon properties.
			_primitiveCtx = new PrimitiveEvaluationContext(_scene.ObjectContext, ModelElements.All, ReconstructorRelativeDistanceEps, ReconstructorPolarEpsRad);
			_exporter.Init();
			foreach (var node in _nodes)
			    node.Accept(this);
			// Collected primitives are written only after every root node has been visited.
			_exporter.ExportCollectedPrimitives();
		}

	}
}
