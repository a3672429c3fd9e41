/*
 * Base for block-editing tools: a scene-bound graphics tool that also holds the controller through
 * which subclasses apply block edits.
 */
using Welnevan.VisualModeler3.Tools;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.ParametricBlocks;

namespace RenviRen.Tools
{
    public abstract class BuildingBlockTool : GraphicsControlTool
    {
        public IBlockController Controller { get; private set; }
        
        protected BuildingBlockTool(IBlockController controller, VisualScene scene)
            : base(scene)
        {
            Controller = controller;
        }
    }
}
