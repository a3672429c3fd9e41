/*
 * Manages a group of sashes inside one parent face and passes clear, clone, invalidation and
 * lock-tree operations on to each child sash. Every child is cast to HydroWireframeSash, and the
 * order of Children is the sash index used by the width list, the polygon list and the Dimension
 * and lock calls. When one sash is resized, SetSashDimension gets per-sash widths from Sashes,
 * rescales the unlocked sashes and keeps each at its minimum. It then hands the widths to
 * SetSashDimensions, which asks ParentFace for one polygon per sash and stretches each sash grid
 * to fit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization.Attributes;
using Welnevan.Wireframe;
using Kernel.dotnet;
using Kernel.dotnet.SceneGraph;
using Framework3D.VirtualDatabase;
using LockDimensionInfo = Framework3D.VirtualDatabase.LockDimensionInfo;

namespace Framework3D.Geometry
{
    [Serializable]
    public class HydroWireframeInfillGroup : WireframeGroup
    {   
        [Ref]
        public HydroWireframeModel Wireframe
        {
            // An `as` cast, so this returns null when the stored model is a plain WireframeModel
            // rather than a HydroWireframeModel.
            get { return mWireframe as HydroWireframeModel; }
            set { mWireframe = value; }
        }
        [Ref]
        public HydroWireframeFace ParentFace { get; set; }

        public List<HydroWireframeSash> Sash
        {
            // Builds a new list on every read, so callers that index it repeatedly should cache
            // it. Cast throws if any child is not a sash.
            get { return Children.Cast<HydroWireframeSash>().ToList(); }
        }

        public HydroWireframeInfillGroup() { }
        /// <summary>
        /// The wireframe must not be null, because its GroupIdProvider supplies the new IntID.
        /// </summary>
        public HydroWireframeInfillGroup(WireframeModel wireframe, HydroWireframeFace parentFace = null)
        {
            mWireframe = wireframe;
            ParentFace = parentFace;
            IntID = mWireframe.GroupIdProvider.NewId();
        }

        public void Clear()
        {
            // Iterates a snapshot, so changes to Children made while clearing cannot break the
            // enumeration.
            foreach (ICoreProjectElement element in Children.ToList())
            {
                var sash = (HydroWireframeSash)element;
                sash.Clear();
            }
        }

        public HydroWireframeInfillGroup Clone(ObjectId FaceId)
        {
            // The clone gets a new id but no ParentFace. Every copied sash is added between the
            // push and the pop of the operation group.
            var clone = new HydroWireframeInfillGroup(Wireframe);
            Wireframe.PushOperationGroup(clone);

            foreach (ICoreProjectElement element in Children)
            {
                var sash = (HydroWireframeSash) element;
                clone.AddGroup(sash.Clone(Wireframe, FaceId));
            }

            Wireframe.PopOperationGroup(true);
            return clone;
        }

        public void InvalidateModelObject(bool invalidateChildren = false)
        {
            // invalidateChildren reaches only the faces; vertices and edges are always invalidated
            // without it.
            foreach (ICoreProjectElement element in Children)
            {
                var sash = (HydroWireframeSash) element;
                foreach (HydroWireframeVertex posi in sash.Verts)
                {
                    posi.InvalidateModelObject();
                    posi.InvalidateGeometry();
                }
                foreach (HydroWireframeEdge edge in sash.AllEdges)
                {
                    edge.InvalidateModelObject();
                }
                foreach (HydroWireframeFace face in sash.AllFaces)
                {
                    face.InvalidateModelObject(invalidateChildren);
                    face.InvalidateDerivedData();
                }
            }
        }

        public void InvalidateGeometry(bool invalidateChildren = false)
        {
            foreach (ICoreProjectElement element in Children)
            {
                var sash = (HydroWireframeSash) element;
                sash.InvalidateGeometry(invalidateChildren);
            }
        }

        public void ResetLockTree()
        {
            if (!IsEmpty)
            {
                foreach (ICoreProjectElement element in Children)
                {
                    var sash = (HydroWireframeSash)element;
                    sash.ResetLockTree();
                    foreach (HydroWireframeFace face in sash.AllFaces)
                    {
                        // Besides each sash's own lock tree, the infill grid of every face in the
                        // sash is reset too.
                        face.InfillGrid.ResetLockTree();
                    }
                }
            }
        }

        public void SetSashDimensions(List<double> dimensions)
        {
            // Polygons are matched to children by position, so dimensions needs one width per
            // sash, in Children order.
            List<List<Vect3>> sashPolygons = ParentFace.DefineSashPolygonsWithDimensions(dimensions, null);
            int i = 0;
            foreach (ICoreProjectElement element in Children)
            {
                var sash = (HydroWireframeSash) element;
                // Geometry is invalidated only for sashes whose grid the stretch reports as
                // changed.
                bool bHasChanged = sash.StretchSashGrid(sashPolygons[i]);
                if (bHasChanged)
                {
                    sash.InvalidateGeometry(true);
                }

                i++;
            }
        }

        /// <summary>
        /// Sets the sash at sashIndex to sash1Width and rescales the other unlocked sashes so the
        /// total is kept. It returns false, without applying anything, when a width would be zero
        /// or negative or the minimum widths cannot be met.
        /// </summary>
        public bool SetSashDimension(int sashIndex, double sash1Width, LockDimensionInfo.LockOrientation orientation)
        {
            // The total counts every unlocked sash plus the target sash even if it is locked;
            // other locked sashes keep their width and are left out.
            double totalWidth = 0;
            List<LockDimensionInfo.SashInfo> sashes = Sashes(orientation);
            for (int i = 0; i < sashes.Count; i++)
            {
                if (sashes[i].Locked)
                {
                    if (i == sashIndex) totalWidth += sashes[i].Width;
                }
                else
                {
                    totalWidth += sashes[i].Width;
                }
            }
            // Example: unlocked widths 400, 300 and 300, with index 0 set to 500. The total is
            // 1000 and scaling is (1000-500)/(1000-400) ≈ 0.833, so the others become 250 and 250,
            // which still sums to 1000.
            double widthScaling = (totalWidth - sash1Width) / (totalWidth - sashes[sashIndex].Width);
            List<double> dimensions = new List<double>();
            double takeWidth = 0;
            List<Tuple<LockDimensionInfo.SashInfo, int>> unlockedSashes = new List<Tuple<LockDimensionInfo.SashInfo, int>>();
            for (int i = 0; i < sashes.Count; i++)
            {
                double width;
                if (i == sashIndex)
                {
                    width = sash1Width;
                }
                else
                {
                    if (!sashes[i].Locked)
                    {
                        // A scaled sash below its minimum is held at the minimum, and the
                        // overshoot is added to takeWidth. For example, MinWidth 280 against a
                        // scaled 250 gives width 280 and adds 30.
                        if (sashes[i].Width * widthScaling < sashes[i].MinWidth)
                        {
                            width = sashes[i].MinWidth;
                            takeWidth += sashes[i].MinWidth - sashes[i].Width * widthScaling;
                        }
                        else
                        {
                            width = sashes[i].Width * widthScaling;
                            // Only sashes that scaled freely are recorded, with their index, as
                            // donors for the shortfall.
                            unlockedSashes.Add(new Tuple<LockDimensionInfo.SashInfo, int>(sashes[i], i));
                        }
                    }
                    else
                    {
                        width = sashes[i].Width;
                    }
                }
                
                // Checked per sash before anything is applied, so a failure leaves the geometry
                // unchanged.
                if (width <= 0) return false;
                dimensions.Add(width);
            }
            if (takeWidth > 0)
            {
                Dictionary<Tuple<LockDimensionInfo.SashInfo, int>, double> possibleWidth = new Dictionary<Tuple<LockDimensionInfo.SashInfo, int>, double>();
                // Continuing the example, a donor at 250 with MinWidth 100 has 150 spare. Since
                // 150 ≥ 30 it gives 30·150/150 = 30 and ends at 220, and the total stays
                // 500+280+220 = 1000.
                double maxWidthPossible = 0;
                foreach (Tuple<LockDimensionInfo.SashInfo, int> sash in unlockedSashes)
                {
                    if (!sash.Item1.Locked && sash.Item2 != sashIndex)
                    {
                        // The capacity and the share weights both use each sash's scaled width
                        // minus its minimum.
                        maxWidthPossible += dimensions[sash.Item2] - sash.Item1.MinWidth;
                        possibleWidth.Add(sash, dimensions[sash.Item2] - sash.Item1.MinWidth);
                    }
                }
                // Fails when the donors together cannot give up the whole shortfall without going
                // below their own minimums.
                if (maxWidthPossible < takeWidth)
                    return false;

                foreach (Tuple<LockDimensionInfo.SashInfo, int> possibleSash in possibleWidth.Keys)
                {
                    // This takes the shortfall from each freely scaled sash, in proportion to
                    // its share of the spare width.
                    dimensions[possibleSash.Item2] -= takeWidth * (possibleWidth[possibleSash] / maxWidthPossible);
                }

            }
            // The widths are in Children order, matching the polygon order expected by
            // SetSashDimensions.
            SetSashDimensions(dimensions);
            return true;
        }

        public double Width
        {
            get
            {
                double length = 0;
                foreach (HydroWireframeSash sash in Sash)
                {
                    // Always uses the horizontal lock root; Length gives the same sum for either
                    // orientation.
                    length += sash.HorizontalRoot.Distance;
                }
                return length;
            }
        }

        public double Length(LockDimensionInfo.LockOrientation orientation)
        {
            double length = 0;
            foreach (HydroWireframeSash sash in Sash)
            {
                length += sash.LockRoot(orientation).Distance;
            }
            return length;
        }

        public double GetMinSize(LockDimensionInfo.LockOrientation orientation)
        {
            double size = 0;
            foreach (HydroWireframeSash sash in Sash)
                size += sash.GetMinSize(orientation);

            return size;
        }

        /// <summary>
        /// Only roots whose own Locked flag is set are counted; roots locked only through their
        /// children are not.
        /// </summary>
        public List<LockDimensionInfo.LockDimensionRoot> LockedSashes(LockDimensionInfo.LockOrientation orientation)
        {
            List<LockDimensionInfo.LockDimensionRoot> lockedsashes = new List<LockDimensionInfo.LockDimensionRoot>();
            foreach (HydroWireframeSash sash in Sash)
            {
                if (sash.LockRoot(orientation).Locked)
                    lockedsashes.Add(sash.LockRoot(orientation));
            }
            return lockedsashes;
        }

        public List<LockDimensionInfo.SashInfo> Sashes(LockDimensionInfo.LockOrientation orientation)
        {
            List<LockDimensionInfo.SashInfo> lockedsashes = new List<LockDimensionInfo.SashInfo>();
            foreach (HydroWireframeSash sash in Sash)
            {
                // A sash is reported as fixed when its root is locked or any child dimension locks
                // it, and that flag goes into SashInfo next to its current distance and minimum
                // size.
                bool isMinSize = sash.LockRoot(orientation).Locked || sash.LockRoot(orientation).IsLockedByChildren();
                LockDimensionInfo.SashInfo info = new LockDimensionInfo.SashInfo(sash.LockRoot(orientation).Distance, sash.GetMinSize(orientation), isMinSize);
                lockedsashes.Add(info);
            }
            return lockedsashes;
        }

        public void HomogenTransform(Matrix4x4 matSource)
        {
            foreach (HydroWireframeSash sash in Sash)
            {
                // Only the horizontal lock root of each sash receives the transform.
                sash.LockRoot(LockDimensionInfo.LockOrientation.Horizontal).HomogenTransform(matSource);
            }
        }

        public Vect3 Direction()
        {
            // Takes the direction from the first sash alone, so an empty group throws here.
            return Sash[0].LockRoot(LockDimensionInfo.LockOrientation.Horizontal).Direction();
        }

        public LockDimensionInfo.LockDimensionNode getEqualNode(LockDimensionInfo.LockDimensionNode node)
        {
            // Sashes are searched in order and the first match wins; null means no sash holds an
            // equal node.
            foreach (HydroWireframeSash sash in Sash)
            {
                LockDimensionInfo.LockDimensionNode foundnode = sash.LockRoot(LockDimensionInfo.LockOrientation.Horizontal).getEqualNode(node);
                if (foundnode != null)
                    return foundnode;
            }
            return null;
        }

        public bool IsResizable(Dimension dim)
        {
            bool resizable = false;
            // A SashIndex of -1 means the dimension is not tied to a sash and is never resizable.
            if (dim.SashIndex != -1)
            {
                LockDimensionInfo.LockOrientation orientation = dim.IsVertical ? LockDimensionInfo.LockOrientation.Vertical : LockDimensionInfo.LockOrientation.Horizontal;
                HydroWireframeSash currentSash = Sash[dim.SashIndex];
                LockDimensionInfo.LockDimensionRoot currentLockRoot = currentSash.LockRoot(orientation);
                if (!currentLockRoot.IsLockedByChildren())
                {
                    // Resizing needs at least one other sash that is not locked, so it can take up
                    // the change.
                    foreach (HydroWireframeSash sash in Sash)
                    {
                        if (!sash.Equals(currentSash))
                        {
                            LockDimensionInfo.LockDimensionRoot lockroot = sash.LockRoot(orientation);
                            if (!lockroot.IsLocked())
                            {
                                resizable = true;
                                break;
                            }
                        }
                    }
                }
            }

            return resizable;
        }

        public void lockGlobalDimension(bool isLocked, int sashIndex)
        {
            List<HydroWireframeSash> sashes = Sash;
            // Locking is allowed only while fewer than Count-1 sashes are locked, so one sash
            // always stays free. With 3 sashes and 2 locked, the third cannot be locked, but an
            // already locked sash can always be set, which is how it gets unlocked.
            if (!sashes[sashIndex].LockRoot(LockDimensionInfo.LockOrientation.Horizontal).Locked && LockedSashes(LockDimensionInfo.LockOrientation.Horizontal).Count < sashes.Count - 1)
                sashes[sashIndex].LockRoot(LockDimensionInfo.LockOrientation.Horizontal).Locked = isLocked;
            else
            {
                if (sashes[sashIndex].LockRoot(LockDimensionInfo.LockOrientation.Horizontal).Locked)
                    sashes[sashIndex].LockRoot(LockDimensionInfo.LockOrientation.Horizontal).Locked = isLocked;
            }
        }
        public void LockDimension(LockDimensionInfo.LockDimensionNode node, bool isLocked)
        {
            // Nodes not parallel to the group's horizontal direction are ignored.
            if (!Direction().IsParallelTo(node.Direction())) return;
            foreach (HydroWireframeSash sash in Sash)
            {
                if (sash.LockRoot(LockDimensionInfo.LockOrientation.Horizontal).contains(node))
                {
                    LockDimensionInfo.LockDimensionNode equalsNode = sash.LockRoot(LockDimensionInfo.LockOrientation.Horizontal).getEqualNode(node);
                    // An equal node that spans the same planes as the root stands for the whole
                    // sash, so the root's Locked flag is set directly.
                    if (equalsNode != null && equalsNode.EqualsPlanes(sash.LockRoot(LockDimensionInfo.LockOrientation.Horizontal)))
                    {
                        sash.LockRoot(LockDimensionInfo.LockOrientation.Horizontal).Locked = isLocked;
                        return;
                    }
                    if (equalsNode != null)
                    {
                        // An existing equal node is removed whatever isLocked asks, which makes
                        // the call act as a toggle, and the loop stops at this sash.
                        sash.LockRoot(LockDimensionInfo.LockOrientation.Horizontal).removeNode(node);
                        return;
                    }
                    // Adding does not return, so every further sash that contains the node gets it
                    // as well.
                    sash.LockRoot(LockDimensionInfo.LockOrientation.Horizontal).addNode(node);
                }
            }
        }
    }
}
