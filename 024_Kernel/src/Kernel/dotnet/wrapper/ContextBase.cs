namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Report object over the native EPD collection of a job or job item.
    /// </summary>
    public class ContextBase
    {
        protected unsafe H_EPD_Collection* pointer;

        public unsafe ContextBase(H_EPD_Collection* t)
        {
            pointer = t;
        }

        public virtual unsafe H_EPD_Collection* ToPointer()
        {
            return pointer;
        }
    }
}
