/*
 * Maintains the root of a tree of locked dimensions, where each node is a span between two planes
 * and children are nested locked spans. The root's own span counts as locked only through its
 * Locked flag, so root-level matches set or clear that flag instead of adding a child. Several
 * queries (IsLocked, getResizableDimensions, ComputeListNodesToResize) insert the probe node with
 * addNode, ask the tree, then remove it with removeNode, so the tree is changed while they run.
 * After a geometry change, the vertex update collects nodes to drop, removes them, optionally
 * merges them with fusionRemovedLockDimension, and runs a second pass.
 */
using System;
using System.Collections.Generic;
using Framework3D.Geometry;
using Welnevan.Wireframe;


namespace Framework3D.VirtualDatabase.LockDimensionInfo
{

    /// <summary>
    /// A LockDimensionRoot is a main tree. It contains a list of children which can also have children 
    /// and etc ...
    /// </summary>
    [Serializable]
    public class LockDimensionRoot: LockDimensionNode
    {
        #region Properties
        /// <summary>
        /// Lock state of the root's own span; the root is never a child of itself, so this flag
        /// stands in for a child equal to the root.
        /// </summary>
        public bool Locked {get; set;}

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LockDimensionRoot"/> class.
        /// </summary>
        public LockDimensionRoot():base()
        {
            // IsGlobal marks this node as the tree's root.
            IsGlobal = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LockDimensionRoot"/> class.
        /// </summary>
        /// <param name="orientation">The orientation.</param>
        public LockDimensionRoot(LockOrientation orientation)
            : base(orientation)
        {
            IsGlobal = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LockDimensionRoot"/> class.
        /// </summary>
        /// <param name="root">The root.</param>
        public LockDimensionRoot(LockDimensionRoot root)
            : base(root)
		{
            // Locked belongs only to the root type, so it is copied here alongside the base copy.
            Locked = root.Locked;
		}

        /// <summary>
        /// L'orientation des positions est assurées par le vecteur direction.(Sens horaire)
        /// le plan1 doit être forcément avant le plan2).
        /// Initializes a new instance of the <see cref="LockDimensionRoot"/> class.
        /// </summary>
        /// <param name="point1">The point1.</param>
        /// <param name="point2">The point2.</param>
        /// <param name="direction">The direction.</param>
        public LockDimensionRoot(Welnevan.Math.LinearAlgebra.Vect3 point1,
            Welnevan.Math.LinearAlgebra.Vect3 point2, Welnevan.Math.LinearAlgebra.Vect3 direction, LockOrientation orientation)
            : base(point1, point2, direction, orientation)
        {
            // point1 and point2 give the two bounding planes and direction gives their normal, as
            // in the update method below.
            IsGlobal = true;
        }
        #endregion

        /// <summary>
        /// Locks the dimension.
        /// </summary>
        /// <param name="node">The node.</param>
        public void LockDimension(LockDimensionNode node)
        {
            // A node on the root's own planes becomes the Locked flag rather than a child, which
            // keeps getEqualNode and removeNode consistent for the root span.
            if (node.EqualsPlanes(this))
            {
                Locked = true;
                return;
            }
            addNode(node);
        }
        
        /// <summary>
        /// Computes the list nodes to resize.
        /// </summary>
        /// <param name="edgeNodeToResize">The edge node to resize.</param>
        /// <param name="listNodesToResize">The list nodes to resize.</param>
        /// <param name="edges">The edges.</param>
        public void ComputeListNodesToResize(LockDimensionNode edgeNodeToResize, out List<LockDimensionNode> listNodesToResize, HashSet<HydroWireframeEdge> edges)
        {
            // The out list is always assigned, so callers get an empty list rather than null when
            // nothing can be resized.
            listNodesToResize = new List<LockDimensionNode>();
            List<LockDimensionNode> listResizableDimensions = getResizableDimensions(edgeNodeToResize);
            if (listResizableDimensions.Count == 0)
                return;
            // Working set that starts with the current resizable spans and is refined by the edge
            // candidates below.
            List<LockDimensionNode> listLockToAdd = new List<LockDimensionNode>(listResizableDimensions);

            #region Calcul des locks à rajouter
            foreach (WireframeEdge edge in edges)
            {
                // Each edge becomes a candidate span from its start to its end vertex along its
                // direction, using the root's orientation.
                LockDimensionNode node = new LockDimensionNode(edge.StartVertex.Coords, edge.EndVertex.Coords, edge.Direction, Orientation);
                // Only edges with the same vertical or horizontal sense as the resized span can
                // constrain it.
                if (edgeNodeToResize.isVertical() != node.isVertical())
                    continue;
                if(!edgeNodeToResize.contains(node))
                    continue;
                LockDimensionNode parentNode = getParentNode(node);
                // Candidates that already hold a locked dimension, even an equal one, or that
                // overlap a lock only partly are skipped.
                if(nodeContainsLockedDimension(node, true) || containsPartially(node))
                    continue;
                // When the candidate lies under a locked parent, that parent must be the resized
                // span or contain it; otherwise the candidate belongs to another lock.
                if (parentNode != null && !(parentNode.EqualsPlanes(edgeNodeToResize) || parentNode.contains(edgeNodeToResize)))
                    continue;
                if (IsLocked(node) == true)
                    continue;
                // Skip candidates already in the working set.
                if (Utility.FindNode(listLockToAdd, node) != null)
                    continue;

                bool equalToResizableNode = false;
                // Iterate over a copy because matching entries are removed from listLockToAdd
                // inside the loop.
                List<LockDimensionNode> listNodes = new List<LockDimensionNode>(listLockToAdd);
                foreach (LockDimensionNode nodeBufferList in listNodes)
                {
                    // The smaller span wins. With [0,10] listed, a candidate [2,5] removes [0,10]
                    // and is added. A candidate [0,20] contains [0,10], sets the flag and is not
                    // added.
                    if (nodeBufferList.contains(node))
                        listLockToAdd.Remove(nodeBufferList);
                    else if (node.contains(nodeBufferList))
                    {
                        equalToResizableNode = true;
                        break;
                    }
                }
                if (!equalToResizableNode)
                    listLockToAdd.Add(node);                
          }

            // Records, per candidate and in the same order, whether it was already locked before
            // the temporary locking below, so only the temporary locks are undone afterwards.
            List<bool> nodeIsEqualToAChild = new List<bool>();
            foreach (LockDimensionNode node in listLockToAdd)
            {
                LockDimensionNode nodeEqual = getEqualNode(node);
                nodeIsEqualToAChild.Add(nodeEqual != null);
                // Temporarily lock each candidate so the next query treats it as a constraint.
                LockDimension(node);
            }
            // Recompute with the temporary locks in place; the resized span itself is then left
            // out.
            List<LockDimensionNode> listLockdimension = getResizableDimensions(edgeNodeToResize);
            foreach (LockDimensionNode node in listLockdimension)
            {
                if(!node.EqualsPlanes(edgeNodeToResize))
                    listNodesToResize.Add(node);
            }

            // i walks nodeIsEqualToAChild in step with listLockToAdd; only candidates that were
            // not locked before are unlocked.
            int i = 0;
            foreach (LockDimensionNode node in listLockToAdd)
            {
                if (!nodeIsEqualToAChild[i++])
                    removeNode(node);
            }

            // The candidates are returned as well, so the caller also resizes them.
            listNodesToResize.AddRange(listLockToAdd);
            #endregion

        }

        /// <summary>
        /// Equalses the specified root.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <returns></returns>
        public bool Equals(LockDimensionRoot root)
        {
            // Two roots are equal only if the base comparison holds and both share the same Locked
            // state.
            return base.Equals(root) && Locked == root.Locked;
        }
        
        /// <summary>
        /// Gets the equal node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        public override LockDimensionNode getEqualNode(LockDimensionNode node)
        {
            // The root matches only while Locked; otherwise the children are searched depth first
            // and the first match is returned.
            if (EqualsPlanes(node) && Locked)
                return this;
            foreach (LockDimensionNode child in Children)
            {
                LockDimensionNode nodeEqual = child.getEqualNode(node);
                if (nodeEqual != null)
                    return nodeEqual;
            }
            return null;
        }

        /// <summary>
        /// Gets the parent node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        public override LockDimensionNode getParentNode(LockDimensionNode node)
        {
            // Children are asked first, so the deepest locked span containing the node wins. The
            // root is the fallback only when locked, containing the node and not equal to it.
            foreach (LockDimensionNode child in Children)
            {
                LockDimensionNode nodeParent = child.getParentNode(node);
                if(nodeParent != null)
                    return nodeParent;
            }
            if (Locked && contains(node) && !EqualsPlanes(node))
                return this;
            else
                return null;

        }

        /// <summary>
        /// Determines whether this instance is locked.
        /// </summary>
        /// <returns></returns>
        public bool IsLocked()
        {
            return IsLocked(this);
        }

        /// <summary>
        /// Determines whether the specified node is locked.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        public override bool IsLocked(LockDimensionNode node)
        {                       
            // With no equal locked node, the node is inserted temporarily so IsLockedByChildren
            // can judge it with the children it would take, then it is removed again.
            if (getEqualNode(node) != null)
                return true;
            addNode(node);            
            bool locked = node.IsLockedByChildren();
            removeNode(node);
            return locked;
        }

        /// <summary>
        /// Gets the child whose locked dimension contains the specified face.
        /// </summary>
        /// <param name="face">The face.</param>
        /// <returns></returns>
        public LockDimensionNode containsFaceLocked(HydroWireframeFace face)
        {
            // Only direct children are checked and the first one containing the face is returned,
            // or null.
            foreach (LockDimensionNode child in Children)
            {
                if(child.contains(face))
                    return child;
            }
            return null;
        }

        /// <summary>
        /// Determines whether the specified node contains locked node dimension.
        /// </summary>
        /// <param name="edgeNode">The node.</param>
        /// <param name="canBeEqualToAChild">if set to <c>true</c> [can be equal to a child].</param>
        /// <returns>
        ///   <c>true</c> if the specified node contains locked node dimension; otherwise, <c>false</c>.
        /// </returns>
        public override bool nodeContainsLockedDimension(LockDimensionNode edgeNode, bool canBeEqualToAChild = true)
        {
            // Only children are asked; the root's own Locked flag plays no part. An empty tree
            // gives false.
            foreach (LockDimensionNode child in Children)
            {
                if (child.nodeContainsLockedDimension(edgeNode, canBeEqualToAChild))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether [can resize dimension] [the specified node].
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="offset">The offset.</param>
        /// <returns>
        /// 	<c>true</c> if [can resize dimension] [the specified node]; otherwise, <c>false</c>.
        /// </returns>
        public override bool canResizeDimension(LockDimensionNode node, double offset)
        {
            // Every child must allow the resize by offset; with no children the resize is allowed.
            foreach (LockDimensionNode child in Children)
            {
                if(!child.canResizeDimension(node, offset))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the resizable dimensions.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        public List<LockDimensionNode> getResizableDimensions(LockDimensionNode node)
        {
            // There are three cases: an existing equal locked node answers directly; the root's
            // own unlocked span answers against the root; any other span is inserted, queried and
            // removed again.
            List<LockDimensionNode> listLockdimensionResizable = new List<LockDimensionNode> ();
            LockDimensionNode equalNode = getEqualNode(node);
            if (equalNode == null)
            {
                if (EqualsPlanes(node))
                {
                    listLockdimensionResizable = node.getResizableDimensions(this);
                }
                else
                {
                    addNode(node);
                    listLockdimensionResizable = node.getResizableDimensions(this);
                    removeNode(node);
                }
            }
            else
                listLockdimensionResizable = equalNode.getResizableDimensions(this);
            return listLockdimensionResizable;
        }

        /// <summary>
        /// Updates the planes of the root and drops the children that no longer fit.
        /// </summary>
        /// <param name="point1">The point1.</param>
        /// <param name="point2">The point2.</param>
        /// <param name="direction">The direction.</param>
        /// <returns><c>true</c> if the planes changed; otherwise, <c>false</c>.</returns>
        public bool update(Welnevan.Math.LinearAlgebra.Vect3 point1, Welnevan.Math.LinearAlgebra.Vect3 point2,
            Welnevan.Math.LinearAlgebra.Vect3 direction)
        {
            // Two parallel planes are built, one through each point, with direction as their
            // normal.
            Welnevan.Math.Geometry.Plane3 newPlane1 = new Welnevan.Math.Geometry.Plane3(point1, direction);
            Welnevan.Math.Geometry.Plane3 newPlane2 = new Welnevan.Math.Geometry.Plane3(point2, direction);

            // The planes are replaced when unset, or when the new pair matches the old one in
            // neither order within LargeTolerance. Old planes at 0 and 5 with new ones at 5 and 0
            // match swapped, so nothing changes and false is returned.
            if(Plane1 == null || Plane2 == null || (!(Utility.PlaneApproximateEquals(Plane1, newPlane1, ref Welnevan.Math.ApproximateComparer.LargeTolerance) &&
                Utility.PlaneApproximateEquals(Plane2, newPlane2, ref Welnevan.Math.ApproximateComparer.LargeTolerance))
                && (!Utility.PlaneApproximateEquals(Plane1, newPlane2, ref Welnevan.Math.ApproximateComparer.LargeTolerance) ||
                 !Utility.PlaneApproximateEquals(Plane2, newPlane1, ref Welnevan.Math.ApproximateComparer.LargeTolerance))))
            
            {
                Plane1 = newPlane1;
                Plane2 = newPlane2;
    
                // The loop runs backwards so removing a child does not skip the next one.
                for (int i = Children.Count - 1 ; i >= 0 ; i -- )
                {
                    // Children that no longer fit inside the new span are dropped.
                    if (!contains(Children[i]))
                        removeChild(Children[i]);
                    else if (EqualsPlanes(Children[i]))
                    {
                        // A child that now equals the root's span is absorbed into the Locked
                        // flag.
                        removeChild(Children[i]);
                        Locked = true;
                    }
                } 
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes the node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        public override bool removeNode(LockDimensionNode node)
        {
            // A match on the root's span only clears the flag; the children stay.
            if (EqualsPlanes(node))
			{
                Locked = false;
                return true;
			}

            foreach (LockDimensionNode child in Children)
			{
                if (child.EqualsPlanes(node))
                {
                    // The matched child's children are detached before removeChild and re-added
                    // via addChilds, so nested locks stay in the tree.
                    List<LockDimensionNode> childs = child.Children;
                    child.Children = new List<LockDimensionNode>();
                    removeChild(child);
                    addChilds(childs);
                    return true;
                }
                else
                {
                    // Otherwise the search goes down into the child's subtree; the first removal
                    // stops the loop.
                    if (child.removeNode(node))
                        return true;
                }
			}
			return false;
		}
    

        /// <summary>
        /// Locks the dimension.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="isLocked">if set to <c>true</c> [is locked].</param>
        /// <returns></returns>
        public bool LockDimension(LockDimensionNode node, bool isLocked)
        {
            // Spans outside the root are rejected with false.
            if (contains(node))
            {
                LockDimensionNode equalNode = getEqualNode(node);

                // isLocked only affects the root's own span, where it sets the flag directly.
                if (equalNode != null && equalNode.EqualsPlanes(this))
                {
                    Locked = isLocked;
                    return true;
                }

                // For any other span the call toggles: an existing equal lock is removed, and a
                // missing one is added.
                if (equalNode != null)
                {
                    removeNode(node);
                    return true;
                }
                else
                {
                    addNode(node);
                    return true;
                }                
            }
            return false;   
        }
        
        /// <summary>
        /// Check and make a fusion between lockDimensions if they can be merged.
        /// </summary>
        /// <param name="nodesToRemove"></param>
        private void fusionRemovedLockDimension(ref List<LockDimensionNode> nodesToRemove)
        {
            // listLockToAdd is the working copy that is scanned; listCloneLockToAdd receives only
            // merged nodes and is what gets re-added at the end.
            List<LockDimensionNode> listLockToAdd = new List<LockDimensionNode>();
            List<LockDimensionNode> listCloneLockToAdd = new List<LockDimensionNode>();
            foreach (LockDimensionNode node in nodesToRemove)
                listLockToAdd.Add(node);

            Welnevan.Math.Geometry.Plane3 communPlane;
            Welnevan.Math.Geometry.Plane3 diffPlane1;
            Welnevan.Math.Geometry.Plane3 diffPlane2;
            LockDimensionNode lockDimension1;
            LockDimensionNode lockDimension2;
            for (int i = listLockToAdd.Count - 1; i >= 0; i--)
            {
                lockDimension1 = nodesToRemove[i];
                for (int j = 0; j < listLockToAdd.Count; j++)
                {
                    lockDimension2 = listLockToAdd[j];
                    // Pairs with the same planes, in the same order or swapped, are not merged.
                    if (!Utility.PlaneApproximateEquals(lockDimension1.Plane1, lockDimension2.Plane1, ref Welnevan.Math.ApproximateComparer.LargeTolerance)
                        || !Utility.PlaneApproximateEquals(lockDimension1.Plane2, lockDimension2.Plane2, ref Welnevan.Math.ApproximateComparer.LargeTolerance))
                    {
                        if (!Utility.PlaneApproximateEquals(lockDimension1.Plane1, lockDimension2.Plane2, ref Welnevan.Math.ApproximateComparer.LargeTolerance)
                            || !Utility.PlaneApproximateEquals(lockDimension1.Plane2, lockDimension2.Plane1, ref Welnevan.Math.ApproximateComparer.LargeTolerance))
                        {
                            // Only spans that share a plane can be merged.
                            communPlane = lockDimension1.getCommunPlane(lockDimension2);
                            if (communPlane != null)
                            {
                                // When one span contains the other, no new span is made.
                                if (lockDimension1.contains(lockDimension2))
                                {
                                    listCloneLockToAdd.Remove(lockDimension2);
                                    listLockToAdd.RemoveAt(i);
                                    break;
                                }
                                else if (lockDimension2.contains(lockDimension1))
                                    break;
                                else
                                {
                                    // The merged span runs between the two planes that are not
                                    // shared. For [0,3] and [3,7] the shared plane is 3, giving a
                                    // new span [0,7].
                                    if (Utility.PlaneApproximateEquals(communPlane, lockDimension1.Plane1, ref Welnevan.Math.ApproximateComparer.LargeTolerance))
                                        diffPlane1 = lockDimension1.Plane2;
                                    else
                                        diffPlane1 = lockDimension1.Plane1;
                                    if (Utility.PlaneApproximateEquals(communPlane, lockDimension2.Plane1, ref Welnevan.Math.ApproximateComparer.LargeTolerance))
                                        diffPlane2 = lockDimension2.Plane2;
                                    else
                                        diffPlane2 = lockDimension2.Plane1;

                                    // Both source spans leave every list and the merged span
                                    // replaces them, so it can merge again on later passes.
                                    nodesToRemove.RemoveAt(i);
                                    nodesToRemove.Remove(lockDimension2);
                                    listCloneLockToAdd.Remove(lockDimension2);
                                    listLockToAdd.RemoveAt(j);
                                    listLockToAdd.Remove(lockDimension1);
                                    listCloneLockToAdd.Remove(lockDimension1);

                                    LockDimensionNode newLockNode = new LockDimensionNode(diffPlane1, diffPlane2, lockDimension1.Orientation);
                                    listLockToAdd.Add(newLockNode);
                                    listCloneLockToAdd.Add(newLockNode);
                                    nodesToRemove.Add(newLockNode);

                                    break;
                                }
                            }
                        }                       
                    }
                             
                }
            }
            // Merged spans are locked again; one equal to the root sets the flag instead of
            // becoming a child.
            foreach (LockDimensionNode node in listCloneLockToAdd)
            {
                if (this.EqualsPlanes(node))
                    Locked = true;
                else
                    addNode(node);
            }
        }
        

        /// <summary>
        /// Updates the specified vertex list.
        /// </summary>
        /// <param name="listVertex">The vertex list.</param>
        /// <param name="makeFusion">if set to <c>true</c> [make fusion].</param>
        /// <returns></returns>
        public List<LockDimensionNode> update(IEnumerable<WireframeVertex> listVertex, bool makeFusion = true)
        {
            // The inherited list-based update fills nodesToRemove with locks that the new vertices
            // no longer support.
            List<LockDimensionNode> nodesToRemove = new List<LockDimensionNode>();
            update(listVertex, ref nodesToRemove);
            foreach (LockDimensionNode node in nodesToRemove)
                removeNode(node);
            // With fusion, removed neighbouring spans are merged and locked again, then a second
            // pass removes any that still do not fit; only that second list is returned.
            if (makeFusion)
            {
                fusionRemovedLockDimension(ref nodesToRemove);
                nodesToRemove = new List<LockDimensionNode>();
                update(listVertex, ref nodesToRemove);
                nodesToRemove.ForEach(node => removeNode(node));
            }
            return nodesToRemove;
        }
    }
}
