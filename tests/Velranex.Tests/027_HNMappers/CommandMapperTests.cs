/*
 * Maps two zeroed native H_ChangeEdgeType records into composite trees, one of them with the int
 * behind get_e4 set to 1. The diff view must find exactly that one difference, which is then
 * merged to the right. GetObject writes the right tree back into its native record, so the flag
 * reads 1 there.
 */
using System;
using System.Runtime.InteropServices;
using HMerge;
using HMerge.Base;
using HN_Mappers;
using Xunit;

namespace Velranex.Tests.HNMappersTests
{
    public unsafe class CommandMapperTests
    {
        /// <summary>A zeroed native record, as the kernel hands one out.</summary>
        private static H_ChangeEdgeType* NewCommand()
        {
            // AllocHGlobal does not clear memory, so all 64 bytes are zeroed by hand.
            IntPtr block = Marshal.AllocHGlobal(64);
            for (int i = 0; i < 64; i++) Marshal.WriteByte(block, i, 0);
            return (H_ChangeEdgeType*)block;
        }

        [Fact]
        public void ComparedCommandsDifferInTheFlagAndMergingWritesItBackIntoTheRecord()
        {
            H_ChangeEdgeType* left = NewCommand();
            H_ChangeEdgeType* right = NewCommand();
            *(int*)HNative.H_ChangeEdgeType_get_e4(left) = 1;
            var mapper = new HN_ChangeEdgeType_Mapper();

            var leftTree = new CompositeNode("cmd", mapper.GetComposite(left, "cmd."));
            var rightTree = new CompositeNode("cmd", mapper.GetComposite(right, "cmd."));
            // The int written through get_e4 appears as the leaf OppositeOrientation, with 1 shown
            // as True and 0 as False.
            Assert.Equal("True", ((ILeafNode)leftTree.FindNode("OppositeOrientation")).Value);
            Assert.Equal("False", ((ILeafNode)rightTree.FindNode("OppositeOrientation")).Value);
            Assert.NotNull(leftTree.FindNode("EdgeNumber"));

            var diff = new DiffViewModel(leftTree, null, rightTree, null);
            Assert.Equal(1, diff.GetDifferencesCount());
            diff.MoveToNextDifference();
            diff.MergeRight();
            mapper.GetObject(right, (ICompositeNode)diff.TopNodeViewModel.RightTreeResult);

            Assert.Equal(1, HNative.H_Bool_get(HNative.H_ChangeEdgeType_get_e4(right)));
        }
    }
}
