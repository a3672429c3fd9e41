/*
 * Managed handle for a native group of lines. It can be created empty through a native factory or
 * built around an existing pointer. AddLine then passes each line's native pointer into the group.
 */
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.DXGI;

namespace Kernel.dotnet.SceneGraph
{
    public class SGLineGroup : GraphElement
    {
        /// <summary>
        /// A new empty group of lines.
        /// </summary>
        public unsafe SGLineGroup() : this(Module1.SGLineGroup_New()) { }

        public unsafe SGLineGroup(global::SceneGraph.SGLineGroup* pointer) : base((global::SceneGraph.GraphElement*)pointer) { }

        public void AddLine(Line line)
        {
            // The Line is turned into its raw pointer here, so a null line throws before the
            // native call runs.
            unsafe { Module1.hlp((global::SceneGraph.SGLineGroup*)pointer, (global::SceneGraph.Line*)line.ToPointer()); } 
        }
    }
}
