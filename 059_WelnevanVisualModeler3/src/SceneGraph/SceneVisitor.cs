/*
 * Walks the scene graph by double dispatch: each node's Accept calls the Visit method for its own
 * kind, and every default implementation passes the node on to the method for the next more
 * general kind. The chains end at Visit for internal nodes or at VisitLeaf for leaves. A subclass
 * therefore overrides only the kinds it cares about and still reaches everything else through the
 * fallbacks. Visit recurses into the children, so a derived visitor that overrides an
 * internal-node method must call VisitChildren itself to keep descending.
 */
using System;
using System.Linq;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph.OverlayShapes;

namespace Welnevan.VisualModeler3.SceneGraph
{
    /// <summary>
    /// Visitor over the scene graph. Each node's Accept calls the method of its kind; by default a
    /// specialised visit falls back to the visit of the more general kind (a block is a parametric
    /// primitive, that a primitive, that a leaf), and an internal node visits its children.
    /// </summary>
    public abstract class SceneVisitor
    {
        #region Internal nodes

        /// <summary>
        /// This is the base case for every internal node; overriding it without calling
        /// VisitChildren stops the walk below that node.
        /// </summary>
        public virtual void Visit(VisualNode node)
        {
            VisitChildren(node);
        }

        public virtual void VisitScene(VisualScene scene)
        {
            Visit(scene);
        }

        public virtual void VisitBillboardGroup(BillboardGroup billboardGroup)
        {
            Visit(billboardGroup);
        }

        public virtual void VisitCDBGroup(CameraDirectionBasedGroup group)
        {
            Visit(group);
        }

        public virtual void VisitParametericVisualObject(ParametricVisualObject parametricObject)
        {
            Visit(parametricObject);
        }

        /// <summary>
        /// Visits the children, then the removed children whose deletion is not yet committed.
        /// </summary>
        protected void VisitChildren(VisualNode node)
        {
            // Both lists are copied first, so a visitor may add or remove children of this node
            // during the walk without breaking the enumeration.
            foreach (var child in node.Children.ToList())
                child.Accept(this);
            foreach (var child in node.RemovedChildren.ToList())
                child.Accept(this);
        }

        /// <summary>
        /// Visits only the children that are TNode or derive from it, in list order; removed
        /// children follow only when includeRemoved is true.
        /// </summary>
        protected void VisitChildren<TNode>(VisualNode node, bool includeRemoved) where TNode : VisualNode
        {
            foreach (var child in node.Children.OfType<TNode>().ToList())
                child.Accept(this);
            if (includeRemoved)
                foreach (var child in node.RemovedChildren.OfType<TNode>().ToList())
                    child.Accept(this);
        }

        /// <summary>
        /// Mirrors the filter above and visits every child that is not a TNode, for example
        /// skipping all labels while still visiting groups and primitives.
        /// </summary>
        protected void VisitChildrenExcept<TNode>(VisualNode node, bool includeRemoved) where TNode : VisualNode
        {
            foreach (var child in node.Children.Where(c => !(c is TNode)).ToList())
                child.Accept(this);
            if (includeRemoved)
                foreach (var child in node.RemovedChildren.Where(c => !(c is TNode)).ToList())
                    child.Accept(this);
        }

        /// <summary>
        /// Visits the children that the predicate does not exclude.
        /// </summary>
        protected void VisitChildrenExcept(VisualNode node, Func<VisualNode, bool> except)
        {
            // Unlike VisitChildren, this overload never visits removed children.
            foreach (var child in node.Children.Where(c => !except(c)).ToList())
                child.Accept(this);
        }

        #endregion

        #region Leaves

        /// <summary>
        /// Leaves end every fallback chain and the default does nothing, so a visitor that
        /// overrides nothing walks the whole tree without effect.
        /// </summary>
        public virtual void VisitLeaf(LeafNode leafNode)
        {
        }

        public virtual void VisitPrimitive(VisualPrimitive primitive)
        {
            VisitLeaf(primitive);
        }

        public virtual void VisitParametericPrimitive(IParametricPrimitive primitive)
        {
            // The cast requires every IParametricPrimitive to be a VisualPrimitive; any other
            // implementation throws InvalidCastException here unless this method is overridden.
            VisitPrimitive((VisualPrimitive) primitive);
        }

        public virtual void VisitBlock(ParametricPrimitive<BlockParameters> block)
        {
            VisitParametericPrimitive(block);
        }

        public virtual void VisitCuboid(ParametricPrimitive<CuboidParameters> cuboid)
        {
            VisitParametericPrimitive(cuboid);
        }

        public virtual void VisitPrism(ParametricPrimitive<PrismParameters> prism)
        {
            VisitParametericPrimitive(prism);
        }

        public virtual void VisitTruncatedPrism(ParametricPrimitive<TruncatedPrismParameters> prism)
        {
            VisitParametericPrimitive(prism);
        }

        public virtual void VisitPyramid(ParametricPrimitive<PyramidParameters> pyramid)
        {
            VisitParametericPrimitive(pyramid);
        }

        public virtual void VisitSphere(ParametricPrimitive<SphereParameters> sphere)
        {
            VisitParametericPrimitive(sphere);
        }

        public virtual void VisitTube(ParametricPrimitive<TubeParameters> tube)
        {
            VisitParametericPrimitive(tube);
        }

        public virtual void VisitShape(VisualShape shape)
        {
            VisitLeaf(shape);
        }

        /// <summary>
        /// The method is generic over the shape's parameter and 2D transform types, so one override
        /// catches every parametric shape; by default it falls back to VisitShape and then to
        /// VisitLeaf.
        /// </summary>
        public virtual void VisitParametericShape<TGeometryParameters, TTransform>(ParametricShape<TGeometryParameters, TTransform> shape)
            where TGeometryParameters : SceneObjectParameters
            where TTransform : Transform2D, new()
        {
            VisitShape(shape);
        }

        public virtual void VisitLine2D(Line2D line)
        {
            VisitLeaf(line);
        }

        public virtual void VisitLine3DGroup(Line3DGroup line)
        {
            VisitLeaf(line);
        }

        public virtual void VisitLine3D(Line3D line)
        {
            // A single 3D line is handled as a line group by default, so a visitor that overrides
            // VisitLine3DGroup also sees single lines.
            VisitLine3DGroup(line);
        }

        public virtual void VisitPolyline3D(Polyline3D polyline)
        {
            VisitLeaf(polyline);
        }

        public virtual void VisitOverlayPolyLine2D(OverlayPolyLine2D overlayPolyLine2D)
        {
            VisitLeaf(overlayPolyLine2D);
        }

        public virtual void VisitOverlayPolyLine3D(OverlayPolyLine3D overlayPolyLine3D)
        {
            VisitLeaf(overlayPolyLine3D);
        }

        public virtual void VisitWorkplane(VisualWorkplane workplane)
        {
            VisitLeaf(workplane);
        }

        public virtual void VisitDimension(Dimension dimension)
        {
            VisitLeaf(dimension);
        }

        public virtual void VisitLabel(Label label)
        {
            VisitLeaf(label);
        }

        public virtual void VisitCutplane(Cutplane cutplane)
        {
            VisitLeaf(cutplane);
        }

        #endregion
    }
}
