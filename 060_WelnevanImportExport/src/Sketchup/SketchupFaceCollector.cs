/*
 * Flattens the visited tree into one list of faces. Each face is copied into world coordinates
 * using the stack's CurrentProduct at the moment the face is reached.
 */
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.ImportExport.Sketchup
{
    public class SketchupFaceCollector : SketchEntityVisitorBase
    {
        private readonly List<SketchupFace> _allSketchupFaces = new List<SketchupFace>();

        public override void VisitFace(SketchupFace face)
        {
            var productOfAllTransformations = _transformStack.CurrentProduct;
            _allSketchupFaces.Add(face.Transformed(ref productOfAllTransformations));
        }

        protected override void VisitEntityOwner(SketchupEntityOwner entityOwner)
        {
            // Grows the list's capacity by this owner's face count before its faces arrive. A
            // definition visited through several instances adds its count once per visit.
            _allSketchupFaces.Capacity += entityOwner.FaceCount;
            base.VisitEntityOwner(entityOwner);
        }

        public int AllFaceCount => _allSketchupFaces.Count;

        public IEnumerable<SketchupFace> AllFaces => _allSketchupFaces;
    }
}
