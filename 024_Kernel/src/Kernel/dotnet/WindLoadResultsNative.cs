/*
 * Holds a raw wind load result serializer pointer for WindLoadResults. Release destroys and frees
 * the native object only when the pointer is set, then nulls it, so a second call does nothing;
 * PointersAreEquals compares addresses.
 */
namespace Kernel.dotnet
{
    public class WindLoadResultsNative
    {
        protected unsafe WindLoad.H_WindLoadResultSerializer* pointer;

        public unsafe WindLoadResultsNative(WindLoad.H_WindLoadResultSerializer* t)
        {
            pointer = t;
        }

        public virtual unsafe WindLoad.H_WindLoadResultSerializer* ToPointer()
        {
            return pointer;
        }

        public virtual unsafe void Release()
        {
            if (pointer != null)
            {
                WN_WindLoadResultSerializer.Destroy(pointer);
                HN_Memory.Delete(pointer, 664);
            }
            pointer = null;
        }

        public virtual unsafe bool PointersAreEquals(WindLoadResultsNative another)
        {
            return pointer == another.ToPointer();
        }
    }
}
