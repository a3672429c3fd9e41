/*
 * Groups child drawing elements under one transformation, so a tree of groups can be converted as
 * a whole. Children keep their insertion order, and the group itself has no layer because both
 * constructors leave it null.
 */
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;

namespace Welnevan.ProductConfigurator.Drawing
{
    public class DrawingElementGroup : DrawingElement
    {
        protected List<DrawingElement> _children = new List<DrawingElement>();

        public DrawingElementGroup() : base()
        {

        }
        public DrawingElementGroup(Matrix3x3 transformation) : base(transformation)
        {

        }
        public IEnumerable<DrawingElement> Children { get { return _children; } }

        public virtual void AddChild(DrawingElement child)
        {
            _children.Add(child);
        }

        public virtual void RemoveAllChildren()
        {
            _children.Clear();
        }

        public override IEnumerable<VisualDrawingElement> ConvertVisualElement(ElementConverter converter)
        {
            var result = new List<VisualDrawingElement>();
            foreach (var child in _children)
            {
                result.AddRange(child.ConvertVisualElement(converter));
            }
            // Children are converted first, each applying its own transform, and only then is this
            // group's matrix applied. An element nested two groups deep therefore receives the
            // inner group's transform before the outer one's.
            foreach (var child in result)
            {
                child.ExecuteTransform(Transformation);
            }
            return result;
        }
    }
}
