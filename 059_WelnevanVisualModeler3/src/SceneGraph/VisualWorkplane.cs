/*
 * A leaf node for a construction grid plane that snaps points to its grid and fits its extent
 * around other scene content. The WorkPlane object supplies the plane transform, its inverse, the
 * grid steps, the sizes and the 2D bounds. Changes to it invalidate this node's geometry through
 * its Changed event. Snapping and bound fitting work in plane-local coordinates and map results
 * back with the plane transform. SetBounds and UpdateBounds write the plane's bounds and refresh
 * the world-space bounding box from them.
 */
using System;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.MathF.Geometry;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.SceneGraph
{
    public class VisualWorkplane : LeafNode
    {
        /// <summary>
        /// Major grid lines default to black and minor lines to opaque mid-grey.
        /// </summary>
        public static readonly Vect4F DefaultLargeStepColor = Vect4F.Black;
        public static readonly Vect4F DefaultSmallStepColor = new Vect4F( 0.5f, 0.5f, 0.5f, 1.0f );

        private WorkPlane _workPlane;
        public WorkPlane WorkPlane
        {
            get { return _workPlane; }
            // Value must be non-null, since the setter subscribes to its Changed event. The old
            // plane is unsubscribed first so it no longer invalidates this node.
            set
            {
                if (_workPlane != null)
                {
                    _workPlane.Changed -= workplane_Changed;
                }
                _workPlane = value;
                _workPlane.Changed += workplane_Changed;
                // Called once directly so that swapping the plane invalidates geometry
                // immediately.
                workplane_Changed(_workPlane);
            }
        }

        public Vect4F LargeStepColor { get; set; }
        public Vect4F SmallStepColor { get; set; }

        /// <summary>
        /// Always true, because the box is computed from the plane bounds by UpdateBoundingBox.
        /// </summary>
        public override bool HasBoundingBox { get { return true; } }

        public VisualWorkplane(WorkPlane workplane)
        {
            this.WorkPlane = workplane;
            this.ParticipatesInEdgeDetection = false;
            LargeStepColor = DefaultLargeStepColor;
            SmallStepColor = DefaultSmallStepColor;
        }

        private void workplane_Changed(WorkPlane workplane)
        {
            Invalidate(SceneFlags.Geometry);
        }

        public VisualWorkplane Copy()
        {
            // Uses a new DuplicationContext for a standalone copy of this node.
            var context = new DuplicationContext();
            return (VisualWorkplane)Duplicate(context);
        }

        protected VisualWorkplane(bool areYouSureThatYouAreCloning)
        {
            if (!areYouSureThatYouAreCloning)
            {
                throw new Exception($"?!");
            }
        }

        protected override VisualNode CreateClone()
        {
            return new VisualWorkplane(true);
        }

        protected override void CopyDataIntoClone(DuplicationContext context, VisualNode clone)
        {
            base.CopyDataIntoClone(context, clone);
            var subclone = (VisualWorkplane)clone;
            // The clone gets its own WorkPlane copy, and setting it through the property
            // subscribes the clone to that copy's changes.
            subclone.WorkPlane = WorkPlane.Copy();
            subclone.LargeStepColor = LargeStepColor;
            subclone.SmallStepColor = SmallStepColor;
        }

        public override void Accept(SceneVisitor visitor)
        {
            visitor.VisitWorkplane(this);
        }

        public bool Snap(Vect3 ip, double range, bool subdiv, ref Vect3 snapPoint)
        {
            // Moves the input point into plane-local coordinates, where the bounds and grid are
            // axis-aligned.
            ip = WorkPlane.InverseTransform.HomogeneTransform(ip);
            // Points outside the bounds, widened by range on each side, never snap and leave
            // snapPoint untouched.
            if (ip.x < WorkPlane.Bounds.Min.x - range || ip.x > WorkPlane.Bounds.Max.x + range ||
                ip.y < WorkPlane.Bounds.Min.y - range || ip.y > WorkPlane.Bounds.Max.y + range)
            {
                return false;
            }

            bool ret = CheckSnap(ip, range, WorkPlane.LargeStep, out snapPoint);
            if (subdiv)
            {
                // The small-step call overwrites snapPoint, so with subdiv the returned point
                // comes from the small-step check, while ret is true if either check snapped.
                ret |= CheckSnap(ip, range, WorkPlane.SmallStep, out snapPoint);
            }

            // Maps the local snap point back to world coordinates.
            snapPoint = WorkPlane.Transform.HomogeneTransform(snapPoint);

            return ret;
        }

        /// <summary>
        /// Snaps each axis on its own: a coordinate within range of a grid line moves onto it, and
        /// one that is too far stays as is. The result is true if at least one axis snapped.
        /// </summary>
        protected bool CheckSnap(Vect3 ip, double range, double step, out Vect3 snapPoint)
        {
            bool retX = true;
            // The cast truncates toward zero, so i is the grid index between the point and zero on
            // its side of the origin.
            int i = (int)(ip.x / step);
            double r = System.Math.Abs(ip.x - i * step);
            if (r < range)
            {
                ip.x = i * step;
            }
            else if (r > step - range)
            {
                // Rounds away from zero to the next line. With step 10 and range 1, x = -19.5
                // gives i = -1 and r = 9.5 > 9, so x becomes -20.
                ip.x = (i + System.Math.Sign(ip.x)) * step;
            }
            else
            {
                // With step 10 and range 1, x = 12 gives r = 2, which is neither below 1 nor above
                // 9, so x stays at 12 and does not count as snapped.
                retX = false;
            }

            bool retY = true;
            int j = (int)(ip.y / step);
            double m = System.Math.Abs(ip.y - j * step);
            if (m < range)
            {
                ip.y = j * step;
            }
            else if (m > step - range)
            {
                ip.y = (j + System.Math.Sign(ip.y)) * step;
            }
            else
            {
                retY = false;
            }

            snapPoint = ip;

            // The local z is kept unchanged in the returned point.
            return retX || retY;
        }


        public void SetBounds(AABB3F box)
        {
            if (WorkPlane != null)
            {
                // All eight corners of the 3D box are projected, so a box that is tilted against
                // the plane still lies inside the 2D rectangle.
                var vecs2d = new Vect2[8];
                int idx = 0;
                foreach (Vect3F corner in box.Corners)
                {
                    Vect3 vecd = corner;
                    vecs2d[idx] = WorkPlane.InverseTransform.HomogeneTransform(vecd).XY;
                    idx++;
                }
                AABB2 newbounds = new AABB2(vecs2d);
                // A box with no area in the plane, or one with infinite size, falls back to a
                // square of ±DefaultSize around the plane origin.
                if (newbounds.Min.ApproximateEquals(newbounds.Max) || double.IsInfinity(box.SizeX) || double.IsInfinity(box.SizeY) || double.IsInfinity(box.SizeZ))
                {
                    newbounds.Min = new Vect2(-WorkPlane.DefaultSize, -WorkPlane.DefaultSize);
                    newbounds.Max = new Vect2(WorkPlane.DefaultSize, WorkPlane.DefaultSize);
                }
                else
                {
                    // Pads by DefaultSize and rounds outward to multiples of LargeStep. With
                    // LargeStep 10 and DefaultSize 50, local x from 3 to 27 pads to -47..77 and
                    // becomes -50..80.
                    Vect2 offset = new Vect2(WorkPlane.DefaultSize, WorkPlane.DefaultSize);
                    newbounds.Min -= offset;
                    newbounds.Max += offset;
                    newbounds.Min = new Vect2(System.Math.Floor(newbounds.Min.x / WorkPlane.LargeStep) * WorkPlane.LargeStep, System.Math.Floor(newbounds.Min.y / WorkPlane.LargeStep) * WorkPlane.LargeStep);
                    // The +1 moves Max one step past the padded value even when that value is an
                    // exact multiple.
                    newbounds.Max = new Vect2(System.Math.Floor(newbounds.Max.x / WorkPlane.LargeStep + 1) * WorkPlane.LargeStep, System.Math.Floor(newbounds.Max.y / WorkPlane.LargeStep + 1) * WorkPlane.LargeStep);
                }

                // Each axis shorter than MinimumSize is reset to ±DefaultSize on that axis alone.
                if (newbounds.Width < WorkPlane.MinimumSize)
                {
                    newbounds.Min = new Vect2(-WorkPlane.DefaultSize, newbounds.Min.y);
                    newbounds.Max = new Vect2(WorkPlane.DefaultSize, newbounds.Max.y);
                }
                if (newbounds.Height < WorkPlane.MinimumSize)
                {
                    newbounds.Min = new Vect2(newbounds.Min.x, -WorkPlane.DefaultSize);
                    newbounds.Max = new Vect2(newbounds.Max.x, WorkPlane.DefaultSize);
                }

                WorkPlane.Bounds = newbounds;
                // Recomputes the world bounding box from the new plane bounds.
                UpdateBoundingBox();
            }
        }

        public void UpdateBounds()
        {
            // Needs a parent; it uses the visible siblings that have a box and skips this node.
            var children = Parent.Children.Where(c => c.HasBoundingBox && c.IsVisible && c != this);
            // With no such siblings the bounds are left as they are.
            if (children.Any())
            {
                SetBounds(AABB3F.Union(children.Select(c => c.BoundingBox)));
            }
        }

        protected internal void UpdateBoundingBox()
        {
            // The four corners of the plane bounds at local z = 0, mapped to world space, define
            // the axis-aligned box.
            var values = new Vect3F[]
            {
                (Vect3F) WorkPlane.Transform.HomogeneTransform (new Vect3(WorkPlane.Bounds.Min.x, WorkPlane.Bounds.Min.y, 0)),
                (Vect3F) WorkPlane.Transform.HomogeneTransform (new Vect3(WorkPlane.Bounds.Max.x, WorkPlane.Bounds.Min.y, 0)),
                (Vect3F) WorkPlane.Transform.HomogeneTransform (new Vect3(WorkPlane.Bounds.Max.x, WorkPlane.Bounds.Max.y, 0)),
                (Vect3F) WorkPlane.Transform.HomogeneTransform (new Vect3(WorkPlane.Bounds.Min.x, WorkPlane.Bounds.Max.y, 0))
            };
            BoundingBox = new AABB3F(values);
        }
    }
}
