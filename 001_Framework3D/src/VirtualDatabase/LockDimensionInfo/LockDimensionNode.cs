/*
 * Models a tree of locked dimension spans for a wireframe. Each node holds two planes whose
 * nearest points to the origin bound a span, and its Children are narrower spans inside it, kept
 * in order of their lower Dx value by addChild. Most queries walk the tree recursively and compare
 * spans as segments between those nearest points, using ApproximateComparer.LargeTolerance.
 * addNode, removeNode and IsLocked change the shared Children lists, IsLocked only for the length
 * of the call. SetDimension, Stretch and the Distance setter resize a span by translating its
 * children, so locked widths stay fixed and the free gaps absorb the change, while update and
 * updateNodes keep the planes in step with edited wireframe vertices and edges.
 */
using Framework3D.Geometry;
using GlmSharp;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Kernel.dotnet.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Framework3D.VirtualDatabase.LockDimensionInfo
{
    /// <summary>
    /// A node is one span. addNode only places a node under a span that contains it, so children
    /// lie inside their parent, and IsGlobal nodes are exempt from the removal checks in update.
    /// </summary>
    [Serializable]
    public class LockDimensionNode
    {
        /// <summary>
        /// Plane1 is not guaranteed to be the lower end. Code that needs an order compares Dx
        /// values, as SmallerPlaneDx does, while Direction and Stretch treat Plane1 as the
        /// reference end.
        /// </summary>
        public Plane3 Plane1 { get; set; }
        public Plane3 Plane2 { get; set; }

        /// <summary>
        /// Returns whichever plane has the lower Dx value for Orientation. On a tie Plane2 is
        /// returned, so for a zero-width span SmallerPlaneDx and TallerPlaneDx still name different
        /// planes.
        /// </summary>
        public Plane3 SmallerPlaneDx
        {
            get
            {
                if (Plane1.Dx(Orientation) < Plane2.Dx(Orientation))
                    return Plane1;
                return Plane2;
            }
            // The setter repeats the getter's comparison on the current planes, so it replaces the
            // plane the getter would return, including Plane2 on a tie.
            set 
            {
                if (Plane1.Dx(Orientation) < Plane2.Dx(Orientation))
                    Plane1 = value;
                else
                    Plane2 = value;
            }
        }

        /// <summary>
        /// Mirror of SmallerPlaneDx: the plane with the higher Dx value, or Plane1 on a tie, and
        /// the setter replaces the same plane the getter returns.
        /// </summary>
        public Plane3 TallerPlaneDx
        {
            get
            {
                if (Plane1.Dx(Orientation) < Plane2.Dx(Orientation))
                    return Plane2;
                return Plane1;
            }
            set
            {
                if (Plane1.Dx(Orientation) < Plane2.Dx(Orientation))
                    Plane2 = value;
                else
                    Plane1 = value;
            }
        }

        /// <summary>
        /// When true, both update overloads only recurse into the children and never add this node
        /// to nodesToRemove.
        /// </summary>
        public bool IsGlobal { get; set; }

        /// <summary>
        /// Only Plane1's normal is read; the normal of Plane2 plays no part.
        /// </summary>
        public Vect3 Direction()
        {
            return Plane1.Normal;
        }

        /// <summary>
        /// addChild re-sorts this list by each child's lower Dx value. The Distance setter and the
        /// GetBounds pairing in SetDimension rely on that order, so adding to the list directly or
        /// reassigning it bypasses the sort they need.
        /// </summary>
        public List<LockDimensionNode> Children { get; set; } = new List<LockDimensionNode>();
        /// <summary>
        /// The Distance setter and Stretch move along x only for Horizontal, while SetDimension
        /// moves along y only for Vertical. An Undefined node is therefore moved along different
        /// axes by the two paths.
        /// </summary>
        public LockOrientation Orientation { get; set; } = LockOrientation.Undefined;

        /// <summary>
        /// Leaves Plane1 and Plane2 null. substractTo and intersectionWith fill them in afterwards,
        /// and the vertex overload of update returns early for a node whose planes are still null.
        /// </summary>
        public LockDimensionNode(LockOrientation orientation)
        {
            Orientation = orientation;
        }

        /// <summary>
        /// Stores the given plane instances as they are; unlike the copy constructor, no new Plane3
        /// is made.
        /// </summary>
        public LockDimensionNode(Plane3 plan1, Plane3 plan2, LockOrientation orientation)
        {
            Plane1 = plan1;
            Plane2 = plan2;
            Orientation = orientation;
        }

        /// <summary>
        /// Both planes share the normal direction and pass through the two points, so the span is
        /// measured along direction. The edge overload of update builds its temporary nodes this
        /// way.
        /// </summary>
        public LockDimensionNode(Vect3 point1, Vect3 point2, Vect3 direction, LockOrientation orientation)
        {
            Plane1 = new Plane3(point1, direction);
            Plane2 = new Plane3(point2, direction);
            Orientation = orientation;
        }

        /// <summary>
        /// GlmSharp vectors are copied component by component into Vect3. isVertical chooses
        /// Vertical and otherwise Horizontal, so this overload never yields Undefined.
        /// </summary>
        public LockDimensionNode(vec3 p1, vec3 p2, vec3 dir, bool isVertical)
        {
            Vect3 point1 = new Vect3(p1.x, p1.y, p1.z);
            Vect3 point2 = new Vect3(p2.x, p2.y, p2.z);
            Vect3 dir2 = new Vect3(dir.x, dir.y, dir.z);

            Plane1 = new Plane3(point1, dir2);
            Plane2 = new Plane3(point2, dir2);
            Orientation = isVertical ? LockOrientation.Vertical : LockOrientation.Horizontal;
        }
        
        /// <summary>
        /// Both planes start as default Plane3 instances and Orientation stays Undefined.
        /// </summary>
        public LockDimensionNode()
        {
            Plane1 = new Plane3();
            Plane2 = new Plane3();
        }

        /// <summary>
        /// Makes a deep copy: both planes go through the Plane3 copy constructor and every child is
        /// cloned recursively through the virtual Clone, so the copy shares no node or Plane3
        /// instance with the source.
        /// </summary>
        public LockDimensionNode(LockDimensionNode node)
        {
            IsGlobal = node.IsGlobal;
            Orientation = node.Orientation;
            Plane1 = new Plane3(node.Plane1);
            Plane2 = new Plane3(node.Plane2);
            foreach (LockDimensionNode child in node.Children)
            {
                Children.Add(child.Clone());
            }
        }

        /// <summary>
        /// Applies the same rotation about axe and offset to both planes and then to every
        /// descendant, so nested spans keep their relative placement.
        /// </summary>
        public void rotate(double angle, Axis axe, Vect3 offset)
        {
            Plane1 = Utility.Rotate(Plane1, angle, axe, offset);
            Plane2 = Utility.Rotate(Plane2, angle, axe, offset);

            foreach (LockDimensionNode child in Children)
            {
                child.rotate(angle, axe, offset);
            }
        }

        /// <summary>
        /// Appends a preorder flattening of the subtree to nodeList; the list is appended to, not
        /// replaced. Each entry is a copy of one node with its Children emptied, so entries carry
        /// no nesting and do not alias the tree's nodes.
        /// </summary>
        public void toList(ref List<Framework3D.VirtualDatabase.LockDimensionInfo.LockDimensionNode> nodeList)
        {
            // The copy constructor clones the whole subtree first, and the next line discards
            // those cloned children.
            LockDimensionNode node = new LockDimensionNode(this);
            node.Children = new List<LockDimensionNode>();
            nodeList.Add(node);
            foreach (LockDimensionNode child in Children)
            {
                child.toList(ref nodeList);
            }
        }

        public virtual LockDimensionNode Clone()
        {
            return new LockDimensionNode(this);
        }

        /// <summary>
        /// Counts direct children only, not all descendants.
        /// </summary>
        public int count()
        {
            return Children.Count;
        }

        /// <summary>
        /// Returns the number of levels below this node. A leaf gives 0, a node whose children are
        /// all leaves gives 1, and root to child to grandchild gives 2.
        /// </summary>
        public int maxDepth()
        {
            if (count() == 0)
            {
                return 0;
            }
            int max = 0;
            foreach (LockDimensionNode child in Children)
            {
                if (max < child.maxDepth())
                {
                    max = child.maxDepth();
                }
            }
            return max + 1;
        }

        /// <summary>
        /// Width of the span. For parallel planes both nearest points lie on the same line through
        /// the origin, so their distance is the gap between the planes; -1 is returned when the
        /// normals are not parallel.
        /// </summary>
        public double Distance 
        {
            get 
            {
                if (Plane1.Normal.IsParallelTo(Plane2.Normal))
                {
                    return Vect3.Distance(Plane1.NearestPointToOrigo, Plane2.NearestPointToOrigo);
                }
                else
                {
                    return -1;
                }
            }
            // Resizes the span to value while keeping each direct child's width, with ratio
            // scaling only the free gaps. Example, a Horizontal span 0..10 with one child 2..4 set
            // to 18: lockedDistance is 2 and ratio is (18-2)/(10-2) = 2. The gap 0..2 becomes
            // 0..4, so the child moves to 4..6, and the far plane ends at 18, leaving the last gap
            // 6..18, twice its old 4..10.
            set 
            {
                double lockedDistance = 0;
                foreach(var child in Children) 
                    lockedDistance += child.Distance;

                // Distance here is still the old width, read before any plane moves. With no
                // children, ratio is value over the old width and the loop below does nothing.
                double ratio = (value - lockedDistance) / (Distance - lockedDistance);
                // x tracks the new position along the axis and oldEnd the old far side of the
                // previous child; both start at the span's lower Dx value.
                double x = Math.Min(Plane1.Dx(Orientation), Plane2.Dx(Orientation));
                double oldEnd = x;
                Vect3 translation;

                foreach(var child in Children)
                {
                    // The new start of this child is the previous new end plus its old gap scaled
                    // by ratio.
                    x = x + (Math.Min(child.Plane1.Dx(Orientation), child.Plane2.Dx(Orientation)) - oldEnd) * ratio;
                    oldEnd = Math.Max(child.Plane1.Dx(Orientation), child.Plane2.Dx(Orientation));
                    // Translate moves the child's whole subtree, so grandchildren keep their place
                    // relative to the child.
                    if (Orientation == LockOrientation.Horizontal)
                        child.Translate(new Vect3(x - Math.Min(child.Plane1.Dx(Orientation), child.Plane2.Dx(Orientation)), 0, 0));
                    else
                        child.Translate(new Vect3(0, x - Math.Min(child.Plane1.Dx(Orientation), child.Plane2.Dx(Orientation)), 0));

                    // The next gap is measured from this child's old far side, while x holds its
                    // moved far side, so children must be ordered by their lower coordinate, as
                    // addChild keeps them.
                    x = Math.Max(child.Plane1.Dx(Orientation), child.Plane2.Dx(Orientation));
                }

                // Direction from the lower plane toward the higher one. It is computed from the
                // current planes, before TallerPlaneDx is reassigned.
                translation = TallerPlaneDx.NearestPointToOrigo - SmallerPlaneDx.NearestPointToOrigo;
                // For a zero-width span the two points coincide and give no direction, so the
                // lower plane's normal, scaled by the sign of its D, is used instead.
                if (translation.Length < 0.00001)
                    translation = SmallerPlaneDx.Normal * (SmallerPlaneDx.D / Math.Abs(SmallerPlaneDx.D));
                // The higher plane is rebuilt as the lower plane moved value along the unit
                // direction, so the lower end stays fixed and the new width is value whatever the
                // old one was.
                TallerPlaneDx = Utility.HomogenTransform3d(SmallerPlaneDx, Matrix4x4.CreateTranslation(translation.Normalized*value));
            }
        }
        
        /// <summary>
        /// Compares structure: spans via EqualsPlanes plus IsGlobal, Orientation and child count,
        /// then each of node's children must have a structurally equal child here, in any order.
        /// Matched children are not marked, so two equal children in node can both match one child
        /// here. This overload does not replace object.Equals, so List.Contains and List.Remove on
        /// Children still compare references.
        /// </summary>
        public bool Equals(LockDimensionNode node)
        {
            // If everything is the same
            // make the comparison with all the children
            if (EqualsPlanes(node) && IsGlobal == node.IsGlobal && Orientation == node.Orientation && Children.Count == node.Children.Count)
            {
                bool found = true;
                foreach (var child in node.Children)
                {
                    if (Children.Find(element => element.Equals(child)) == null)
                    {
                        found = false;
                        break;
                    }
                }
                if (!found)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Spans are equal when the segments between the two planes' nearest points to the origin
        /// match within ApproximateComparer.LargeTolerance. Orientation, IsGlobal and children are
        /// ignored, and a null node never matches.
        /// </summary>
        public bool EqualsPlanes(LockDimensionNode node)
        {
            if (node == null)
                return false;

            LineSegment3 l1 = new LineSegment3(node.Plane1.NearestPointToOrigo, node.Plane2.NearestPointToOrigo);
            LineSegment3 l2 = new LineSegment3(Plane1.NearestPointToOrigo, Plane2.NearestPointToOrigo);
            return l1.ApproximateEquals(l2, ref ApproximateComparer.LargeTolerance);
        }

        /// <summary>
        /// Returns this node's plane that approximately equals either plane of node, testing Plane1
        /// before Plane2, or null when the spans share no end plane.
        /// </summary>
        public Plane3 getCommunPlane(LockDimensionNode node)
        {
            if (Utility.PlaneApproximateEquals(Plane1, node.Plane1, ref ApproximateComparer.LargeTolerance))
            {
                return Plane1;
            }
            else if (Utility.PlaneApproximateEquals(Plane1, node.Plane2, ref ApproximateComparer.LargeTolerance))
            {
                return Plane1;
            }
            else if (Utility.PlaneApproximateEquals(Plane2, node.Plane1, ref ApproximateComparer.LargeTolerance))
            {
                return Plane2;
            }
            else if (Utility.PlaneApproximateEquals(Plane2, node.Plane2, ref ApproximateComparer.LargeTolerance))
            {
                return Plane2;
            }
            return null;
        }

        /// <summary>
        /// Searches depth-first, testing this node before its children; the first node whose planes
        /// match wins, or null when none does. FindNode walks the tree the same way.
        /// </summary>
        public virtual LockDimensionNode getEqualNode(LockDimensionNode node)
        {
            if (EqualsPlanes(node))
            {
                return this;
            }

            foreach (LockDimensionNode child in Children)
            {
                LockDimensionNode toReturn = child.getEqualNode(node);
                if (toReturn != null)
                {
                    return toReturn;
                }
            }
            return null;
        }

        /// <summary>
        /// Tests whether the plane's nearest point to the origin lies on the segment between this
        /// span's two nearest points, within LargeTolerance.
        /// </summary>
        private bool contains(Plane3 plane)
        {
            LineSegment3 l = new LineSegment3(Plane1.NearestPointToOrigo, Plane2.NearestPointToOrigo);
            return l.ContainsPoint(plane.NearestPointToOrigo, ref ApproximateComparer.LargeTolerance);
        }

        /// <summary>
        /// Assume node is a child
        /// Find the possible resizable dimension of node (node will be inside the result)
        /// </summary>
        public List<LockDimensionNode> getResizableDimensions(LockDimensionRoot rootTree)
        {
            // Collects the pieces of this span left over after cutting out each child, keeping
            // only the ones rootTree does not report as locked.
            List<LockDimensionNode> listNodeIntersected = new List<LockDimensionNode>();
            // Iterating a copy keeps this loop valid even if Children is changed while it runs.
            foreach (LockDimensionNode child in Children.ToList())
            {
                List<LockDimensionNode> result = child.substractTo(this);
                foreach (LockDimensionNode n in result)
                {
                    if (!rootTree.IsLocked(n))
                    {
                        listNodeIntersected.Add(n);
                    }
                }
            }

            List<LockDimensionNode> toReturn = new List<LockDimensionNode>();

            // Each piece is narrowed by intersecting it with every other overlapping piece, and
            // pieces with equal planes are kept once. Example, span 0..10 with children 2..4 and
            // 6..8 and all pieces unlocked: the cuts give 0..2, 4..10, 0..6 and 8..10. These
            // narrow to 0..2, 4..6, 0..2 again and 8..10, so the result is the free gaps 0..2,
            // 4..6 and 8..10.
            if (listNodeIntersected.Count() > 1)
            {
                foreach (LockDimensionNode n in listNodeIntersected)
                {
                    LockDimensionNode nodeIntersected = n;
                    foreach (LockDimensionNode n2 in listNodeIntersected)
                    {
                        if (!nodeIntersected.EqualsPlanes(n2))
                        {
                            var tempNode = nodeIntersected.intersectionWith(n2);
                            if (tempNode != null)
                            {
                                // A null intersection means the two pieces do not overlap, and the
                                // piece is left as it is.
                                nodeIntersected = tempNode;
                            }
                        }
                    }
                    if (toReturn.FirstOrDefault(item => item.EqualsPlanes(nodeIntersected)) == null){
                        toReturn.Add(nodeIntersected);
                    }
                }
            }
            else if (listNodeIntersected.Count() == 1)
            {
                toReturn = listNodeIntersected;
            }
            else
            {
                // Without unlocked pieces, the whole span is the only resizable dimension.
                toReturn.Add(this);
            }
            return toReturn;
        }

        /// <summary>
        /// Returns the parts of node that lie outside this span, or an empty list unless this lies
        /// inside node and differs from it. If this shares an end with node, one piece runs from
        /// this span's other end to node's opposite end; otherwise two pieces pair each end of node
        /// with the nearer end of this span. Pieces are fresh nodes with copied planes, node's
        /// Orientation and no children.
        /// </summary>
        public List<LockDimensionNode> substractTo(LockDimensionNode node)
        {
            List<LockDimensionNode> toReturn = new List<LockDimensionNode>();
            if (node.contains(this) && !node.EqualsPlanes(this))
            {
                LockDimensionNode node1 = new LockDimensionNode(node.Orientation);
                Vect3 node2P1 = node.Plane2.NearestPointToOrigo;
                Vect3 node1P1 = node.Plane1.NearestPointToOrigo;
                // The four branches check which end of this span coincides with which end of node.
                // Example, node 0..10 and this 0..4 share 0 and give the single piece 4..10.
                if (Plane1.NearestPointToOrigo.ApproximateEquals(node1P1, ref ApproximateComparer.LargeTolerance))
                {
                    node1.Plane1 = new Plane3(Plane2);
                    node1.Plane2 = new Plane3(node.Plane2);
                }
                else if (Plane1.NearestPointToOrigo.ApproximateEquals(node2P1, ref ApproximateComparer.LargeTolerance))
                {
                    node1.Plane1 = new Plane3(Plane2);
                    node1.Plane2 = new Plane3(node.Plane1);
                }
                else if (Plane2.NearestPointToOrigo.ApproximateEquals(node1P1, ref ApproximateComparer.LargeTolerance))
                {
                    node1.Plane1 = new Plane3(Plane1);
                    node1.Plane2 = new Plane3(node.Plane2);
                }
                else if (Plane2.NearestPointToOrigo.ApproximateEquals(node2P1, ref ApproximateComparer.LargeTolerance))
                {
                    node1.Plane1 = new Plane3(Plane1);
                    node1.Plane2 = new Plane3(node.Plane1);
                }
                else
                {
                    LockDimensionNode node2 = new LockDimensionNode(node.Orientation);
                    // Pairs node.Plane1 with whichever end of this span is nearer to it. Example,
                    // node 0..10 and this 2..4: Plane1 at 2 is nearer 0, so the pieces are 0..2
                    // and 10..4.
                    if (Vect3.Distance(node.Plane1.NearestPointToOrigo, Plane1.NearestPointToOrigo) < Vect3.Distance(node.Plane1.NearestPointToOrigo, Plane2.NearestPointToOrigo))
                    {
                        node1.Plane1 = new Plane3(node.Plane1);
                        node1.Plane2 = new Plane3(Plane1);
                        node2.Plane1 = new Plane3(node.Plane2);
                        node2.Plane2 = new Plane3(Plane2);
                    }
                    else
                    {
                        node1.Plane1 = new Plane3(node.Plane1);
                        node1.Plane2 = new Plane3(Plane2);
                        node2.Plane1 = new Plane3(node.Plane2);
                        node2.Plane2 = new Plane3(Plane1);
                    }
                    toReturn.Add(node2);
                }
                toReturn.Add(node1);
            }
            // node2 is added before node1, so after reversing, the piece on node.Plane1's side
            // comes first.
            toReturn.Reverse(); //list small to smaller
            return toReturn;
        }

        public bool isVertical()
        {
            return Orientation == LockOrientation.Vertical;
        }

        /// <summary>
        /// Finds the overlap of two spans. When one lies inside the other, the existing inner
        /// instance is returned rather than a copy, so changing the result changes that node. A
        /// partial overlap yields a new node with copied planes, and null means no overlap was
        /// found.
        /// </summary>
        public LockDimensionNode intersectionWith(LockDimensionNode node)
        {
            LockDimensionNode intersection = null;
            // If node is entirely in this
            if (contains(node))
            {
                return node;
            }
            // Else if this is entirely in node
            else if (node.contains(this))
            {
                return this;
            }
            // Else find the intersection
            else if (containsPartially(node))
            {
                intersection = new LockDimensionNode(node.Orientation);
                // The end of node that lies inside this span becomes one end of the result, and
                // the end of this span that lies inside node becomes the other. Example, this 0..6
                // and node 4..10: node.Plane1 at 4 is inside this and this.Plane2 at 6 is inside
                // node, giving 4..6.
                if (contains(node.Plane1))
                {
                    intersection.Plane1 = new Plane3(node.Plane1);
                    if (node.contains(Plane1))
                    {
                        intersection.Plane2 = new Plane3(Plane1);
                    }
                    else if (node.contains(Plane2))
                    {
                        intersection.Plane2 = new Plane3(Plane2);
                    }
                }
                if (contains(node.Plane2))
                {
                    intersection.Plane2 = new Plane3(node.Plane2);
                    if (node.contains(Plane1))
                    {
                        intersection.Plane1 = new Plane3(Plane1);
                    }
                    else if (node.contains(Plane2))
                    {
                        intersection.Plane1 = new Plane3(Plane2);
                    }
                }
            }
            return intersection;
        }

        /// <summary>
        /// List.Contains compares references here, so only this exact instance among the direct
        /// children counts, not a node with equal planes.
        /// </summary>
        public bool hasChild(LockDimensionNode node)
        {
            return Children.Contains(node);
        }

        /// <summary>
        /// True when node's segment between its planes' nearest points lies within this span's
        /// segment, within LargeTolerance. Only this node is tested, not its children.
        /// </summary>
        public bool contains(LockDimensionNode node)
        {
            LineSegment3 l1 = new LineSegment3(node.Plane1.NearestPointToOrigo, node.Plane2.NearestPointToOrigo);
            LineSegment3 l2 = new LineSegment3(Plane1.NearestPointToOrigo, Plane2.NearestPointToOrigo);
            return l2.ContainsSegment(l1, ref ApproximateComparer.LargeTolerance);
        }

        /// <summary>
        /// Return true when there are node vertex between node1 and node2, 
        /// it says the node can't be used as a lock
        /// </summary>
        public bool isLinkedWith(HashSet<WireframeVertex> hashSetVertex)
        {
            // Because of the else-if, a vertex on both planes is counted for Plane1 only. The
            // result is false for an empty set or when either plane has no vertex on it.
            bool containP1 = false, containP2 = false;

            foreach (WireframeVertex v in hashSetVertex)
            {
                if (Plane1.ContainsPoint(v.Coords, ref ApproximateComparer.LargeTolerance))
                {
                    containP1 = true;
                }
                else if (Plane2.ContainsPoint(v.Coords, ref ApproximateComparer.LargeTolerance))
                {
                    containP2 = true;
                }
                if (containP1 && containP2)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Every face vertex must pass containsPoint; a face with no vertex coordinates yields
        /// true.
        /// </summary>
        public bool contains(HydroWireframeFace face)
        {
            foreach (Vect3 p in face.VertexCoordinates)
            {
                if (!containsPoint(p))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Each bounding-box corner of the face must lie on Plane1 or Plane2 within LargeTolerance.
        /// </summary>
        public bool containsOnPlane(HydroWireframeFace face)
        {
            foreach (Vect3 p in face.BoundingBox.Corners)
            {
                if(!Plane1.ContainsPoint(p, ref ApproximateComparer.LargeTolerance) && !Plane2.ContainsPoint(p, ref ApproximateComparer.LargeTolerance))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the plane that holds both end vertices of the edge, trying Plane1 first, or null
        /// if neither plane holds both.
        /// </summary>
        public Plane3 GetCorrespondingPlane(HydroWireframeEdge edge)
        {
            if(Plane1.ContainsPoint(edge.StartVertex.Coords, ref ApproximateComparer.LargeTolerance) &&
                Plane1.ContainsPoint(edge.EndVertex.Coords, ref ApproximateComparer.LargeTolerance))
            {
                return Plane1;
            }
            else if (Plane2.ContainsPoint(edge.StartVertex.Coords, ref ApproximateComparer.LargeTolerance) &&
                Plane2.ContainsPoint(edge.EndVertex.Coords, ref ApproximateComparer.LargeTolerance))
            {
                return Plane2;
            }
            return null;
        }

        /// <summary>
        /// A point counts as inside when its distance to each plane is below the span's width plus
        /// 0.001, so it lies between the planes. Example, planes at 0 and 10: a point at 5 gives 5
        /// and 5 and is inside, while a point at 12 is 12 from the first plane and is outside.
        /// </summary>
        public bool containsPoint(Vect3 point)
        {
            double l1 = Math.Abs(Plane1.Distance(point));
            double l2 = Math.Abs(Plane2.Distance(point));
            return l1 < Distance + 0.001 && l2 < Distance + 0.001;
        }

        /// <summary>
        /// Only dimension.points[0] is tested. It forms a zero-length segment with itself, which is
        /// checked against this span and then, recursively, against each descendant.
        /// </summary>
        public bool contains(DimensionItemInfoList dimension)
        {
            LineSegment3 l1 = new LineSegment3(dimension.points[0], dimension.points[0]);
            LineSegment3 l2 = new LineSegment3(Plane1.NearestPointToOrigo, Plane2.NearestPointToOrigo);
            if (l2.ContainsSegment(l1, ref ApproximateComparer.LargeTolerance))
            {
                return true;
            }
            foreach (LockDimensionNode Child in Children)
            {
                if (Child.contains(dimension))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when this span and node overlap without either containing the other and an end of
        /// node falls inside this span's segment, or when any descendant overlaps node that way.
        /// addNode uses this to refuse a node that would straddle a child's boundary.
        /// </summary>
        public bool containsPartially(LockDimensionNode node)
        {
            LineSegment3 l1 = new LineSegment3(Plane1.NearestPointToOrigo, Plane2.NearestPointToOrigo);
            bool c1 = l1.ContainsPointInside(node.Plane1.NearestPointToOrigo, ref ApproximateComparer.LargeTolerance);
            bool c2 = l1.ContainsPointInside(node.Plane2.NearestPointToOrigo, ref ApproximateComparer.LargeTolerance);
            if (!contains(node) && !node.contains(this) && (c1 || c2))
            {
                return true;
            }
            foreach (LockDimensionNode Child in Children)
            {
                if (Child.containsPartially(node))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Return true if Node "contains" at least one of the locked dimension
        /// </summary>
        public virtual bool nodeContainsLockedDimension(LockDimensionNode node, bool canBeEqualToAChild = true)
        {
            // Searches this node and then every descendant. With canBeEqualToAChild false, a span
            // with the same planes as node is not counted at that level, though the search still
            // continues into its children.
            LineSegment3 l1 = new LineSegment3(node.Plane1.NearestPointToOrigo, node.Plane2.NearestPointToOrigo);
            LineSegment3 l2 = new LineSegment3(Plane1.NearestPointToOrigo, Plane2.NearestPointToOrigo);
            if (l1.ContainsSegment(l2, ref ApproximateComparer.LargeTolerance))
            {
                if (canBeEqualToAChild || !EqualsPlanes(node))
                {
                    return true;
                }
            }

            foreach (LockDimensionNode child in Children)
            {
                if (child.nodeContainsLockedDimension(node, canBeEqualToAChild))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Refuses a resize of node by offset when some span in this subtree would be crossed: a
        /// span inside node that the new length would no longer exceed, or a span containing node
        /// that the new length would reach. Lengths are compared by absolute value. Example, node
        /// 0..10 containing a child 2..6 with offset -7: the new length 3 is not above 4, so the
        /// result is false.
        /// </summary>
        public virtual bool canResizeDimension(LockDimensionNode node, double offset)
        {
            LineSegment3 node1 = new LineSegment3(node.Plane1.NearestPointToOrigo, node.Plane2.NearestPointToOrigo);
            LineSegment3 lhs = new LineSegment3(Plane1.NearestPointToOrigo, Plane2.NearestPointToOrigo);
            double nodeLength = node1.Length + offset;
            double lhsLength = lhs.Length;

            if (node1.ContainsSegment(lhs, ref ApproximateComparer.LargeTolerance) 
                && !EqualsPlanes(node) 
                && Math.Abs(nodeLength) <= Math.Abs(lhsLength))
            {
                return false;
            }
            if(lhs.ContainsSegment(node1, ref ApproximateComparer.LargeTolerance) && !EqualsPlanes(node) && Math.Abs(nodeLength) >= Math.Abs(lhsLength))
            {
                return false;
            }

            // If node is smaller than one of its child
            foreach(LockDimensionNode child in Children)
            {
                if (!child.canResizeDimension(node, offset))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Children are searched before this node, so the deepest span that contains node and
        /// differs from it is returned, or null when no span in the subtree contains node.
        /// </summary>
        public virtual LockDimensionNode getParentNode(LockDimensionNode node)
        {
            foreach (LockDimensionNode child in Children)
            {
                LockDimensionNode toReturn = child.getParentNode(node);
                if (toReturn != null)
                {
                    return toReturn;
                }
            }
            if (contains(node) && !EqualsPlanes(node))
            {
                return this;
            }
            return null;
        }

        /// <summary>
        /// Add a child
        /// </summary>
        public void addChild(LockDimensionNode node)
        {
            // Appends and then re-sorts by each child's lower Dx value along this node's
            // Orientation. List.Sort is not stable, so children with equal lower values may swap.
            Children.Add(node);
            Children.Sort(delegate(LockDimensionNode a, LockDimensionNode b)
            {
                return Math.Min(a.Plane1.Dx(Orientation), a.Plane2.Dx(Orientation)).CompareTo(Math.Min(b.Plane1.Dx(Orientation), b.Plane2.Dx(Orientation)));
            });
        }

        /// <summary>
        /// List.Remove compares references and removes only the first occurrence among direct
        /// children; a node not present is ignored.
        /// </summary>
        public void removeChild(LockDimensionNode node)
        {
            Children.Remove(node);
        }

        /// <summary>
        /// Each node goes through addChild, so the list is re-sorted after every insertion.
        /// </summary>
        public void addChilds(List<LockDimensionNode> listNode)
        {
            foreach (LockDimensionNode node in listNode)
            {
                addChild(node);
            }
        }

        /// <summary>
        /// Update the planes if any vertex has moved
        /// </summary>
        public void updateNodes(List<HydroWireframeVertex> pVertices, List<Vect3> offsets)
        {
            // offsets is read at the same index as pVertices, so it must have at least as many
            // entries. For each plane, the first vertex lying on it decides the new position and
            // later vertices on that plane are ignored; the same lists are then applied to every
            // descendant.
            int idx = 0;
            foreach (HydroWireframeVertex v in pVertices)
            {
                // v is on plane 1
                if (Plane1.ContainsPoint(v.Coords, ref ApproximateComparer.LargeTolerance))
                {
                    // Plane1 is replaced before the Plane2 loop runs, but that loop tests the
                    // still unchanged Plane2.
                    Plane1 = new Plane3(v.Coords + offsets[idx], Plane1.Normal);
                    break;
                }
                idx += 1;
            }

            idx = 0;
            foreach (HydroWireframeVertex v in pVertices)
            {
                // v is on plane 2
                if (Plane2.ContainsPoint(v.Coords, ref ApproximateComparer.LargeTolerance))
                {
                    Plane2 = new Plane3(v.Coords + offsets[idx], Plane1.Normal);
                    break;
                }
                idx += 1;
            }

            foreach (LockDimensionNode child in Children)
            {
                child.updateNodes(pVertices, offsets);
            }
        }

        /// <summary>
        /// Adds this node to nodesToRemove when the vertices no longer touch both of its planes,
        /// checking children before this node. An empty vertex list or a null plane returns at
        /// once, so nothing in that subtree is marked, and IsGlobal nodes only pass the call on.
        /// </summary>
        public void update(IEnumerable<WireframeVertex> listVertex, ref List<LockDimensionNode> nodesToRemove)
        {
            if (Plane1 == null || Plane2 == null)
            {
                return;
            }
            if (listVertex.Count() == 0)
            {
                return;
            }

            if (IsGlobal)
            {
                foreach (LockDimensionNode node in this.Children)
                {
                    node.update(listVertex, ref nodesToRemove);
                }
                return;
            }
            foreach (LockDimensionNode node in this.Children)
            {
                node.update(listVertex, ref nodesToRemove);
            }
            
            // A vertex may count for both planes, and the loop stops as soon as both have been
            // touched.
            bool foundP1 = false, foundP2 = false;
            
            foreach (WireframeVertex v in listVertex)
            {
                if (Plane1.ContainsPoint(v.Coords, ref ApproximateComparer.LargeTolerance))
                {
                    foundP1 = true;
                }
                if (Plane2.ContainsPoint(v.Coords, ref ApproximateComparer.LargeTolerance))
                {
                    foundP2 = true;
                }
                if (foundP1 && foundP2)
                {
                    break;
                }
            }

            if (!foundP1 || !foundP2)
            {
                nodesToRemove.Add(this);
            }
        }

        /// <summary>
        /// Keeps this node only when some edge spans the same two planes. Each edge becomes a
        /// temporary node whose planes pass through its end vertices with the edge direction as
        /// normal. An empty edge list marks every non-global node reached.
        /// </summary>
        public void update(List<WireframeEdge> listEdges, ref List<LockDimensionNode> nodesToRemove)
        {
            if (IsGlobal)
            {
                foreach (LockDimensionNode node in this.Children)
                {
                    node.update(listEdges, ref nodesToRemove);
                }
                return;
            }

            bool foundNode = false, foundP1 = false, foundP2 = false;
            LockDimensionNode edgeNode = null;

            foreach (WireframeEdge edge in listEdges)
            {
                edgeNode = new LockDimensionNode(edge.StartVertex.Coords, edge.EndVertex.Coords, edge.Direction, LockOrientation.Undefined);
                // foundP1 and foundP2 are tested at the top of the loop, so planes matched by one
                // edge only take effect when a later edge is reached.
                if ((foundP1 && foundP2) || EqualsPlanes(edgeNode))
                {
                    foundNode = true;
                    break;
                }

                if (Utility.PlaneApproximateEquals(Plane1, edgeNode.Plane1, ref ApproximateComparer.LargeTolerance)
                    || Utility.PlaneApproximateEquals(Plane1, edgeNode.Plane2, ref ApproximateComparer.LargeTolerance))
                {
                    foundP1 = true;
                }
                if (Utility.PlaneApproximateEquals(Plane2, edgeNode.Plane1, ref ApproximateComparer.LargeTolerance)
                    || Utility.PlaneApproximateEquals(Plane2, edgeNode.Plane2, ref ApproximateComparer.LargeTolerance))
                {
                    foundP2 = true;
                }
            }

            // Children are updated after this node's own scan, unlike the vertex overload, which
            // handles them first.
            foreach (LockDimensionNode node in Children)
            {
                node.update(listEdges, ref nodesToRemove);
            }

            if (!foundNode)
            {
                nodesToRemove.Add(this);
            }
        }

        /// <summary>
        /// Return the node correspond to node param else return null
        /// </summary>
        public LockDimensionNode FindNode(LockDimensionNode node)
        {
            // Returns the first node in preorder, this before its descendants, whose planes match
            // node.
            if (EqualsPlanes(node))
            {
                return this;
            }

            foreach (LockDimensionNode child in Children)
            {
                var result = child.FindNode(node);
                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// Add a node to rightful position, and return the node added
        /// Return null is the node can't be added
        /// </summary>
        public LockDimensionNode addNode(LockDimensionNode node)
        {
            // Inserts node itself, not a copy, and returns it. When a span with equal planes
            // already exists, that existing node is returned instead and node is not inserted.
            if (EqualsPlanes(node))
            {
                return this;
            }

            if (contains(node))
            {
                // Children are tried in order: a child that partially overlaps node stops the
                // insertion with null, and the first child that accepts node ends the search.
                foreach (LockDimensionNode child in Children)
                {
                    if (child.containsPartially(node))
                    {
                        return null;
                    }
                    LockDimensionNode toReturn = child.addNode(node);
                    if (toReturn != null)
                    {
                        return toReturn;
                    }
                }

                // Children that fit inside node move under it, and walking backwards keeps the
                // index valid while removeChild shrinks the list. Example, span 0..10 with child
                // 2..4 and node 1..5: the child does not contain node, so 2..4 moves under 1..5,
                // and 1..5 becomes the child of 0..10.
                for (int i = Children.Count - 1; i >= 0; --i)
                {
                    var child = Children[i];
                    // In the case of an inverted nesting
                    if (node.contains(child))
                    {
                        removeChild(child);
                        node.addChild(child);
                    }
                }
                addChild(node);
                return node;
            }
            // A node outside this span is not placed anywhere in this subtree.
            return null;
        }

        /// Remove the rightful node
        public virtual bool removeNode(LockDimensionNode node)
        {
            // Removes the first matching descendant, scanning each level from the last child back,
            // then re-attaches its children to its parent through addChilds so they stay in the
            // tree. This node itself is never matched.
            for (int i = Children.Count - 1; i >= 0; --i)
            {
                if (Children[i].EqualsPlanes(node))
                {
                    // Node's children
                    var children = Children[i].Children;
                    // Setting node's children to an empty list
                    // force the node to delete its children
                    Children[i].Children = new List<LockDimensionNode>();
                    // removeChild compares references, so the matched instance itself is removed;
                    // its former children were saved beforehand.
                    removeChild(Children[i]);
                    // If the node has children
                    addChilds(children);
                    return true;
                }
                else if (Children[i].removeNode(node))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true at once when a span with equal planes is already in the tree. Otherwise
        /// node is inserted, which moves any spans it contains under it, then checked with
        /// IsLockedByChildren, then removed again, which hands those spans back and leaves node
        /// with an empty Children list. Example, tree 0..10 with children 2..4 and 4..6: node 2..6
        /// takes both children, and 2 plus 2 equals its width 4, so it is locked.
        /// </summary>
        public virtual bool IsLocked(LockDimensionNode node)
        {
            if (getEqualNode(node) != null)
            {
                return true;
            }
            addNode(node);
            bool isLocked = node.IsLockedByChildren();
            removeNode(node);
            return isLocked;
        }

        /// <summary>
        /// A span counts as locked when the widths of its direct children add up to its own width,
        /// within 0.01 via Utility.NearEqual; children of 4 and 6 in a span of 10 lock it. A leaf
        /// sums to 0, so it qualifies only if NearEqual accepts 0 against its width.
        /// </summary>
        public bool IsLockedByChildren()
        {
            double lockedDist = 0;
            foreach (LockDimensionNode child in Children)
            {
                lockedDist += child.Distance;
            }

            if (Utility.NearEqual(lockedDist, Distance, 0.01))
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Returns false when node is a direct child, by reference, of some span in this subtree
        /// whose children fill that span as IsLockedByChildren decides. Every descendant is
        /// checked.
        /// </summary>
        public bool IsResizable(LockDimensionNode node)
        {
            if (hasChild(node) && IsLockedByChildren())
            {
                return false;
            }
            foreach (LockDimensionNode child in Children)
            {
                if (!child.IsResizable(node))
                {
                    return false;
                }
            }
            return true;
        }

        public bool VertexIsLocatedInTheDirectionOf(Vect3 dir, HydroWireframeVertex vertex)
        {
            // p1 is this span's plane on the side dir points to and p2 the one on the opposite
            // side. The vertex counts as lying toward dir when it is nearer p1 and either lies on
            // p1 or a plane through it with normal dir has its nearest point off this span's
            // segment.
            Plane3 p1 = getPlaneDirection(dir);
            Plane3 p2 = getPlaneDirection(-dir);
            Plane3 planeDir = new Plane3(vertex.Coords, dir);
            return Math.Abs(p1.Distance(vertex.Coords)) < Math.Abs(p2.Distance(vertex.Coords))
                && (p1.ContainsPoint(vertex.Coords, ref ApproximateComparer.LargeTolerance) || !contains(planeDir));
        }

        /// <summary>
        /// Compares positions along dir, and equal spans always return true. The reference point is
        /// this span's plane facing dir, or Plane2's point when that plane is within 0.6 of node's
        /// facing plane; the result is true when stepping node's facing point by dir brings it
        /// closer to the reference. Example, reference at x 10, node's point at x 4 and dir
        /// (1,0,0): 6 becomes 5, so true.
        /// </summary>
        public bool IsLocatedInTheDirectionOf(Vect3 dir, LockDimensionNode node)
        {
            if (EqualsPlanes(node))
            {
                return true;
            }
            Plane3 p1 = getPlaneDirection(dir);
            Plane3 p2 = getPlaneDirection(-dir);
            Plane3 p1node = node.getPlaneDirection(dir);
            Plane3 p2node = node.getPlaneDirection(-dir);
            Vect3 p1nodePoint = p1node.NearestPointToOrigo;
            Vect3 p1pointP = p1.NearestPointToOrigo;
            if (Utility.NearEqual(Vect3.Distance(p1nodePoint, p1pointP), 0, 0.6))
            {
                p1pointP = Plane2.NearestPointToOrigo;
            }
            double dist1 = Vect3.Distance(p1nodePoint, p1pointP);
            double dist2 = Vect3.Distance(p1nodePoint + dir, p1pointP);
            return dist1 > dist2;
        }

        /// <summary>
        /// Starts from Plane2 and switches to Plane1 when moving Plane1's nearest point by
        /// direction puts it farther than the width from Plane2's point. Example, Plane1 at x 0 and
        /// Plane2 at x 10: with (-1,0,0) the moved point is 11 away, so Plane1, the plane on the -x
        /// side, is returned, and with (1,0,0) it is 9 away and Plane2 is returned.
        /// </summary>
        public Plane3 getPlaneDirection(Vect3 direction)
        {
            Plane3 p = Plane2;
            if (Vect3.Distance(Plane1.NearestPointToOrigo + direction, Plane2.NearestPointToOrigo) > Distance)
            {
                p = Plane1;
            }
            return p;
        }

        /// <summary>
        /// Selects the direct children lying toward direction from node, as
        /// IsLocatedInTheDirectionOf decides, leaving out any child that contains node.
        /// </summary>
        private List<LockDimensionNode> getListChildrenInDirectionOf(LockDimensionNode node, Vect3 direction)
        {
            List<LockDimensionNode> listNode = new List<LockDimensionNode>();
            foreach (LockDimensionNode Child in Children)
            {
                if (Child.IsLocatedInTheDirectionOf(direction, node) && !Child.contains(node))
                {
                    listNode.Add(Child);
                }
            }
            return listNode;
        }

        /// <summary>
        /// True when some span in this subtree pins plane on the side given by direction. That
        /// holds when this span's facing end is plane and contains node, when this span partially
        /// overlaps node and holds plane, or when the children lying toward direction add up, to
        /// three decimals, to the gap between the facing end and plane. Example, span 0..10 facing
        /// 10, plane at 6 and children toward it of 1 and 3: 4 minus 4 rounds to 0, so true.
        /// </summary>
        public bool IsLockedDirection(Plane3 plane, LockDimensionNode node, Vect3 direction)
        {
            Plane3 p = getPlaneDirection(direction);
            if (p.NearestPointToOrigo.ApproximateEquals(plane.NearestPointToOrigo, ref ApproximateComparer.LargeTolerance))
            {
                if (contains(node))
                {
                    return true;
                }
            }
            if (containsPartially(node) && contains(plane))
            {
                return true;
            }
            List<LockDimensionNode> nodes = getListChildrenInDirectionOf(node, direction);
            if (nodes.Count > 0)
            {
                double baseDistancePlane = Vect3.Distance(p.NearestPointToOrigo, plane.NearestPointToOrigo);
                double distanceNodesDirection = 0;
                nodes.ForEach(val => distanceNodesDirection += val.Distance);
                if (Math.Round(distanceNodesDirection - baseDistancePlane, 3) == 0)
                {
                    return true;
                }
            }
            foreach (LockDimensionNode child in Children)
            {
                if (child.IsLockedDirection(plane, node, direction))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies matSource to both planes and to every descendant, so the whole subtree moves as
        /// one.
        /// </summary>
        public void HomogenTransform(Matrix4x4 matSource)
        {
            Plane1 = Utility.HomogenTransform3d(Plane1, matSource);
            Plane2 = Utility.HomogenTransform3d(Plane2, matSource);

            foreach (LockDimensionNode child in Children)
            {
                child.HomogenTransform(matSource);
            }
        }

        internal void Translate(Vect3 translation)
        {
            // Moves the whole subtree by building a translation matrix.
            HomogenTransform(Matrix4x4.CreateTranslation(translation));
        }

        /// <summary>
        /// Returns sorted cut points along this node's axis: x1, both ends of each direct child,
        /// then x2. With keepUnlocked true every value is kept, duplicates included; with false, a
        /// value is skipped when Utility.Contains finds it at tolerance 0.001 among those already
        /// collected. Example, x1 0, one child 0..4 and x2 10: true gives 0, 0, 4, 10 and false
        /// gives 0, 4, 10.
        /// </summary>
        internal List<double> GetSubdivision(double x1, double x2, bool keepUnlocked = true)
        {
            List<double> vals = new List<double>();
            if (keepUnlocked || !Utility.Contains(vals, x1, 0.001))
                vals.Add(x1);

            foreach (LockDimensionNode lockNode in Children)
            {
                double x = lockNode.Plane1.Dx(Orientation);
                if (keepUnlocked || !Utility.Contains(vals, x, 0.001))
                    vals.Add(x);

                x = lockNode.Plane2.Dx(Orientation);
                if (keepUnlocked || !Utility.Contains(vals, x, 0.001))
                    vals.Add(x);
            }
            if (keepUnlocked || !Utility.Contains(vals, x2, 0.001))
                vals.Add(x2);
            vals.Sort();
            return vals;
        }

        /// <summary>
        /// Returns only the direct children's ends, duplicates kept and sorted; a node without
        /// children gives an empty list.
        /// </summary>
        internal List<double> GetSubdivision()
        {
            List<double> vals = new List<double>();

            foreach (LockDimensionNode lockNode in Children)
            {
                double x = lockNode.Plane1.Dx(Orientation);

                vals.Add(x);
                
                x = lockNode.Plane2.Dx(Orientation);
                vals.Add(x);
            }
            vals.Sort();
            return vals;
        }

        /// <summary>
        /// Builds one segment per direct child, with Start at its lower Dx value and End at the
        /// higher, each linked back to its child node. The final order comes from AbreitedSegment's
        /// own comparison.
        /// </summary>
        internal List<AbreitedSegment> GetSubdivisionsSegment()
        {
            var segments = new List<AbreitedSegment>();
            foreach (LockDimensionNode lockNode in Children)
            {
                AbreitedSegment segment = new AbreitedSegment();

                double p1dx = lockNode.Plane1.Dx(Orientation);
                double p2dx = lockNode.Plane2.Dx(Orientation);
                if(p1dx < p2dx){
                    segment.Start = p1dx;
                    segment.End = p2dx;
                }
                else 
                { 
                    segment.Start = p2dx;
                    segment.End = p1dx;
                }
                segment.LockDimensionNode = lockNode;
                segments.Add(segment);
            }
            segments.Sort();
            return segments;
        }

        /// <summary>
        /// With n children this returns 2n+2 sorted values. SetDimension reads them in pairs,
        /// entries 2i and 2i+1 bounding the free gap before child i, which holds only while the
        /// children are sorted and do not overlap.
        /// </summary>
        internal List<double> GetBounds(double x1, double x2)
        {
            List<double> vals = new List<double>();

            vals.Add(x1);

            foreach (LockDimensionNode lockNode in Children)
            {
                vals.Add(lockNode.Plane1.Dx(Orientation));
                vals.Add(lockNode.Plane2.Dx(Orientation));
            }

            vals.Add(x2);
            vals.Sort();
            return vals;
        }

        /// <summary>
        /// Return the "locked" repartitions (extremity of lock)
        /// </summary>
        public List<double> GetDeepSubdivision(LockOrientation orientation)
        {
            // Collects the ends of this span and of every descendant, skipping values
            // Utility.Contains finds at tolerance 0.001, then sorts them. The orientation argument
            // is used at every level in place of each node's Orientation.
            List<double> vals = new List<double>() { Plane1.Dx(orientation), Plane2.Dx(orientation) };

            foreach (LockDimensionNode lockNode in Children)
            {
                List<double> childVals = lockNode.GetDeepSubdivision(orientation);
                foreach (double ocv in childVals)
                {
                    if (!Utility.Contains(vals, ocv, 0.001))
                        vals.Add(ocv);
                }
            }
            vals.Sort();
            return vals;
        }

        /// <summary>
        /// Finds the node whose direct children include newLockNode, by reference, and sets that
        /// child's width to value while the other children keep theirs. The change is taken up by
        /// the free gaps before the child for Left, Down or Both, and after it for Right, Up or
        /// Both. Returns false when no such parent exists or the result would push a child outside
        /// its parent.
        /// </summary>
        public bool SetDimension(LockDimensionNode newLockNode, double value, EOrientation orientation)
        {
            if (Children.Contains(newLockNode))
            {
                double dMin = Math.Min(Plane1.Dx(Orientation), Plane2.Dx(Orientation));
                double tInc = 0;
                double tTrans = 0;
                // In the first pass, tTrans sums the selected gaps and tInc sums the same gaps
                // plus the old width minus value, so coef is the factor the selected gaps are
                // scaled by.
                bool fromLeft = orientation == EOrientation.Left || orientation == EOrientation.Both || orientation == EOrientation.Down;
                foreach (LockDimensionNode lockNode in Children)
                {
                    if (fromLeft)
                    {
                        double dif = Math.Min(lockNode.Plane1.Dx(Orientation), lockNode.Plane2.Dx(Orientation)) - dMin;
                        tTrans += dif;
                        tInc += dif;
                    }
                    if (newLockNode == lockNode)
                    {
                        tInc += (lockNode.Distance - value);
                        fromLeft = (orientation == EOrientation.Right || orientation == EOrientation.Both || orientation == EOrientation.Up);
                    }
                    dMin = Math.Max(lockNode.Plane1.Dx(Orientation), lockNode.Plane2.Dx(Orientation));
                }
                if (fromLeft)
                {
                    double dif = Math.Max(Plane1.Dx(Orientation), Plane2.Dx(Orientation)) - dMin;
                    tTrans += dif;
                    tInc += dif;
                }
                // Example, span 0..10 with children A 2..4 and B 6..8, A set to 3 with Right: the
                // gaps after A are 2 and 2, so tTrans is 4, tInc is 4 + 2 - 3 = 3 and coef is
                // 0.75. A grows to 2..5 and B shifts by 1 - 0.5 to 6.5..8.5, leaving gaps of 1.5
                // on either side of B.
                double coef = tInc / tTrans;
                List<double> subdivisions = GetBounds(Math.Min(Plane1.Dx(Orientation), Plane2.Dx(Orientation)), Math.Max(Plane1.Dx(Orientation), Plane2.Dx(Orientation)));
                bool ok = true;

                fromLeft = orientation == EOrientation.Left || orientation == EOrientation.Both || orientation == EOrientation.Down;
                double trans = 0;
                // This trial pass works on new nodes built from the children's planes; the
                // children themselves are moved only in the second pass, and only when ok holds.
                // ok requires every moved child to stay within this span's ends, allowing 0.001.
                for (int idx = 0; idx < Children.Count; idx++)
                {
                    LockDimensionNode lockNode = Children[idx];
                    LockDimensionNode child = new LockDimensionNode(lockNode.Plane1, lockNode.Plane2, Orientation);
                    // Translation
                    trans += (subdivisions[idx * 2 + 1] - subdivisions[idx * 2]) * (fromLeft ? coef - 1 : 0);
                    Vect3 tran = Orientation == LockOrientation.Vertical ? new Vect3(0, trans, 0) : new Vect3(trans, 0, 0);
                    child.Translate(tran);

                    if (newLockNode == Children[idx])
                    {
                        trans += value - child.Distance;
                        // The Distance setter keeps the copy's lower end and moves its higher one.
                        child.Distance = value;
                        fromLeft = (orientation == EOrientation.Right || orientation == EOrientation.Both || orientation == EOrientation.Up);
                    }
                    ok &= Math.Min(child.Plane1.Dx(Orientation), child.Plane2.Dx(Orientation)) - Math.Min(Plane1.Dx(Orientation), Plane2.Dx(Orientation)) >= -0.001;
                    ok &= Math.Max(child.Plane1.Dx(Orientation), child.Plane2.Dx(Orientation)) - Math.Max(Plane1.Dx(Orientation), Plane2.Dx(Orientation)) <= 0.001;
                }
                if (ok)
                {
                    // The second pass repeats the trial arithmetic on the real children, so the
                    // two loops must stay in step.
                    fromLeft = orientation == EOrientation.Left || orientation == EOrientation.Both || orientation == EOrientation.Down;
                    trans = 0;
                    for (int idx = 0; idx < Children.Count; idx++)
                    {
                        LockDimensionNode lockNode = Children[idx];

                        // Translation
                        trans += (subdivisions[idx * 2 + 1] - subdivisions[idx * 2]) * (fromLeft ? coef - 1 : 0);
                        Vect3 tran = Orientation == LockOrientation.Vertical ? new Vect3(0, trans, 0) : new Vect3(trans, 0, 0);
                        lockNode.Translate(tran);

                        if (newLockNode == Children[idx])
                        {
                            trans += value - lockNode.Distance;
                            // Here the Distance setter acts on the real child, so its own
                            // children's gaps are rescaled as well, which the childless trial copy
                            // does not model.
                            newLockNode.Distance = value;
                            fromLeft = (orientation == EOrientation.Right || orientation == EOrientation.Both || orientation == EOrientation.Up);
                        }
                    }
                }
                return ok;
            }
            // newLockNode is not a direct child here, so the search continues depth-first until a
            // subtree returns true.
            foreach (LockDimensionNode child in Children)
            {
                if (child.SetDimension(newLockNode, value, orientation))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Resizes this span to width, keeping each listed segment's FullLength and scaling the
        /// free stretches between segments by ratio. Each segment's node is translated by how far
        /// its start moved, then Plane1 stays fixed and Plane2 is placed width away from it.
        /// </summary>
        public void Stretch(double width, List<AbreitedSegment> horizontalLockSegments)
        {
            double originialLockedCumul = 0;
            foreach (var item in horizontalLockSegments)
                originialLockedCumul += item.FullLength;

            // ratio is the new free length over the old one, both with the summed FullLength
            // values removed; Distance is still the old width here.
            double ratio = (width - originialLockedCumul) / (Distance - originialLockedCumul);
            double originalCumul = 0;
            double newCumul = 0;

            // Example, old width 10, width 18 and one segment with Start 2, StartOffset 0 and
            // FullLength 2: ratio is (18-2)/(10-2) = 2. The free stretch of 2 becomes 4, so the
            // segment's node moves by 4 - 2 = 2.
            foreach (var item in horizontalLockSegments)
            {
                //non-lock
                double nonLockLength = item.Start - item.StartOffset - originalCumul;
                originalCumul += nonLockLength;
                newCumul += nonLockLength * ratio;

                double transBy = newCumul + item.StartOffset;
                double endBy = transBy + (item.End - item.Start);

                //shift children accordingly
                LockDimensionNode lock1 = item.LockDimensionNode;
                if (lock1 != null)
                {
                    // As in the Distance setter, only Horizontal moves along x, and any other
                    // orientation moves along y.
                    if (Orientation == LockOrientation.Horizontal)
                        lock1.Translate(new Vect3(newCumul - originalCumul, 0, 0));
                    else
                        lock1.Translate(new Vect3(0, newCumul - originalCumul, 0));
                }

                //case lock
                originalCumul += item.FullLength;
                newCumul += item.FullLength;
            }

            // Direction from Plane1 toward Plane2, with the same zero-width fallback as the
            // Distance setter: Plane1's normal scaled by the sign of its D.
            var translation = Plane2.NearestPointToOrigo - Plane1.NearestPointToOrigo;
            if (translation.Length < 0.00001)
                translation = Plane1.Normal * (Plane1.D / Math.Abs(Plane1.D));
            // Plane2 is rebuilt as Plane1 moved width along that unit direction, whereas the
            // Distance setter anchors the plane with the lower Dx value.
            Plane2 = Utility.HomogenTransform3d(Plane1, Matrix4x4.CreateTranslation(translation.Normalized * width));
        }
    }
}
