/*
 * Exposes an edge's current and default lengths, read from native code on every access with no
 * caching. The attributes attach a TranslateID and default label to the class and to each value.
 */
namespace Kernel.dotnet.wrapper
{
    # region Edge

    [Kernel.dotnet.ContextClass(TranslateID = 135, DefaultLabel = "Edge")]
    public unsafe partial class Edge : Kernel.dotnet.NativeEdge
    {
        public unsafe Edge(H_Edge* t) : base(t)
        {
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 36, DefaultLabel = "Length (mm)")]
        public double Length
        {
            get
            {
                // Uses the inherited pointer directly, so after Release this passes null to the
                // native reader.
                return Module1.ssn(pointer);
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 136, DefaultLabel = "Default length (mm)")]
        public double DefaultLength
        {
            get
            {
                return Module1.ssm(pointer);
            }
        }
    }
    #endregion
}
