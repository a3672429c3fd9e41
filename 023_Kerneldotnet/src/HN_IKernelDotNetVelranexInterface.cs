/*
 * Holds one process-wide instance of a subclass. initializeInterface stores it and allocates a
 * GCHandle so the garbage collector keeps it alive, and getInstance returns the last stored
 * instance, or null before any call.
 */
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    public abstract class HN_IKernelDotNetVelranexInterface
    {
        private static HN_IKernelDotNetVelranexInterface _instance = null;

        private static GCHandle kerneldotnetInstanceHandle = new GCHandle();

        public HN_IKernelDotNetVelranexInterface()
        {
        }

        public static void initializeInterface(HN_IKernelDotNetVelranexInterface instance)
        {
            _instance = instance;
            kerneldotnetInstanceHandle = GCHandle.Alloc(instance);
        }
        public static HN_IKernelDotNetVelranexInterface getInstance()
        {
            return _instance;
        }
    }
}
