/*
 * Maps a construction macro to three nodes and back: a value composite built by the DbTypeId
 * expression mapper, a description leaf and a fast-edit flag. The flag lives in the construction
 * command base, so both directions cast the macro to H_ConstructionCommand to reach it. GetObject
 * finds each node by name and copies from the address that node carries.
 */
using System;

using HMerge.Base;

namespace HN_Mappers
{
    public class HN_ConstructionMacro_Mapper
    {
        /// <summary>
        /// Get Composite Node
        /// </summary>
        /// <param name="expr">H_ConstructionMacro</param>
        /// <param name="key">Composite key</param>
        /// <returns>INode[]</returns>
        public unsafe INode[] GetComposite(H_ConstructionMacro* expr, string key)
        {
            INode[] ex = new INode[3];
            key += ".HN_ConstructionMacro_Mapper.";
            HN_DbTypeIdExpression_Mapper exprMapper = new HN_DbTypeIdExpression_Mapper();
            string valueValue = "Value";
            ex[0] = new CompositeNode(key + valueValue, valueValue, exprMapper.GetComposite(expr->Value(), key + "Value"));
            IntPtr Pp = new IntPtr((void*)expr->Description());
            string valueDescription = "Description";
            // The description leaf keeps the native string's address, which GetObject later
            // assigns from.
            ex[1] = new LeafNode(key + valueDescription, valueDescription, new string(expr->Description()->Key()), Pp);
            H_ConstructionCommand* command = (H_ConstructionCommand*)expr;
            IntPtr Pp1 = new IntPtr((void*)command->OpenedInFastEdit());
            string valueOpenedInFastEdit;
            // Only the flag's first byte decides the display text, and any non-zero byte shows as
            // "True".
            if (*(byte*)command->OpenedInFastEdit() != 0)
            {
                valueOpenedInFastEdit = "True";
            }
            else
            {
                valueOpenedInFastEdit = "False";
            }
            ex[2] = new LeafNode(key + "OpenedInFastEdit", "Opened in fast edit", valueOpenedInFastEdit, Pp1);
            return ex;
        }

        public unsafe void GetObject(H_ConstructionMacro* expr, ICompositeNode node)
        {
            HN_DbTypeIdExpression_Mapper exprMapper = new HN_DbTypeIdExpression_Mapper();
            exprMapper.GetObject(expr->Value(), (ICompositeNode)node.FindNode("Value"));
            IntPtr description = node.FindNode("Description").ObjectPointer;
            expr->Description()->Assign((H_String*)description.ToPointer());
            IntPtr processing = node.FindNode("OpenedInFastEdit").ObjectPointer;
            // The flag is copied back as one raw byte from the node's address, matching the single
            // byte that GetComposite reads.
            void* processingPointer = processing.ToPointer();
            *(byte*)((H_ConstructionCommand*)expr)->OpenedInFastEdit() = *(byte*)processingPointer;
        }
    }
}
