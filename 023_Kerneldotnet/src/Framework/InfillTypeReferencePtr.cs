namespace Kernel.dotnet.Framework
{
    public partial class InfillTypeReferencePtr
    {
        /// <summary>
        /// A new native type reference, for an object pasted from the clipboard.
        /// </summary>
        public unsafe InfillTypeReferencePtr()
            : this(Module1.FrameworkTypeReference_New())
        {
        }

        /// <summary>
        /// Updates the model objects of the types this infill holds; false when one of them fails.
        /// </summary>
        private bool UpdateModelObjectChildren(FrameworkPtr framework, H_ErrorPtr error)
        {
            bool result = true;
            if (nodeTypeReferenceList != null)
            {
                foreach (NodeTypeReferencePtr node in nodeTypeReferenceList)
                {
                    result &= node.UpdateModelObject(framework, error);
                }
            }
            if (edgeTypeReferenceList != null)
            {
                foreach (EdgeTypeReferencePtr edge in edgeTypeReferenceList)
                {
                    result &= edge.UpdateModelObject(framework, error);
                }
            }
            if (infillTypeReferenceList != null)
            {
                foreach (InfillTypeReferencePtr infill in infillTypeReferenceList)
                {
                    result &= infill.UpdateModelObject(framework, error);
                }
            }
            return result;
        }
    }
}
