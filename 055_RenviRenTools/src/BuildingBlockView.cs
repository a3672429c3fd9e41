using System.Linq;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Utils;
using Welnevan.Wireframe;

namespace RenviRen.Tools
{
    /// <summary>
    /// The view of a building block in the block world: the surfaces of its faces above the ground,
    /// by which the block tools pick it, and, while it is selected, its dimensions (a lockable one
    /// with its lock circle), each holding its ParametricObjectDimension for the tools to edit.
    /// </summary>
    public class BuildingBlockView : View3D
    {
        private BuildingBlock Block => (BuildingBlock)ProjectElement;

        public BuildingBlockView(BuildingBlock block) : base(block) { }

        [System.Obsolete("Use ViewType64 instead!")]
        protected override ulong TypeULImpl { get { return RenviRenViewTypes.BuildingBlock; } }

        protected override VisualObject CreateOrFindObject()
        {
            var vo = new VisualObject(false);
            foreach (WireframeFace face in Block.Model.AllFaces.Where(f => !f.LiesOnGround))
                vo.Add(new FaceObject(face) { ParticipatesInEdgeDetection = false });
            if (!IsSelected)
                return vo;

            Block.CreateDimensions();
            foreach (ParametricObjectDimension dim in Block.Dimensions)
            {
                VisualNode node = dim.IsLockable
                    ? new LockableDimension((Vect3F)dim.Start, (Vect3F)dim.End, Dimension.Units.mm, Dimension.Units.mm, "Arial12", Vect4F.Black, Vect4F.Red, dim.IsLocked)
                    : new Dimension((Vect3F)dim.Start, (Vect3F)dim.End);
                node.Data["ParametricObjectDimension"] = dim;
                vo.Add(node);
            }
            return vo;
        }

        /// <summary>
        /// Selecting the block shows its dimensions, deselecting it hides them.
        /// </summary>
        protected override void OnSelectionChanged()
        {
            Invalidate();
            Update();
        }

        public class Factory : IViewFactory
        {
            public ProjectElementView CreateView(ProjectElement element)
            {
                return new BuildingBlockView((BuildingBlock)element);
            }
        }
    }
}
