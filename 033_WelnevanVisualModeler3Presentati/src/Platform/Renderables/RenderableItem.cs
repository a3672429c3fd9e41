/*
 * Base of all renderables. It holds a fixed type whose priority is looked up once in the
 * constructor, visibility property flags and a layer mask. Every subclass implements Render.
 * Default ordering compares type priorities.
 */
using System;
using Welnevan.VisualModeler3.Presentation.Platform.Effects;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.Utils;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
  internal abstract class RenderableItem : IComparable<RenderableItem>
  {
    private readonly int _priorityBasedOnType;

    internal RenderableType Type { get; }

    public VisualNodeProperties Properties { get; set; }

    public Flags64 Layer { get; set; }

    internal bool IsOnVisibleLayers(Flags64 visibleLayers)
    {
      // True only when visibleLayers holds every layer bit set on this item.
      return visibleLayers.HasAll(Layer);
    }

    internal abstract void Render(IEffect effect, IRenderData renderData);

    public bool HasProperties(VisualNodeProperties properties)
    {
      // True only when every requested flag is set in Properties.
      return (Properties & properties) == properties;
    }

    public bool IsVisible => this.HasProperties(VisualNodeProperties.Visible);

    public virtual bool ShadowCastingDefined => false;

    protected RenderableItem(RenderableType type)
    {
      Type = type;
      _priorityBasedOnType = RenderablePriorities.GetPriority(type);
    }

    public virtual int CompareTo(RenderableItem other)
    {
      // Negative when this item's priority is lower, so lower priorities sort first.
      return _priorityBasedOnType - other._priorityBasedOnType;
    }
  }
}
