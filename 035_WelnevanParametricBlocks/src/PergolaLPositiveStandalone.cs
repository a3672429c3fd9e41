/*
 * Pergola identical to PergolaLPositive except that IsStandalone returns true, so the vertical
 * edge at corner 0, where its two connection faces meet, stays visible in the wireframe.
 */
#region initial usings

using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Utils;
using Welnevan.Wireframe;

#endregion initial usings

namespace Welnevan.ParametricBlocks
{
    public class PergolaLPositiveStandalone : PergolaLPositive
    {
        protected override bool IsStandalone
        {
            get
            {
                return true;
            }
        }

        public PergolaLPositiveStandalone(IViewContext pViewContext = null)
            : base(pViewContext)
        {

        }
    }
}
