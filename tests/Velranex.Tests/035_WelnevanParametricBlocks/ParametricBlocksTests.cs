using System.Linq;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.Wireframe;
using Xunit;

namespace Velranex.Tests.ParametricBlocksTests
{
    public class ParametricBlocksTests : BlockModelTests
    {
        [Fact]
        public void APB001BuildsTheBoxItsWidthDepthAndHeightsImply()
        {
            var block = (PB001)ParametricBlocksFactory.Instance.CreateClassInstance("PB001");
            block.SetParameter(ObjectParameter.Width, 5000.0);
            block.SetParameter(ObjectParameter.Depth, 2000.0);

            BuildingBlockWireframeModel model = block.Model;
            Assert.Equal(8, model.Verts.Count());
            Assert.Equal(12, model.AllEdges.Count());
            // Floor, roof, front and the two side walls; the back stands against the house.
            Assert.Equal(5, model.AllFaces.Count());
            Assert.DoesNotContain(model.AllFaces, f => f.VertexPositions.All(p => p.y == 0));
            var box = new AABB3(model.Verts.Select(v => v.Coords));
            Assert.Equal(5000.0, box.Max.x - box.Min.x, 6);
            Assert.Equal(2000.0, box.Max.y - box.Min.y, 6);
            Assert.Equal(block.RidgeHeight, box.Max.z, 6);
            // The roof slopes from the ridge at the front line down to the eave at -Depth.
            Assert.Equal(2, model.Verts.Count(v => v.Coords.z == block.EveHeight));
        }

        [Fact]
        public void TwoConnectedPB001ShareTheirConnectionFaceInTheChainWireframe()
        {
            var factory = new BuildingBlockChainFactory();
            var model = new BuildingBlockWireframeModel(null);
            BuildingBlockWireframeObject wfObject = factory.CreateWireframeObject();
            model.RootGroup.AddGroup(wfObject);
            BuildingBlockChain chain = factory.CreateChain(wfObject, null);

            var left = new PB001();
            chain.AddBlock(left);
            var right = new PB001 { Origo = new Vect3(4000, 0, 0) };
            right.ActiveConnectionFace = right.ConnectionFaces[0];
            left.ActiveConnectionFace = left.ConnectionFaces[1];
            right.ConnectTo(left);
            chain.AddBlock(right);
            chain.RecreateWireframe();

            Assert.Same(right, left.ConnectionFaces[1].ConnectedBuildingBlock);
            // The shared connection face leaves no wall between the blocks, and the floor, front
            // and roof of both run on as one face each: 8000 wide, with the two outer walls.
            Assert.Equal(12, wfObject.Verts.Count());
            Assert.Equal(5, wfObject.AllFaces.Count());
            Assert.DoesNotContain(wfObject.AllFaces, f => f.VertexPositions.All(p => System.Math.Abs(p.x - 2000) < 1e-6));
            WireframeFace roof = wfObject.AllFaces.Single(f => f.VertexPositions.All(p => p.z > 0));
            var roofBox = new AABB3(roof.VertexPositions);
            Assert.Equal(8000.0, roofBox.Max.x - roofBox.Min.x, 6);
        }
    }
}
