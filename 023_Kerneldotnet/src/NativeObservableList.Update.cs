using Kernel.dotnet.Framework;

namespace Kernel.dotnet
{
    public partial class NativeObservableList
    {
        /// <summary>
        /// Refills the managed list from the native array, one wrapper per native type reference.
        /// </summary>
        public unsafe void update()
        {
            base.Clear();
            int count = Module1.Parray_Count(native);
            for (int i = 0; i < count; i++)
            {
                base.Add(new InfillTypeReferencePtr((H_FrameworkTypeReference*)Module1.Parray_Get(native, i)));
            }
        }
    }
}
