/*
 * A PergolaSimple whose only change is that IsStandalone returns true; the constructor passes
 * straight to the base.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Utils;

namespace Welnevan.ParametricBlocks
{
	public class PergolaSimpleStandalone : PergolaSimple
    {
	    protected override bool IsStandalone { get { return true; }}

        public PergolaSimpleStandalone(IViewContext pViewContext = null) : base(pViewContext) {}
	}
}
