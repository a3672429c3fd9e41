using System.Collections.Generic;
using System.Linq;
using Welnevan.VisualModeler3.Presentation.Platform.Effects;
using Welnevan.VisualModeler3.Presentation.Platform.Renderables;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
    /// <summary>
    /// The visible non-sprite renderables of one effect: those of the last commit, and those of
    /// camera-direction groups, chosen again each frame. Both are kept sorted (by kind, then opaque
    /// before transparent) and drawn in one Begin/End run of the effect.
    /// </summary>
    internal class RenderableCollection
    {
        private readonly IEffect _effect;
        private readonly List<RenderableItem> _items = new List<RenderableItem>();
        private readonly List<RenderableItem> _cameraDependentItems = new List<RenderableItem>();

        public RenderableCollection(IEffect effect)
        {
            _effect = effect;
        }

        public IEnumerable<RenderableItem> AllItems => _items.Concat(_cameraDependentItems);

        public void AssignItem(RenderableItem item)
        {
            _items.Add(item);
        }

        public void Clear()
        {
            _items.Clear();
        }

        public void Sort()
        {
            _items.Sort();
        }

        public void AssignCameraDependentItem(RenderableItem item)
        {
            _cameraDependentItems.Add(item);
        }

        public void ClearCameraDependentItems()
        {
            _cameraDependentItems.Clear();
        }

        public void SortCameraDependentItems()
        {
            _cameraDependentItems.Sort();
        }

        /// <summary>
        /// The effect hears of every change of renderable kind before the first item of the kind.
        /// </summary>
        public void RenderAll(RenderingContext rc)
        {
            if (_items.Count == 0 && _cameraDependentItems.Count == 0)
                return;
            _effect.BeginRenderingItems(rc);
            var type = RenderableType.None;
            foreach (var item in AllItems)
            {
                if (item.Type != type)
                {
                    _effect.ChangeRenderableType(type, item.Type, rc);
                    type = item.Type;
                }
                item.Render(_effect, rc.RenderData);
            }
            _effect.EndRenderingItems();
        }
    }
}
