using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Writes a merged coordinate system back through the mapper of its own class.
    /// </summary>
    public class HN_Csys3DDefinition_Mapper
    {
        public unsafe void GetObject(H_Csys3DDefinition* expr, ICompositeNode node)
        {
            Module1.ToObjectOfClass(expr, null, node);
        }
    }
}
