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

        /// <summary>
        /// Sets the code of the trims of the given type.
        /// </summary>
        public unsafe void UpdateValue(eTrimsType type, string code)
        {
            fixed (char* text = code ?? string.Empty)
            {
                Module1.StdString_Assign(Module1.ffw(pointer, type), text);
            }
        }

        /// <summary>
        /// The side of its edge the group lies on.
        /// </summary>
        public unsafe eTrimsEdgeSide GetSide()
        {
            return Module1.TrimsGroup_Side(pointer);
        }
    }
}
