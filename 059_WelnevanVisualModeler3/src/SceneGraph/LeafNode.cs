namespace Welnevan.VisualModeler3.SceneGraph
{
    /// <summary>
    /// Node without children: primitives, shapes, lines, labels and the like.
    /// </summary>
    public abstract class LeafNode : VisualNode
    {
        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitLeaf(this);
        }
    }
}
