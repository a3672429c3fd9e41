using HMerge.Base;

namespace HN_Mappers
{
    public partial class HN_ModelType_Mapper
    {
        /// <summary>
        /// Get Composite From VariableList
        /// </summary>
        /// <returns>INode[]</returns>
        private INode[] GetCompositeFromVariableList()
        {
            // Always hands back one empty slot, so callers must allow for a null entry.
            INode[] ex = new INode[1];
            return ex;
        }

        public HN_ModelType_Mapper() { }

        /// <summary>
        /// Base Information From Model (Takes CompositeNode from GetBaseInfo)
        /// </summary>
        /// <param name="model">HM_ModelType</param>
        /// <returns>ICompositeNode</returns>
        public unsafe ICompositeNode BaseInformationToNode(HM_ModelType* model)
        {
            // Hands the work to GetBaseInfo, which lives in another part of this class.
            return GetBaseInfo(model);
        }

        /// <summary>
        /// Set base information from node
        /// </summary>
        /// <param name="topNode">Node</param>
        /// <param name="model">HM_ModelType</param>
        public unsafe void BaseInformationToObject(ICompositeNode topNode, HM_ModelType* model)
        {
            RetrieveBaseInfo(model, topNode);
        }

        /// <summary>
        /// Set Metadata From Node
        /// </summary>
        /// <param name="topNode">Node</param>
        /// <param name="model">HM_ModelType</param>
        public unsafe void MetaDataToObject(ICompositeNode topNode, HM_ModelType* model)
        {
            // The language is read from the class id on the "language1" node, not from its value,
            // and is cut down to a signed byte. Any id above 127 wraps around.
            sbyte languageGroup1 = (sbyte)topNode.FindNode("language1").ContainedObjectClassId;
            *model->Config()->Lang() = languageGroup1;
        }
    }
}
