/*
 * Holds every stored item in a single sprite set and a single non-sprite set, with no regard to
 * camera direction. Visible items are returned lazily through ShouldRender. Because both are hash
 * sets, storing the same item twice keeps one copy.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.Utils;
using Welnevan.VisualModeler3.Presentation.Platform.Renderables;
using Welnevan.VisualModeler3.Presentation.Renderables;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
	sealed class DefaultBufferOfRenderables : BufferOfRenderables
	{
		/// <summary>
		/// Counts all stored sprites before the visibility filter, so it is an upper bound on how
		/// many items GetVisibleSprites can yield.
		/// </summary>
		public int MaxPossibleNumberOfVisibleSprites { get{ return _sprites.Count;}}

		private readonly HashSet<RenderableItem> _nonSprites = new HashSet<RenderableItem>();
		private readonly HashSet<RenderableItem> _sprites = new HashSet<RenderableItem>();

		public DefaultBufferOfRenderables(OpenGLRenderer renderer)
			:base(renderer)
		{ }
		
		public override void Clear()
		{
			_nonSprites.Clear();
			_sprites.Clear();
		}

		public override void StoreRenderables(NodeStub stub, VisualNodeProperties nodeProperties, Flags64 nodeLayers)
		{
			StoreIn(stub, _sprites, _nonSprites, nodeProperties, nodeLayers);
		}
		
		public override void RemoveRenderables(NodeStub stub)
		{
			RemoveFrom(stub, _sprites, _nonSprites);
		}

		public override IEnumerable<RenderableItem> GetVisibleSprites()
		{
			return _sprites.Where(ShouldRender);
		}

		public override IEnumerable<RenderableItem> GetVisibleNonSprites()
		{
			return _nonSprites.Where(ShouldRender);
		}
	}
}
