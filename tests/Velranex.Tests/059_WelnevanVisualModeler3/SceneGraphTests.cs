/*
 * Builds small visual scenes on a library with the visual modeler managers registered, then checks
 * what CommitChanges leaves behind: bounding boxes, commit and dirty flags, and how often a
 * visitor reaches each node. Further tests check that duplicated labels and shapes are still
 * marked dirty when their transform moves, and that duplicating a circle keeps its type.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;
using Xunit;

namespace Velranex.Tests.WelnevanVisualModeler3
{
    public class SceneGraphTests
    {
        /// <summary>
        /// Counts visits per node. Visit counts the node and then hands it to the base traversal,
        /// while VisitLeaf only counts. A node reached twice would therefore show a count of 2.
        /// </summary>
        private class CountingVisitor : SceneVisitor
        {
            public readonly Dictionary<VisualNode, int> Visits = new Dictionary<VisualNode, int>();

            private void Count(VisualNode node) => Visits[node] = Visits.TryGetValue(node, out var n) ? n + 1 : 1;

            public override void Visit(VisualNode node)
            {
                Count(node);
                base.Visit(node);
            }

            public override void VisitLeaf(LeafNode leafNode) => Count(leafNode);
        }

        private static VisualScene CreateScene()
        {
            var library = new Library();
            library.RegisterVisualModelerManagers();
            return new VisualScene(library);
        }

        [Fact]
        public void GroupOfBlockAndSphereIsBoundedByBothAndVisitedOnce()
        {
            var scene = CreateScene();
            var block = new Block(2, 3, 4, Materials.Red);
            var sphere = new Sphere(1, 16, Materials.Blue, translation: new Vect3(10, 0, 0));
            var group = new VisualGroup();
            group.Add(block, sphere);
            scene.Add(group);

            scene.CommitChanges();

            // The block spans 0..2, 0..3 and 0..4. The sphere of radius 1 around (10, 0, 0) spans
            // 9..11, -1..1 and -1..1. Together they give min (0, -1, -1) and max (11, 3, 4).
            var box = group.BoundingBox;
            Assert.Equal(new Vect3F(0, -1, -1), box.Min);
            Assert.Equal(new Vect3F(11, 3, 4), box.Max);
            Assert.Equal(box.Min, scene.BoundingBox.Min);
            Assert.True(scene.IsCommited && block.IsCommited && !scene.SubtreeDirtyAny(SceneFlags.All));

            var visitor = new CountingVisitor();
            scene.Accept(visitor);
            // Both sides are ordered by Id, so the comparison ignores visit order. It requires
            // exactly these four nodes, and the next line requires one visit each.
            Assert.Equal(new VisualNode[] { scene, group, block, sphere }.OrderBy(n => n.Id), visitor.Visits.Keys.OrderBy(n => n.Id));
            Assert.All(visitor.Visits.Values, n => Assert.Equal(1, n));
        }

        [Fact]
        public void AClonedLabelOrShapeIsInvalidatedWhenItsTransformMoves()
        {
            var scene = CreateScene();
            var label = new Label("A");
            var rectangle = new global::Welnevan.VisualModeler3.Shapes.Rectangle(2, 3);
            scene.Add(label, rectangle);
            scene.CommitChanges();

            // The clones are taken after a first commit and then committed again. Their
            // transformation flags therefore start clean, and only the later translation can mark
            // them dirty.
            var labelClone = (Label)label.DuplicateMeWithSettings(new SceneDuplicationSettings());
            var rectangleClone = (global::Welnevan.VisualModeler3.Shapes.Rectangle)rectangle.DuplicateMeWithSettings(new SceneDuplicationSettings());
            scene.Add(labelClone, rectangleClone);
            scene.CommitChanges();
            Assert.False(labelClone.LocallyDirtyAny(SceneFlags.Transformations) || rectangleClone.LocallyDirtyAny(SceneFlags.Transformations));

            labelClone.Transform.Translation = new Vect2(5, 5);
            rectangleClone.Transform.Translation = new Vect2(5, 5);

            Assert.True(labelClone.LocallyDirtyAny(SceneFlags.Transformations));
            Assert.True(rectangleClone.LocallyDirtyAny(SceneFlags.Transformations));
        }

        [Fact]
        public void ADuplicatedCircleIsACircle()
        {
            var circle = new global::Welnevan.VisualModeler3.Shapes.Circle(5);

            Assert.IsType<global::Welnevan.VisualModeler3.Shapes.Circle>(circle.DuplicateMeWithSettings(new SceneDuplicationSettings()));
        }
    }
}
