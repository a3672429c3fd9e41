/*
 * Builds the scene object of a covering plane: one face object per wireframe face of the plane,
 * gathered under a single visual object with a matrix transform, each kept out of edge detection.
 * The nested Factory creates this view for a project element, which must be a CoveringPlane.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.CustomGeometry;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.Wireframe;

namespace RenviRen.Tools
{
    /// <summary>
    /// The view of a covering plane: the surfaces of its faces, so that the plane can be picked.
    /// </summary>
    public class CoveringPlaneView : ManagedWireframeModelView
    {
        /// <summary>
        /// The cast throws InvalidCastException if the project element is not a CoveringPlane.
        /// </summary>
        private CoveringPlane CoveringPlane => (CoveringPlane)ProjectElement;

        public CoveringPlaneView(CoveringPlane coveringPlane) : base(coveringPlane) { }

        [System.Obsolete("Use ViewType64 instead!")]
        public override System.Enum Type { get { return null; } }

        [System.Obsolete("Use ViewType64 instead!")]
        protected override ulong TypeULImpl { get { return RenviRenViewTypes.CoveringPlane; } }

        protected override VisualObjectX<MatrixTransform3D> CreateObject()
        {
            var vo = new VisualObjectX<MatrixTransform3D>();
            // A plane with no faces gives an empty visual object.
            foreach (WireframeFace face in CoveringPlane.Faces)
                vo.Add(new FaceObject(face) { ParticipatesInEdgeDetection = false });
            return vo;
        }

        public class Factory : IViewFactory
        {
            public ProjectElementView CreateView(ProjectElement element)
            {
                return new CoveringPlaneView((CoveringPlane)element);
            }
        }
    }
}
