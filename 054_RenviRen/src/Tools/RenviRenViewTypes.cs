namespace RenviRen.Tools
{
    /// <summary>
    /// The kinds of 3-D views of a RenviRen structure, one bit each, so filters combine them.
    /// </summary>
    public static class RenviRenViewTypes
    {
        public const ulong Wireframe = 0x1;
        public const ulong BuildingBlock = 0x2;
        public const ulong CoveringPlane = 0x4;
        public const ulong WireframeDimension = 0x8;
    }
}
