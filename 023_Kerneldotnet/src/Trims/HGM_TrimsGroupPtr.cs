namespace Kernel.dotnet.Trims
{
    public class HGM_TrimsGroupPtr : TrimsGroupHandle
    {
        public unsafe HGM_TrimsGroupPtr(HGM_TrimsGroup* t) : base(t)
        {
        }

        /// <summary>
        /// Converts the kernel's native string for the given trims type into a managed string.
        /// </summary>
        public unsafe string GetValue(eTrimsType type)
        {
            return HN_Utils.StdString_To_String(Module1.ffw(pointer, type));
        }
    }
}
