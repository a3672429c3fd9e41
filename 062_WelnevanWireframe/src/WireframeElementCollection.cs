using System;
using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ProductModeling;
using Welnevan.Serialization.Attributes;

namespace Welnevan.Wireframe
{
    /// <summary>
    /// An ordered list of wireframe elements, kept as a component so that it is duplicated and
    /// serialized with the wireframe; EdgeCollection and FaceCollection narrow it to one kind.
    /// </summary>
    [Serializable]
    public class WireframeElementCollection : WireframeComponent
    {
        [WeakCollection(WeaknessMode.ContainsStrong)]
        protected List<WireframeElement> mElements = new List<WireframeElement>();

        public WireframeElementCollection(IViewContext viewContext) : base(viewContext)
        {
        }

        public List<WireframeElement> Elements => mElements;

        public int Count => mElements.Count;

        public WireframeElement this[int i] => mElements[i];

        public void Add(WireframeElement element)
        {
            mElements.Add(element);
        }

        public void AddRange(IEnumerable<WireframeElement> elements)
        {
            mElements.AddRange(elements);
        }

        public void Remove(WireframeElement element)
        {
            mElements.Remove(element);
        }

        protected override void DeepCopyFrom(WireframeComponent other, DuplicationContext context)
        {
            base.DeepCopyFrom(other, context);
            mElements = context.Duplicate(((WireframeElementCollection)other).mElements);
        }
    }
}
