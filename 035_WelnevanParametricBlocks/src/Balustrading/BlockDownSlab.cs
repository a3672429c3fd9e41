/*
 * A downward block with no stairs: the same as BlockDown except that HaveStairs is cleared, and
 * ShallowCopy keeps the BlockDownSlab type.
 */
using Welnevan.AppFwExt.ProjectFramework;

namespace Welnevan.ParametricBlocks.Balustrading
{
    public class BlockDownSlab : BlockDown
	{
		public BlockDownSlab(IViewContext pViewContext = null) : base(pViewContext)
		{
			// Set after the base constructors, which set it to true.
			HaveStairs = false;
		}

		public override ParametricObject ShallowCopy()
		{
			// Constructing a BlockDownSlab here keeps HaveStairs false in the copy, whatever
			// ShallowSet copies.
			BlockDownSlab block = new BlockDownSlab(ViewContext);
			block.ShallowSet(this);
			return block;
		}

		/// <summary>
		/// Reports the same type as BlockDown.
		/// </summary>
		public override ParametricObjectType GetObjectType()
		{
			return ParametricObjectType.BlockDown;
		}
	}
}
