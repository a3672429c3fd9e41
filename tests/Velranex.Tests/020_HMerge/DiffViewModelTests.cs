/*
 * Exercises DiffViewModel on small trees of CompositeNode and LeafNode, where each child is named
 * by its dotted path under the parent. The first test moves to the only differing leaf, merges it
 * right, and checks the right result tree. The second merges everything right and checks that a
 * nested branch missing on the right is copied while a right-only leaf stays.
 */
using System.Linq;
using HMerge;
using HMerge.Base;
using Xunit;

namespace Velranex.Tests.HMergeTests
{
    public class DiffViewModelTests
    {
        [Fact]
        public void MarksTheOneDifferingLeafAndMergingRightMakesTheTreesEqual()
        {
            var left = new CompositeNode("r", new LeafNode("r.a", 1), new LeafNode("r.b", "x"));
            var right = new CompositeNode("r", new LeafNode("r.a", 1), new LeafNode("r.b", "y"));
            var diff = new DiffViewModel(left, null, right, null);

            Assert.Equal(1, diff.GetDifferencesCount());
            diff.MoveToNextDifference();
            // MoveToNextDifference selects the leaf view model of r.b, the only pair whose values
            // differ; its LeftName is the full dotted path.
            var leaf = Assert.IsType<LeafNodeViewModel>(diff.Selected);
            Assert.Equal("r.b", leaf.LeftName);
            Assert.True(leaf.IsSelected);

            // Copies the left value into the right tree, so "x" replaces "y" and no differences
            // remain.
            diff.MergeRight();

            Assert.Equal(0, diff.GetDifferencesCount());
            var result = (ICompositeNode)diff.TopNodeViewModel.RightTreeResult;
            Assert.Equal(new object[] { 1, "x" }, result.Children.Cast<ILeafNode>().Select(n => n.Value));
        }

        [Fact]
        public void MergingAllRightCopiesABranchMissingOnTheRightAndDeletesNothingElse()
        {
            var left = new CompositeNode("r", new CompositeNode("r.c", new CompositeNode("r.c.d", new LeafNode("r.c.d.v", 5))));
            var right = new CompositeNode("r", new LeafNode("r.only", 7));
            var diff = new DiffViewModel(left, null, right, null);

            diff.MergeAllRight();

            var result = (ICompositeNode)diff.TopNodeViewModel.RightTreeResult;
            // FindNode takes a path relative to the node it is called on (".c", then ".d"), so a
            // nested lookup goes one level at a time.
            var copied = (ICompositeNode)((ICompositeNode)result.FindNode(".c")).FindNode(".d");
            Assert.Equal(5, ((ILeafNode)copied.FindNode(".v")).Value);
            // Merging everything right adds the left branch but does not remove r.only, which
            // exists only on the right.
            Assert.NotNull(result.FindNode(".only"));
        }
    }
}
