/*
 * Builds a scene node that shows a measured dimension between two points and a small circle placed
 * at the midpoint of those points inside a BillboardGroup. The circle's color records whether the
 * dimension was created locked: it uses the lock color when locked and the dimension color
 * otherwise.
 */
using System.Windows.Forms;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Shapes;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.Utils
{
    public class LockableDimension : VisualObject
    {
        public Dimension Dimension { get; }
        public Circle Circle { get; }

        public LockableDimension(Vect3F start, Vect3F end, 
            Dimension.Units displayUnit, Dimension.Units worldCoordUnit, 
            string fontId, Vect4F color, Vect4F lockColor, bool isLocked = false) : base(false)
        {
            Appearance.InheritParentGlobalModifiers = false;

            Dimension = new Dimension(start, end, displayUnit, worldCoordUnit, fontId, color: color);
            Add(Dimension);

            var billboardGroup = new BillboardGroup((start + end) * 0.5f);
            Add(billboardGroup);
            // Only the RGB parts of the chosen color are used, with alpha fixed at 1. The isLocked
            // flag is read only here, so the color is set once at construction.
            var lockCircleMat = new VisualMaterial {Alpha = 1f, DiffuseColor = isLocked ? new Vect3F(lockColor.x, lockColor.y, lockColor.z) : new Vect3F(color.x, color.y, color.z)};
            Circle = new Circle(4, 12, lockCircleMat);
            billboardGroup.Add(Circle);
        }
    }
}
