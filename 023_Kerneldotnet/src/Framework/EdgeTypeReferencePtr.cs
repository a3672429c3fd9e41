namespace Kernel.dotnet.Framework
{
    public partial class EdgeTypeReferencePtr
    {
        /// <summary>
        /// A new native type reference, for an object pasted from the clipboard.
        /// </summary>
        public unsafe EdgeTypeReferencePtr()
            : this(Module1.FrameworkTypeReference_New())
        {
        }
    }
}
