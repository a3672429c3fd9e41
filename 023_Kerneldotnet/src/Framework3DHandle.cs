/*
 * Holds a raw pointer to a native 3D framework, set by the constructor. PointersAreEquals compares
 * addresses, and FrameworkPtr builds on this class.
 */
namespace Kernel.dotnet
{
    public class Framework3DHandle
    {
        protected unsafe H_3DFramework* pointer;

        public virtual unsafe H_3DFramework* ToPointer()
        {
            return pointer;
        }

        public virtual unsafe bool PointersAreEquals(Framework3DHandle another)
        {
            return pointer == another.ToPointer();
        }

        public unsafe Framework3DHandle(H_3DFramework* t)
        {
            pointer = t;
        }
    }
}
