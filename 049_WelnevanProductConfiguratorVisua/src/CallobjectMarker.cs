/*
 * Records where a child product's model will be attached: the constructor captures the builder's
 * current scene group and transform. PlaceChild wraps the child's root object in a matrix
 * transform node that carries that transform, and adds the node to that group. RemoveChild
 * detaches the node again, so it needs a prior PlaceChild.
 */
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.MathF.Transformations;
namespace Welnevan.ProductConfigurator.VisualModel
{
    /// <summary>
    /// Jeloli modelbol a Callobject helyet az stuktura ertelmezesebol eredo modellben.
    /// </summary>
    internal class CallobjectMarker : IDuplicatable
    {
        TransformNode3D<MatrixTransform3D> _transformNode;
        public VisualGroup TargetGroup { get; private set; }
        public Matrix4F Transform { get; private set; }
        public CallobjectMarker(SceneBuilder currentBuilder)
        {
            TargetGroup = currentBuilder.Scene;
            Transform = (Matrix4F)currentBuilder.CurrentTransform;
        }
        public void PlaceChild(VisualModel childModel)
        {
            // Each call creates a new node and overwrites the stored one, so RemoveChild detaches
            // only the most recent placement.
            _transformNode = new TransformNode3D<MatrixTransform3D>(childModel.RootObject);
            _transformNode.Transform.Value = Transform;
            TargetGroup.Add(_transformNode);
        }
        public void RemoveChild()
        {
            TargetGroup.Remove(_transformNode);
        }
        private CallobjectMarker() { }
        public object Duplicate(DuplicationContext context)
        {
            return new CallobjectMarker
            {
                TargetGroup = context.Duplicate(TargetGroup),
                _transformNode = context.Duplicate(_transformNode),
                Transform = Transform
            };
        }
    }
}
