/*
 * Keeps separate sprite and non-sprite sets for each view direction, with direction keys matched
 * approximately. A caller picks a direction with SetDirection and then stores or removes stubs in
 * that direction's sets. When drawing, the group that best faces the camera's look direction is
 * chosen and filtered for visibility. SetDirection has to come before StoreRenderables or
 * RemoveRenderables, because the current sets are null until it runs.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Utils;
using Welnevan.VisualModeler3.Presentation.Platform.Renderables;
using Welnevan.VisualModeler3.Presentation.Renderables;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
	class CDBGroupBuffer : BufferOfRenderables
	{
		/// <summary>
		/// Built from an approximate comparer with tolerance 0.1, so nearly equal directions
		/// resolve to the same dictionary entry instead of adding a new one.
		/// </summary>
		static readonly IEqualityComparer<Vect3F> _comparer;
		readonly Dictionary<Vect3F, HashSet<RenderableItem>> _nonSprites;
		readonly Dictionary<Vect3F, HashSet<RenderableItem>> _sprites;
		
		/// <summary>
		/// These point at sets held in the dictionaries, so adding to or removing from them changes
		/// the stored group for the direction last chosen.
		/// </summary>
		HashSet<RenderableItem> _currentNonSprite;
		HashSet<RenderableItem> _currentSprite;

		static CDBGroupBuffer()
		{
			var approx = new ApproximateComparerF(0.1f);
			_comparer = new CameraDirectionBasedGroup.DirectionComparer(ref approx);
		}

		public CDBGroupBuffer(OpenGLRenderer renderer, int numberOfDirections)
			:base(renderer)
		{
			_nonSprites = new Dictionary<Vect3F, HashSet<RenderableItem>>(numberOfDirections, _comparer);
			_sprites = new Dictionary<Vect3F, HashSet<RenderableItem>>(numberOfDirections, _comparer);
		}

		/// <summary>
		/// The current sets still refer to sets the dictionaries no longer hold, so call
		/// SetDirection again after Clear before storing.
		/// </summary>
		public override void Clear()
		{
			_nonSprites.Clear();
			_sprites.Clear();
		}

		public override void StoreRenderables(NodeStub stub, VisualNodeProperties nodeProperties, Flags64 nodeLayers)
		{
			StoreIn(stub, _currentSprite, _currentNonSprite, nodeProperties, nodeLayers);
		}

		public override void RemoveRenderables(NodeStub stub)
		{
			RemoveFrom(stub, _currentSprite, _currentNonSprite);
		}
		
		public override IEnumerable<RenderableItem> GetVisibleSprites()
		{
			return GetVisibleItems(_renderer.Camera.LookDirection, true);
		}

		public override IEnumerable<RenderableItem> GetVisibleNonSprites()
		{
			return GetVisibleItems(_renderer.Camera.LookDirection, false);
		}
		
		/// <summary>
		/// Returns an empty sequence when no direction has been set. Otherwise it returns whichever
		/// group CameraDirectionBasedGroup.ChooseBestFacing picks for the view direction. Where is
		/// deferred, so ShouldRender runs while the caller enumerates.
		/// </summary>
		IEnumerable<RenderableItem> GetVisibleItems(Vect3F viewDirection, bool sprite)
		{
			var collection = sprite ? _sprites : _nonSprites;
			if (collection.Count < 1)
			{
				return System.Linq.Enumerable.Empty<RenderableItem>();
			}
			var facingCollection = CameraDirectionBasedGroup.ChooseBestFacing(collection, viewDirection);
			return facingCollection.Where(ShouldRender);
		}
		
		/// <summary>
		/// Each dictionary is checked separately and gets a new empty set when the direction is
		/// missing, so both end up with the same keys. A direction within the comparer's tolerance
		/// of an existing key reuses that key's sets.
		/// </summary>
		public void SetDirection(Vect3F normalizedDirection)
		{
			if (!_nonSprites.TryGetValue(normalizedDirection, out _currentNonSprite))
			{
				_currentNonSprite = new HashSet<RenderableItem>();
				_nonSprites.Add(normalizedDirection, _currentNonSprite);
			}
			if (!_sprites.TryGetValue(normalizedDirection, out _currentSprite))
			{
				_currentSprite = new HashSet<RenderableItem>();
				_sprites.Add(normalizedDirection, _currentSprite);
			}
		}
	}
}
