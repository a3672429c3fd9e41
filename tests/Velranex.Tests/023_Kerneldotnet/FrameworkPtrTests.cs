/*
 * Tests FrameworkPtr, a wrapper over a native H_3DFramework struct that each test allocates with
 * Marshal.AllocHGlobal and frees in a finally block. Values set through one wrapper are read back
 * through new wrappers over the same pointer, so the data must live in the native struct, not in
 * the wrapper. The other tests check that edge, node and infill type references whose model object
 * cannot be built report failure on both calls to UpdateModelObject.
 */
using System.Runtime.InteropServices;
using Kernel.dotnet.Framework;
using Kernel.dotnet.MemoryBuffer;
using Xunit;

namespace Velranex.Tests.Kerneldotnet
{
    public unsafe class FrameworkPtrTests
    {
        [Fact]
        public void FrameworkDataWrittenIntoTheFrameworkIsReadBack()
        {
            // Room for exactly one native struct. The wrappers do not free it, so the finally
            // block must.
            H_3DFramework* native = (H_3DFramework*)Marshal.AllocHGlobal(sizeof(H_3DFramework));
            try
            {
                FrameworkPtr framework = new FrameworkPtr(native);
                // Before any writer is set, the framework has nothing to read.
                Assert.Null(framework.GetReader());

                // As the 3D framework saves itself: a version byte, then its structure.
                HN_MemorySizer sizer = new HN_MemorySizer();
                sizer.writeByte(1, "version");
                sizer.writeString("<structure/>", "structure");
                HN_MemoryBufferWriter writer = new HN_MemoryBufferWriter(sizer.getSize());
                writer.writeByte(1, "version");
                writer.writeString("<structure/>", "structure");
                framework.SetWriter(writer);
                framework.Width = 1250.5;

                // A fresh wrapper over the same pointer, read in written order: the byte first,
                // then the string. error() stays false only if no read ran past the data.
                IHN_MemoryReader reader = new FrameworkPtr(native).GetReader();
                Assert.Equal(1, reader.readByte());
                Assert.Equal("<structure/>", reader.readString());
                Assert.False(reader.error());
                Assert.Equal(1250.5, new FrameworkPtr(native).Width);
            }
            finally
            {
                Marshal.FreeHGlobal((System.IntPtr)native);
            }
        }

        [Fact]
        public void AnEdgeOrNodeTypeWhoseModelFailsIsNotReportedBuiltOnTheNextPass()
        {
            H_3DFramework* native = (H_3DFramework*)Marshal.AllocHGlobal(sizeof(H_3DFramework));
            try
            {
                FrameworkPtr framework = new FrameworkPtr(native);
                // The kernel builds no model object for these new types.
                EdgeTypeReferencePtr edge = new EdgeTypeReferencePtr();
                // The second call must also return false, so a failed build is not remembered as a
                // success on the next pass.
                Assert.False(edge.UpdateModelObject(framework, edge.Errors));
                Assert.False(edge.IsModelObjectValid);
                Assert.False(edge.UpdateModelObject(framework, edge.Errors));

                NodeTypeReferencePtr node = new NodeTypeReferencePtr();
                Assert.False(node.UpdateModelObject(framework, node.Errors));
                Assert.False(node.IsModelObjectValid);
                Assert.False(node.UpdateModelObject(framework, node.Errors));
            }
            finally
            {
                Marshal.FreeHGlobal((System.IntPtr)native);
            }
        }

        [Fact]
        public void AnInfillTypeWhoseModelFailsIsNotReportedBuiltOnTheNextPass()
        {
            H_3DFramework* native = (H_3DFramework*)Marshal.AllocHGlobal(sizeof(H_3DFramework));
            try
            {
                FrameworkPtr framework = new FrameworkPtr(native);
                // The kernel builds no model object for this new type; it holds no child types.
                InfillTypeReferencePtr infill = new InfillTypeReferencePtr();
                Assert.False(infill.UpdateModelObject(framework, infill.Errors));
                Assert.False(infill.IsModelObjectValid);
                Assert.False(infill.UpdateModelObject(framework, infill.Errors));
            }
            finally
            {
                Marshal.FreeHGlobal((System.IntPtr)native);
            }
        }
    }
}
