/*
 * Walks an imported SketchUp entity tree depth-first while keeping a stack of transforms, so a
 * subclass handed each face through VisitFace can read that face's combined placement from
 * _transformStack. VisitModel pushes the inch-to-millimetre scale first, and groups and component
 * instances push their own transforms. Each push is popped after the owner's contents are visited,
 * so siblings never see each other's transforms.
 */
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Utils;

namespace Welnevan.ImportExport.Sketchup
{
    public abstract class SketchEntityVisitorBase : ISketchupEntityVisitor
    {
        protected readonly TransformStack3D _transformStack = new TransformStack3D();

        public void VisitModel(SketchupModel model)
        {
            _transformStack.Push(SketchupImportUtils.InchToMmTransform);
            VisitEntityOwner(model);
            _transformStack.Pop();
        }

        public void VisitGroup(SketchupGroup group)
        {
            _transformStack.Push(group.Transform);
            VisitEntityOwner(group);
            _transformStack.Pop();
        }

        public void VisitComponent(SketchupComponentInstance component)
        {
            _transformStack.Push(component.Transform);
            VisitEntityOwner(component.GeometryOwner);
            _transformStack.Pop();
        }

        public abstract void VisitFace(SketchupFace face);

        /// <summary>
        /// Faces are reported before nested groups and component instances. An override may act
        /// once per owner, but it must call this base method or the walk stops at that owner.
        /// </summary>
        protected virtual void VisitEntityOwner(SketchupEntityOwner entityOwner)
        {
            foreach (var face in entityOwner.Faces)
            {
                VisitFace(face);
            }

            foreach (var group in entityOwner.SubGroups)
            {
                VisitGroup(group);
            }

            foreach (var componentInstance in entityOwner.SubComponents)
            {
                VisitComponent(componentInstance);
            }
        }
    }
}
