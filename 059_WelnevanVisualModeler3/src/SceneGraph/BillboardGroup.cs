using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.SceneGraph
{
    /// <summary>
    /// Group whose children (labels, shapes, 2D overlays) are drawn in screen space at the projection
    /// of Position; when XDirOverload is given, their X axis points from the projection of that point
    /// towards the projection of Position.
    /// </summary>
    public class BillboardGroup : VisualGroup
    {
        public Vect3F Position { get; private set; }

        public Vect3F? XDirOverload { get; private set; }

        public BillboardGroup(Vect3F position, Vect3F? xDirOverload = null)
        {
            Position = position;
            XDirOverload = xDirOverload;
        }

        protected BillboardGroup(bool areYouSureThatYouAreCloning)
        {
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitBillboardGroup(this);
        }

        protected override VisualNode CreateClone()
        {
            return new BillboardGroup(true);
        }

        protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
        {
            base.CopyDataIntoClone(context, clone);
            var instance = (BillboardGroup) clone;
            instance.Position = Position;
            instance.XDirOverload = XDirOverload;
        }
    }
}
