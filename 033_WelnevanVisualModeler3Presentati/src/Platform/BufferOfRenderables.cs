/*
 * Sorts a scene node's renderable items into a sprite collection and a non-sprite collection,
 * stamping each item with the node's properties and layers, and later removes them from those same
 * collections. Subclasses decide which collections to pass in and how to enumerate them.
 * Visibility combines each item's Visible property with the renderer's visible layers as they are
 * when the sequence is read.
 */
using System.Collections.Generic;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Utils;
using Welnevan.VisualModeler3.Presentation.Platform.Renderables;
using Welnevan.VisualModeler3.Presentation.Renderables;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
	abstract class BufferOfRenderables
	{
		protected readonly OpenGLRenderer _renderer;
		
		public abstract void Clear();
		public abstract void StoreRenderables(NodeStub stub, VisualNodeProperties nodeProperties, Flags64 nodeLayers);
		public abstract void RemoveRenderables(NodeStub stub);
		public abstract IEnumerable<RenderableItem> GetVisibleSprites();
		public abstract IEnumerable<RenderableItem> GetVisibleNonSprites();

		protected BufferOfRenderables(OpenGLRenderer renderer)
		{
			_renderer = renderer;
		}
		
		/// <summary>
		/// A stub whose RenderableItems is null is skipped. Properties and Layer are assigned after
		/// the Add call whatever its outcome, so storing the same stub again refreshes them.
		/// </summary>
		protected void StoreIn(NodeStub stub, 
		                       ICollection<RenderableItem> sprites, ICollection<RenderableItem> nonSprites,
		                       VisualNodeProperties nodeProperties, Flags64 nodeLayers)
		{
			if (stub.RenderableItems == null)
			{
				return;
			}
			foreach (var item in stub.RenderableItems)
			{
				if (TreatAsSprite(item))
				{
					sprites.Add(item);
				}
				else
				{
					nonSprites.Add(item);
				}
				item.Properties = nodeProperties;
				item.Layer = nodeLayers;
			}
		}
		
		
		/// <summary>
		/// Items are classified with the same test StoreIn used, so an item is only removed if its
		/// Type still puts it in the same collection it was added to.
		/// </summary>
		protected void RemoveFrom(NodeStub stub, ICollection<RenderableItem> sprites, ICollection<RenderableItem> nonSprites)
		{
			if (stub.RenderableItems == null)
			{
				return;
			}
			foreach (var item in stub.RenderableItems)
			{
				if (TreatAsSprite(item))
				{
					sprites.Remove(item);
				}
				else
				{
					nonSprites.Remove(item);
				}
			}
		}

		/// <summary>
		/// Any one of the three sprite flags is enough; for example, a Type combining FlatSprite
		/// with a non-sprite flag still goes to the sprite collection.
		/// </summary>
		private static bool TreatAsSprite(RenderableItem renderable)
		{
			const RenderableType TREATED_AS_SPRITE_FLAGS =
				RenderableType.TransparentSprite |
				RenderableType.FlatSprite |
				RenderableType.AlwaysOnTopSprite;
			return (TREATED_AS_SPRITE_FLAGS & renderable.Type) != 0;
		}
		/// <summary>
		/// Reads _renderer.VisibleLayers on every call, so a change of visible layers takes effect
		/// on the next enumeration without restoring anything.
		/// </summary>
		protected bool ShouldRender(RenderableItem item)
		{
			return item.HasProperties(VisualNodeProperties.Visible) && item.IsOnVisibleLayers(_renderer.VisibleLayers);
		} 
	}
}
