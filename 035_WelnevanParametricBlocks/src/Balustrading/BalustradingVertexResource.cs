using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks.Balustrading
{
    /// <summary>
    /// Per-vertex balustrading data attached to slab vertices.
    /// </summary>
    public class BalustradingVertexResource : WireframeResource
    {
        /// <summary>
        /// Defines the initial node status. Fe. that of a post or a node. This value does not need to persist to files.
        /// </summary>
        public NodeStatuses NodeStatus { get; set; }

        public double PostDistance { get; set; }

        public bool BreakBalustrading { get; set; }

        protected BalustradingVertexResource() { }

        public BalustradingVertexResource(IViewContext vc, NodeStatuses ns, double postDistance)
            : base(vc)
        {
            NodeStatus = ns;
            PostDistance = postDistance;
        }

        public BalustradingVertexResource(IViewContext vc, bool breakBalustrading)
            : base(vc)
        {
            BreakBalustrading = breakBalustrading;
        }

        /// <summary>
        /// The parameterless constructor is used here, so ViewContext is assigned directly and not
        /// passed through the base constructor.
        /// </summary>
        public override WireframeResource Clone()
        {
            var newRes = new BalustradingVertexResource() ;
            newRes.ViewContext = base.ViewContext;
            newRes.NodeStatus = NodeStatus;
            newRes.PostDistance = PostDistance;
            newRes.BreakBalustrading = BreakBalustrading;
            return newRes;
        }

        public override bool Equals(WireframeResource other)
        {
            var nodeEquals = other as BalustradingVertexResource;
            // Equality compares node status, post distance and break flag, with the post distance compared
            // approximately.
            return nodeEquals != null
                && NodeStatus == nodeEquals.NodeStatus
                && BreakBalustrading == nodeEquals.BreakBalustrading
                && ApproximateComparer.Default.Equals(PostDistance, nodeEquals.PostDistance);
        }
    }
}
