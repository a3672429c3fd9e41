using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductConfigurator.VisualModel;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph;
using Xunit;

namespace Velranex.Tests.ProductConfiguratorVisualModelTests
{
    public class SceneBuilderTests
    {
        /// <summary>
        /// A product's visual model is built by its model script through the model's SceneBuilder
        /// (made with the modeling manager's dimension factory): each primitive and dimension is
        /// placed at the transforms the script has pushed when it is called.
        /// </summary>
        [Fact]
        public void ModelScriptCallsPlaceBlocksAndDimensionsAtThePushedTransforms()
        {
            var library = new Library();
            library.RegisterVisualModelerManagers();
            var scene = new VisualScene(library);
            var root = new VisualGroup();
            scene.Add(root);
            var builder = new SceneBuilder(root, new BasicScriptedModelingManager().DimensionFactory);

            builder.Add(1000, 0, 0);
            var moved = builder.Block(100, 200, 300, Materials.Red);
            builder.Dimension(new Vect3(0, 0, 0), new Vect3(100, 0, 0), null, "width");
            builder.Del();
            var atOrigin = builder.Block(10, 10, 10, Materials.Blue);
            scene.CommitChanges();

            Assert.Equal(new Vect3F(1000, 0, 0), moved.BoundingBox.Min);
            Assert.Equal(new Vect3F(1100, 200, 300), moved.BoundingBox.Max);
            Assert.Equal(new Vect3F(10, 10, 10), atOrigin.BoundingBox.Max);
            var dimension = Assert.IsType<PCVisualDimension>(builder.Dimensions.Single());
            Assert.Same(root, dimension.Parent);
            Assert.Equal(new Vect3F(1000, 0, 0), dimension.Start);
            Assert.Equal(new Vect3F(1100, 0, 0), dimension.End);
        }
    }
}
