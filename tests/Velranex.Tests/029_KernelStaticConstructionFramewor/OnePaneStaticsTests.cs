using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Kernel.StaticConstruction.FrameworkHelper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using Xunit;
using Construction = Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.StaticConstruction;

namespace Velranex.Tests.StaticConstruction
{
    /// <summary>
    /// A one-pane canopy 3000 wide that falls 900 over a depth of 1200 (a slope of 1500) from the
    /// wall, with one rafter and one transom inside, as the host hands the construction over.
    /// </summary>
    public unsafe class OnePaneStaticsTests : IDisposable
    {
        private readonly H_StaticConstruction* _native;
        private readonly Construction _construction;
        private readonly OnePaneModel _pane;

        public OnePaneStaticsTests()
        {
            _native = (H_StaticConstruction*)Marshal.AllocHGlobal(sizeof(H_StaticConstruction));
            _native->Shape = ShapeType.OnePane;
            _construction = new Construction(_native);
            _pane = (OnePaneModel)_construction.ShapeModel;
            _pane.Length = 3000;
            _pane.Height = 900;
            _pane.B = 1200;
            _pane.Rafters = 1;
            _pane.Transoms = 1;
        }

        /// <summary>
        /// The construction's block stays allocated: the kernel keeps what it holds beside the
        /// construction by its address.
        /// </summary>
        public void Dispose()
        {
            _construction.Dispose();
        }

        private static bool At(StaticNode node, double x, double y, double z)
        {
            return Math.Abs(node.x - x) < 1e-6 && Math.Abs(node.y - y) < 1e-6 && Math.Abs(node.z - z) < 1e-6;
        }

        [Fact]
        public void TheOnePaneGivesItsRaftersTransomsAndSupports()
        {
            ShapeGeometryHelper.GenerateFramework(_construction);
            Static3DFramework framework = _construction.Framework;

            // Three rafters down the slope and three transoms across it meet in a 3 x 3 grid.
            Assert.Equal(9, framework.Nodes.Count);
            Assert.Equal(6, framework.Beams.Count);
            Assert.All(framework.Beams, beam => Assert.Equal(2, beam.Edges.Count));
            Assert.Contains(framework.Nodes, n => At(n, 1500, 450, 600));
            StaticPanel panel = Assert.Single(framework.Panels);
            Assert.True(At(panel.Corners[1], 0, 900, 0) && At(panel.Corners[2], 0, 0, 1200));

            // Each rafter is pinned at the wall and movable at the front edge.
            Assert.Equal(6, framework.Supports.Count);
            Assert.All(framework.Supports.Where(s => s.Type == StaticSupportDisplayType.SSDT_PINNED), s => Assert.True(At(s.Node, s.Node.x, 900, 0)));
            Assert.All(framework.Supports.Where(s => s.Type == StaticSupportDisplayType.SSDT_MOVABLE), s => Assert.True(At(s.Node, s.Node.x, 0, 1200)));
            Assert.Equal(3, framework.Supports.Count(s => s.Type == StaticSupportDisplayType.SSDT_PINNED));

            // The members' gaps read back from the model as they were laid out.
            ShapeGeometryHelper.UpdateModelDistances(_construction);
            Assert.Equal(new List<int> { 1500 }, _pane.RaftersDistances);
            Assert.Equal(new List<int> { 750 }, _pane.TransomsDistances);
        }

        [Fact]
        public void ASupportRowHoldsEveryRafterAtItsDistanceUpThePane()
        {
            _pane.SupportFixation.Panel1InternalSupports = new List<StaticInternalSupportFixation>
            {
                new StaticInternalSupportFixation(BeamLoadSupportType.Pinned, 750, 100),
                new StaticInternalSupportFixation(BeamLoadSupportType.None, 300, 101),
            };
            ShapeGeometryHelper.GenerateFramework(_construction);
            Static3DFramework framework = _construction.Framework;

            // Halfway up the slope lie the transom's nodes: the row takes them, the None row adds
            // nothing.
            Assert.Equal(3, framework.SupportFixations.Count);
            Assert.All(framework.SupportFixations, s => Assert.True(Math.Abs(s.Node.y - 450) < 1e-6 && s.FixationRowId == 100));
            Assert.Equal(9, framework.Nodes.Count);
            Assert.Equal(9, framework.Supports.Count);

            // The rows are made again on each commit, not added twice.
            framework.CommitChanges();
            Assert.Equal(9, framework.Supports.Count);
        }

        [Fact]
        public void ARafterWhoseEdgesAreDeletedLeavesTheModel()
        {
            ShapeGeometryHelper.GenerateFramework(_construction);
            Static3DFramework framework = _construction.Framework;
            StaticBeam rafter = framework.Beams.Single(b => b.BeginNode.x == 1500 && b.EndNode.x == 1500);

            // As the edge editor deletes: the beam is given its edges without the deleted ones.
            rafter.Edges = new List<StaticEdge>();
            framework.CommitChanges();
            ShapeGeometryHelper.UpdateModelDistances(_construction);

            Assert.Equal(5, framework.Beams.Count);
            Assert.DoesNotContain(rafter, framework.Beams);
            Assert.Empty(_pane.RaftersDistances);
            Assert.Equal(0, _pane.Rafters);
        }
    }
}
