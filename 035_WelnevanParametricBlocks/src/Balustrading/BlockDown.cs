/*
 * A stair block that runs downward: it keeps BlockUp's setup but negates Height, and it copies and
 * reports itself as a BlockDown.
 */
using Welnevan.AppFwExt.ProjectFramework;

namespace Welnevan.ParametricBlocks.Balustrading
{
	public class BlockDown : BlockUp
	{
		public BlockDown(IViewContext pViewContext = null) : base(pViewContext)
		{
			// Negated after the base constructors have run; StepHeight takes the absolute value,
			// so step size is unchanged.
			Height = -Height;
		}

		public override ParametricObject ShallowCopy()
		{
			BlockDown block = new BlockDown(ViewContext);
			block.ShallowSet(this);
			return block;
		}

		public override ParametricObjectType GetObjectType()
		{
			return ParametricObjectType.BlockDown;
		}
	}
}
