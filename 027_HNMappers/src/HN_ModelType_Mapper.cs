using System;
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

        /// <summary>
        /// The base information of a model type: its id and its description.
        /// </summary>
        private unsafe ICompositeNode GetBaseInfo(HM_ModelType* model)
        {
            string key = "HN_ModelType_Mapper.BaseInformation";
            INode[] index = new INode[2];
            index[0] = new LeafNode(key + ".Id", "Id", (object)Module1.edg(model->Id()).ToString(), new IntPtr(model->Id()));
            index[1] = new LeafNode(key + ".Description", "Description", (object)H_String.ToManagedString(model->Description()), new IntPtr(model->Description()));
            return new CompositeNode(key, "Base information", new IntPtr(model), index);
        }

        private unsafe void RetrieveBaseInfo(HM_ModelType* model, ICompositeNode topNode)
        {
            model->Id()->Assign((H_DbId*)topNode.FindNode(".Id").ObjectPointer.ToPointer());
            H_String.Assign(model->Description(), (H_String*)topNode.FindNode(".Description").ObjectPointer.ToPointer());
        }

        /// <summary>
        /// The meta data: the language group, kept as the class id of the "language1" node.
        /// </summary>
        public unsafe INode MetaDataToNode(HM_ModelType* model)
        {
            string key = "HN_ModelType_Mapper.MetaData";
            sbyte language = *model->Config()->Lang();
            return new CompositeNode(key, "Meta data", new LeafNode(key + ".language1", "Language", language, language.ToString()));
        }

        /// <summary>
        /// The model type itself: its name.
        /// </summary>
        public unsafe INode ToNodes(HM_ModelType* model)
        {
            string key = "HN_ModelType_Mapper.Model";
            return new CompositeNode(key, "Model", new IntPtr(model), new LeafNode(key + ".Name", "Name", H_String.ToManagedString(model->Name()), new IntPtr(model->Name())));
        }

        public unsafe void ToObject(ICompositeNode topNode, HM_ModelType* model)
        {
            H_String.Assign(model->Name(), (H_String*)topNode.FindNode(".Name").ObjectPointer.ToPointer());
        }
    }
}
