/*
 * Maps an H_ConstructionDefinitionChoice8 struct, reached by pointer, into a two-entry node tree
 * and back. GetComposite hands the YesNo part to the Choice8 expression mapper and shows the
 * FastAccessPublished byte as a True/False leaf that keeps the byte's address. GetObject walks the
 * same field names to write values back into the struct.
 */
namespace HN_Mappers
{
	using System;
	using Kernel;
	using Object;
	using unvol;
	using HMerge.Base;
	using uint8_t = System.Byte;

	public unsafe class HN_ConstructionDefinitionChoice8_Mapper
	{
		public HN_ConstructionDefinitionChoice8_Mapper()
		{
		}

		public INode[] GetComposite(H_ConstructionDefinitionChoice8 * expr, string key)
		{
			INode[] retVal = new INode[2];

			unchecked
			{				
				HN_VariableChoice8Expression_Mapper _YesNo = new HN_VariableChoice8Expression_Mapper() ;
				// Child keys are built by appending the mapper name and the field name to key, so
				// the same key always yields the same node keys.
				retVal[0] = new CompositeNode(key + "HN_ConstructionDefinitionChoice8_Mapper" + "YesNo", "Yes//No", _YesNo.GetComposite(&expr->YesNo, key + "HN_ConstructionDefinitionChoice8_Mapper" + "YesNo"))	;

				IntPtr FastAccessPublished = new IntPtr(&expr->FastAccessPublished);
				string FastAccessPublished_strValue_;
				// Any nonzero byte reads as True: a stored 2 shows "True", and only 0 shows
				// "False".
				if (expr->FastAccessPublished != 0)
				{
					FastAccessPublished_strValue_ = "True";
				}
				else
				{
					FastAccessPublished_strValue_ = "False";
				}

				retVal[1] = new LeafNode(key + "FastAccessPublished", "Fast access published", FastAccessPublished_strValue_, FastAccessPublished);

			}

			return retVal;

		}
		public void GetObject(H_ConstructionDefinitionChoice8 * expr, ICompositeNode node)
		{
			HN_VariableChoice8Expression_Mapper _YesNo = new HN_VariableChoice8Expression_Mapper();
			_YesNo.GetObject(&expr->YesNo, (ICompositeNode)node.FindNode("YesNo"));

			void* FastAccessPublishedptr_;
			// The True/False text is not parsed back; the byte is copied from the address held in
			// the leaf's ObjectPointer.
			IntPtr FastAccessPublishedp_ = ((LeafNode)node.FindNode("FastAccessPublished")).ObjectPointer;
			FastAccessPublishedptr_ = (void*)FastAccessPublishedp_;
			expr->FastAccessPublished = *(uint8_t*)FastAccessPublishedptr_;

		}
	}
}
