/*
 * Walks a scene and brings dirty parts up to date: it evaluates parametric primitives, shapes and
 * objects, optionally initialises appearance, and rebuilds bounding boxes, each step gated by a
 * flag on the EvaluationContext. Node and primitive visits go through the TraversalContext's DO,
 * which is given NeedVisit so that deleted nodes and subtrees with nothing dirty in an enabled
 * category can be passed over. Internal nodes visit their children before recomputing their own
 * box, so boxes flow upward from primitives.
 */
using System;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.VisualModeler3.SceneGraph.Utils
{
    internal class EvaluationVisitor : SceneVisitor
    {
        private readonly EvaluationContext _evalContext;
        private readonly TraversalContext _traversalContext;
        
        public EvaluationVisitor(EvaluationContext evalContext)
        {
            _evalContext = evalContext;
            // The traversal context is enabled only when boxes are evaluated, and it uses
            // NeedVisit to decide whether a subtree is worth entering.
            _traversalContext = new TraversalContext
                                    {
                                        Enabled = evalContext.EvalBB,
                                        NeedVisitFunc = NeedVisit
                                    };
        }
        
        /// <summary>
        /// Deleted nodes are never visited. Otherwise a node qualifies when its subtree is dirty in
        /// a category the context asks for; e.g. a geometry-dirty subtree qualifies only if
        /// EvaluatePrimitives is set.
        /// </summary>
        bool NeedVisit(VisualNode node)
        {
            if (node.LocallyDirtyAny(SceneFlags.Deleted))
                return false;
            return
                (_evalContext.EvaluatePrimitives && node.SubtreeDirtyAny(SceneFlags.Geometry))
                || (_evalContext.EvaluateParametricObjects && node.SubtreeDirtyAny(SceneFlags.ParametricObjects))
                || (_evalContext.EvalBB && node.SubtreeDirtyAny(SceneFlags.Transformations));
        }

        public override void Visit(VisualNode node)
        {
            _traversalContext.DO(node, () => VisitInternalImpl(node));
        }

        private void VisitInternalImpl(VisualNode node)
        {
            // Children come first because UpdateInternalNodeBB unions the children's boxes, so
            // they must already be current.
            VisitChildren(node);
            if (_evalContext.EvalBB)
                BBUtil.UpdateInternalNodeBB(_traversalContext, node);
        }

        public override void VisitParametericPrimitive(IParametricPrimitive primitive)
        {
            var vPrimitive = (VisualPrimitive) primitive;
            _traversalContext.DO(vPrimitive,
                                 () =>
                                     {
                                         // Geometry is evaluated before appearance and box, since
                                         // UpdatePrimitiveBB reads the mesh's bounding box.
                                         primitive.EvaluateGeometry(_evalContext.PrimitiveEvaluationContext);
                                         if (_evalContext.InitPrimitiveAppearance)
                                             vPrimitive.InitAppearanceOnNeed();
                                         if (_evalContext.EvalBB)
                                             BBUtil.UpdatePrimitiveBB(_traversalContext, vPrimitive);
                                     });
        }

        public override void VisitPrimitive(VisualPrimitive primitive)
        {
            _traversalContext.DO(primitive,
                () =>
                {
                    if (_evalContext.EvalBB)
                        BBUtil.UpdatePrimitiveBB(_traversalContext, primitive);
                });
        }

        public override void VisitParametericShape<TGeometryParameters, TTransform>(ParametricShape<TGeometryParameters, TTransform> shape)
        {
            // Shapes bypass the traversal context and decide for themselves, using the same
            // geometry-dirty test as NeedVisit.
            if (_evalContext.EvaluatePrimitives && shape.SubtreeDirtyAny(SceneFlags.Geometry))
            {
                shape.EvaluateGeometry(_evalContext.Provider);
                if (_evalContext.InitPrimitiveAppearance)
                    shape.InitAppearanceOnNeed();
            }
        }
        
        public override void VisitParametericVisualObject(ParametricVisualObject parametricObject)
        {
            _traversalContext.DO(parametricObject, () =>
            {
                // The object is evaluated before its children are visited and before its box is
                // rebuilt from them.
                if(_evalContext.EvaluateParametricObjects)    
                    parametricObject.Evaluate(_evalContext);
                VisitInternalImpl(parametricObject);
            });
        }

        public override void VisitLine3DGroup(Line3DGroup line)
        {
            // Line-type nodes get a box straight from their point lists, with no transform applied
            // here.
            if (_evalContext.EvalBB)
                line.BoundingBox = new Welnevan.MathF.Geometry.AABB3F(line.Points);
        }

        public override void VisitOverlayPolyLine3D(OverlayShapes.OverlayPolyLine3D overlayPolyLine3D)
        {
            if (_evalContext.EvalBB)
                overlayPolyLine3D.BoundingBox = new Welnevan.MathF.Geometry.AABB3F(overlayPolyLine3D.Points);
        }

        public override void VisitPolyline3D(Polyline3D polyline)
        {
            if (_evalContext.EvalBB)
                polyline.BoundingBox = new Welnevan.MathF.Geometry.AABB3F(polyline.Points);
        }

        public override void VisitWorkplane(VisualWorkplane workplane)
        {
            if (_evalContext.EvalBB)
                workplane.UpdateBoundingBox();
        }
    }
}
