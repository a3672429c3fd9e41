/*
 * Holds the host framework pointer and the frame-lock flag with the stack behind it; the first two
 * fields are marked [Skip].
 */
using System.Collections.Generic;
using Welnevan.Serialization.Attributes;
using Kernel.dotnet.Framework;

namespace Framework3D.VirtualDatabase
{
    partial class Framework
    {
        [Skip]
        private FrameworkPtr cFramework = null;
        [Skip]
        private bool mFrameLocked = false;
        private Stack<bool> mFrameLockedStack = new Stack<bool>();
    }
}
