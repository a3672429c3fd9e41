/*
 * Checks the parametric building blocks: the box a single PB001 builds, two joined blocks sharing
 * one wireframe, the chain's line-intersection and rotation helpers, heights passed across a join,
 * the 2-D outline calculator, stair geometry and the object types blocks report. Blocks are made
 * either by the factory from a class name or by a constructor. Tests on joined blocks go through
 * ConnectToAPB001, which places a wireframe object in a model, creates a chain on it and adds a
 * PB001 and then the block joined to its right. Because the class derives from BlockModelTests,
 * every test runs with the block model's face detection tolerance, and the previous value comes
 * back on disposal.
 */
using System.Linq;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.ParametricBlocks.Balustrading;
using Welnevan.Wireframe;
using Xunit;

namespace Velranex.Tests.ParametricBlocksTests
{
    public class ParametricBlocksTests : BlockModelTests
    {
        /// <summary>
        /// Only Width and Depth are set and the heights keep their defaults, so the top of the box
        /// is compared with the RidgeHeight read back rather than with a number.
        /// </summary>
        [Fact]
        public void APB001BuildsTheBoxItsWidthDepthAndHeightsImply()
        {
            var block = (PB001)ParametricBlocksFactory.Instance.CreateClassInstance("PB001");
            block.SetParameter(ObjectParameter.Width, 5000.0);
            block.SetParameter(ObjectParameter.Depth, 2000.0);

            BuildingBlockWireframeModel model = block.Model;
            // A box with a sloped top: four corners on the ground, two at the ridge and two at the
            // eave, joined by 12 edges.
            Assert.Equal(8, model.Verts.Count());
            Assert.Equal(12, model.AllEdges.Count());
            // Floor, roof, front and the two side walls; the back stands against the house.
            Assert.Equal(5, model.AllFaces.Count());
            // No face lies wholly in the plane y = 0, where the wall against the house would be.
            // The comparison is exact, with no tolerance.
            Assert.DoesNotContain(model.AllFaces, f => f.VertexPositions.All(p => p.y == 0));
            // The extents come from the bounding box of every vertex, and the differences are
            // compared to 6 decimal places.
            var box = new AABB3(model.Verts.Select(v => v.Coords));
            Assert.Equal(5000.0, box.Max.x - box.Min.x, 6);
            Assert.Equal(2000.0, box.Max.y - box.Min.y, 6);
            // Only the top is checked here. Max.z equal to RidgeHeight means the ridge is the
            // highest point.
            Assert.Equal(block.RidgeHeight, box.Max.z, 6);
            // The roof slopes from the ridge at the front line down to the eave at -Depth.
            Assert.Equal(2, model.Verts.Count(v => v.Coords.z == block.EveHeight));
        }

        [Fact]
        public void TwoConnectedPB001ShareTheirConnectionFaceInTheChainWireframe()
        {
            var factory = new BuildingBlockChainFactory();
            // The chain draws into a wireframe object that is first placed in the root group of a
            // model. ConnectToAPB001 repeats this set-up.
            var model = new BuildingBlockWireframeModel(null);
            BuildingBlockWireframeObject wfObject = factory.CreateWireframeObject();
            model.RootGroup.AddGroup(wfObject);
            BuildingBlockChain chain = factory.CreateChain(wfObject, null);

            var left = new PB001();
            chain.AddBlock(left);
            // Origins are block centres. The left block spans x from -2000 to 2000, so a right
            // block centred at 4000 starts at x = 2000, where the two join.
            var right = new PB001 { Origo = new Vect3(4000, 0, 0) };
            // Face 0 of the right block is paired with face 1 of the left. Both are made active
            // before ConnectTo joins the blocks through them.
            right.ActiveConnectionFace = right.ConnectionFaces[0];
            left.ActiveConnectionFace = left.ConnectionFaces[1];
            right.ConnectTo(left);
            chain.AddBlock(right);
            // The wireframe object is rebuilt from every block in the chain, and the assertions
            // below read that object, not the model.
            chain.RecreateWireframe();

            // The link is recorded on the left block's face as well, although ConnectTo was called
            // on the right block.
            Assert.Same(right, left.ConnectionFaces[1].ConnectedBuildingBlock);
            // The shared connection face leaves no wall between the blocks, and the floor, front
            // and roof of both run on as one face each: 8000 wide, with the two outer walls.
            Assert.Equal(12, wfObject.Verts.Count());
            Assert.Equal(5, wfObject.AllFaces.Count());
            // A wall between the blocks would be a face with every vertex at x = 2000. Its absence
            // is checked with a 1e-6 tolerance.
            Assert.DoesNotContain(wfObject.AllFaces, f => f.VertexPositions.All(p => System.Math.Abs(p.x - 2000) < 1e-6));
            // The roof is the only face with every vertex above the ground, since the floor, the
            // front and the side walls all touch z = 0. Single fails if the two roofs stayed
            // apart.
            WireframeFace roof = wfObject.AllFaces.Single(f => f.VertexPositions.All(p => p.z > 0));
            var roofBox = new AABB3(roof.VertexPositions);
            // The two 4000 widths run on as one roof face, 8000 wide.
            Assert.Equal(8000.0, roofBox.Max.x - roofBox.Min.x, 6);
        }

        /// <summary>
        /// A chain of a PB001 on the left and the given block on the right, joined at the
        /// PB001's right face and the block's face 0.
        /// </summary>
        private static BuildingBlock ConnectToAPB001(BuildingBlock right, out PB001 left)
        {
            // The same chain set-up as the wireframe test, but no RecreateWireframe follows,
            // because callers read only the blocks' parameters and the link between them.
            var factory = new BuildingBlockChainFactory();
            var model = new BuildingBlockWireframeModel(null);
            BuildingBlockWireframeObject wfObject = factory.CreateWireframeObject();
            model.RootGroup.AddGroup(wfObject);
            BuildingBlockChain chain = factory.CreateChain(wfObject, null);

            left = new PB001();
            chain.AddBlock(left);
            right.ActiveConnectionFace = right.ConnectionFaces[0];
            left.ActiveConnectionFace = left.ConnectionFaces[1];
            // ConnectTo runs before AddBlock, so the right block enters the chain already joined.
            right.ConnectTo(left);
            chain.AddBlock(right);
            // The block passed in is returned so that callers can use the call inline, and the
            // PB001 comes back through the out parameter.
            return right;
        }

        [Fact]
        public void TwoLinesInThePlaneMeetWhereverTheyStart()
        {
            // A line along the x axis and a diagonal that crosses it.
            var hit = BuildingBlockChain.Intersection(new Vect3(0, 0, 0), new Vect3(10, 0, 0), new Vect3(0, -5, 0), new Vect3(10, 5, 0));
            // Each line is given by two points. The second line runs from y = -5 to y = 5 over x 0
            // to 10, so it reaches y = 0 at x = 5, which lies inside both segments.
            Assert.Equal(BuildingBlockChain.IntersectionOn.InternalPoint, hit.FirstLine);
            Assert.Equal(BuildingBlockChain.IntersectionOn.InternalPoint, hit.SecondLine);
            Assert.Equal(5.0, hit.InterserctionPoint.x, 6);
            Assert.Equal(0.0, hit.InterserctionPoint.y, 6);

            // Two crossing lines in the upright XZ plane, the first starting at the origin.
            hit = BuildingBlockChain.Intersection(new Vect3(0, 0, 0), new Vect3(10, 0, 10), new Vect3(0, 0, 5), new Vect3(10, 0, 5));
            // In the XZ plane, z = x on the first line and z = 5 on the second meet at (5, 0, 5),
            // inside both segments. The method is not limited to lines in the XY plane.
            Assert.Equal(BuildingBlockChain.IntersectionOn.InternalPoint, hit.FirstLine);
            Assert.Equal(5.0, hit.InterserctionPoint.x, 6);
            Assert.Equal(5.0, hit.InterserctionPoint.z, 6);
        }

        [Fact]
        public void TheRotationTransformationTurnsTheSourceOntoTheDestination()
        {
            // Both vectors are of unit length. Their dot product is 1/2, so the rotation turns the
            // source through 60 degrees.
            var source = new Vect3(0, 1, 1) / System.Math.Sqrt(2);
            var destination = new Vect3(1, 1, 0) / System.Math.Sqrt(2);
            Matrix4x4 rotation = BuildingBlockChain.GetRotationTransformation(source, destination);
            Vect3 turned = rotation.HomogeneTransform(source);
            // The components are compared to 4 decimal places, not the 6 used elsewhere in this
            // class.
            Assert.Equal(destination.x, turned.x, 4);
            Assert.Equal(destination.y, turned.y, 4);
            Assert.Equal(destination.z, turned.z, 4);
        }

        [Theory]
        [InlineData("PB001")]
        [InlineData("PB002")]
        [InlineData("PB012")]
        [InlineData("PB019")]
        [InlineData("PB020")]
        public void AnEaveAndRidgeRaisedTogetherReachTheNeighbourUnclamped(string blockName)
        {
            // Each block type in turn is joined to the right of a PB001 and must take both new
            // heights from it.
            var right = (BuildingBlock)ParametricBlocksFactory.Instance.CreateClassInstance(blockName);
            BuildingBlock block = ConnectToAPB001(right, out PB001 left);
            // Only the left block's heights change. The right block gets them through
            // SynchronizeChanges.
            left.SetParameter(ObjectParameter.RidgeHeight, 5000.0);
            left.SetParameter(ObjectParameter.EveHeight, 4000.0);

            // A null result is expected, and both heights are then copied exactly, with no
            // clamping by the block's own values.
            Assert.Null(block.SynchronizeChanges(left));
            Assert.Equal(4000.0, block.EveHeight, 6);
            Assert.Equal(5000.0, block.RidgeHeight, 6);
        }

        [Fact]
        public void APB006TakesItsDepthFromTheInsetOfTheSideItIsJoinedAt()
        {
            var block = new PB006();
            // Delta_Right is set to 800, yet the expected depth follows the 300 inset of the left
            // side, the side joined at face 0. The right inset must not change it.
            block.SetParameter(ObjectParameter.Delta_Right, 800.0);
            ConnectToAPB001(block, out PB001 left);

            // The left face, 3000 long, leans in by DeltaLeft (300).
            Assert.Equal(System.Math.Sqrt(3000.0 * 3000.0 - 300.0 * 300.0), block.Depth, 6);
        }

        [Fact]
        public void ResizingASideKeepsTheOutlineClosedWhenItsParallelPartnerRunsTheSameWay()
        {
            // An L-shaped outline: sides 1 and 3 both run along +y, sides 2 and 4 along -x.
            var calculator = new ParametricBlock2DContourCalculator();
            // Angles are turns from the previous side's direction. Tracing from (0,0): (2000,0),
            // (2000,1000), (1000,1000), (1000,2000), (0,2000), and the 2000-long last side returns
            // to (0,0).
            calculator.AddSide(ObjectParameter.Width, 2000, 0, false);
            calculator.AddSide(ObjectParameter.D1, 1000, System.Math.PI / 2, false);
            calculator.AddSide(ObjectParameter.D2, 1000, System.Math.PI / 2, false);
            calculator.AddSide(ObjectParameter.D3, 1000, -System.Math.PI / 2, false);
            calculator.AddSide(ObjectParameter.D4, 1000, System.Math.PI / 2, false);
            calculator.AddSide(ObjectParameter.Depth, 2000, System.Math.PI / 2, false);
            calculator.CalculateBeginPoints();

            // D1 grows by 200, and true reports that the rebuild succeeded. The test does not fix
            // which side takes up the 200; it checks only that the outline still closes.
            Assert.True(calculator.RebuildContour(ObjectParameter.D1, 1200, false));

            // The last side, 2000 long and running along -y, must still end at the start.
            Vect2 lastBegin = calculator.SideBegining(5);
            Assert.Equal(0.0, lastBegin.x, 6);
            // The last side begins at x = 0 and at a height equal to its own length, so running
            // along -y it ends at the origin.
            Assert.Equal(calculator.GetSideLength(ObjectParameter.Depth), lastBegin.y, 6);
        }

        [Fact]
        public void ABlockDownWithItsRailOnTheLeftKeepsItsStairsBetweenItsEnds()
        {
            var block = new BlockDown();
            // The rail position is set before the wireframe is built from it.
            block.SetParameter(ObjectParameter.RailPosition, BalustradingBlock.RailPositionType.Left);
            var model = new BuildingBlockWireframeModel(null);
            // The block writes its geometry straight into the model's root group, with no chain.
            block.CreateWireframe(model, model.RootGroup);

            Assert.NotEmpty(model.Verts);
            // In the block's own frame every vertex, stairs included, must lie between x = 0 and
            // Width, with 1e-6 slack at each end.
            Assert.All(model.Verts, v => Assert.InRange(v.Coords.x, -1e-6, block.Width + 1e-6));
        }

        [Fact]
        public void ASlabBlockReportsTheTypeOfTheBlockItIsASlabOf()
        {
            Assert.Equal(ParametricObjectType.BlockUp, new DoubleBlockUpSlab().GetObjectType());
            Assert.Equal(ParametricObjectType.BlockDown, new DoubleBlockDownSlab().GetObjectType());
            Assert.Equal(ParametricObjectType.BlockDown, new BlockDownSlab().GetObjectType());
        }

        [Theory]
        [InlineData("Pyramid")]
        [InlineData("Cylindrical")]
        public void AShapeReportsItsOwnType(string className)
        {
            var shape = (ParametricObject)ParametricBlocksFactory.Instance.CreateClassInstance(className);
            // The enum value's name must equal the class name the factory creates it from, so a
            // new shape needs the two to match.
            Assert.Equal(className, shape.GetObjectType().ToString());
        }

        [Fact]
        public void APB004sRightFaceRidgeFollowsANewEave()
        {
            // Only the heights are set. The depth of 3000 and the right face's 2500 come from the
            // block's defaults, and the expected 4000 + 1000 × 2500 / 3000 ≈ 4833.33 relies on
            // them.
            var block = new PB004();
            block.SetParameter(ObjectParameter.RidgeHeight, 5000.0);
            block.SetParameter(ObjectParameter.EveHeight, 4000.0);

            // The right face, 2500 of the 3000 depth, meets the roof line 2500 / 3000 of the way up.
            Assert.Equal(4000.0 + 1000.0 * 2500.0 / 3000.0, ((Face01)block.ConnectionFaces[1]).RidgeHeight, 6);
        }
    }
}
