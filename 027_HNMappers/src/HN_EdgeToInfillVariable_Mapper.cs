/*
 * Maps an H_EdgeToInfillVariable record to a composite of four nodes: side number, variable, and
 * left and right names. It also writes a merged tree back. Each leaf keeps a pointer to the native
 * field it shows. GetObject reads merged values through those pointers by child position, so the
 * order built here is the order read there.
 */
using HMerge.Base;
using System;
using static MergeKernel.KernelNative;

namespace HN_Mappers
{
    public class HN_EdgeToInfillVariable_Mapper
    {
        public unsafe ICompositeNode GetComposite(H_EdgeToInfillVariable* expr, string key)
        {
            INode[] children = new INode[4];
            key = key + "HN_EdgeToInfillVariable_Mapper";
            {
                var leaf0 = new IntPtr((void*)expr->m_bySide);
                // Only the first byte of m_bySide is shown, and GetObject copies back only that
                // one byte.
                children[0] = new LeafNode(key + "SideNumber", "Side number", expr->m_bySide[0].ToString(), leaf0); //Field 1
                
                HN_Variable_Mapper subMapper1 = new HN_Variable_Mapper();
                string text1 = "Variable";
                children[1] = new CompositeNode(key + text1, text1, subMapper1.GetComposite(expr->m_pl_idVariable, key + "Variable")); //Field 2
                
                var leaf2 = new IntPtr((void*)expr->m_pDB_HStringLeft);
                // The text is read from the string's Data up to the first null character.
                children[2] = new LeafNode(key + "VariableNameLeft", "Variable left", new string(expr->m_pDB_HStringLeft->Data), leaf2); //Field 3
                
                var leaf3 = new IntPtr((void*)expr->m_pDB_HStringRight);
                children[3] = new LeafNode(key + "VariableNameRight", "Variable right", new string(expr->m_pDB_HStringRight->Data), leaf3); //Field 4
            }

            // The composite's display name is the type name the kernel returns for the variable's
            // id, not a fixed label.
            var classPointer = new IntPtr((void*)expr); var className = kv_VznamGetTypName(expr->m_pl_idVariable->m_ID); return new CompositeNode(key, className, classPointer, children);
        }
        public unsafe void GetObject(H_EdgeToInfillVariable* expr, ICompositeNode node)
        {
            {
                var leaf0 = node.Children[0];
                var p0 = leaf0.ObjectPointer;
                void* t0 = p0.ToPointer();
                *expr->m_bySide = *((byte*)t0);
                
                HN_Variable_Mapper mapper1 = new HN_Variable_Mapper();
                mapper1.GetObject(node.Children[1] as ICompositeNode, expr->m_pl_idVariable);
                
                var leaf2 = node.Children[2];
                var ptr2 = leaf2.ObjectPointer;
                // The merged leaf's pointer is treated as an H_String and passed, together with
                // the object's own string, to Kernel_set_char.
                Kernel_set_char(expr->m_pDB_HStringLeft, (H_String*)ptr2.ToPointer());
                
                var leaf3 = node.Children[3];
                var ptr3 = leaf3.ObjectPointer;
                Kernel_set_char(expr->m_pDB_HStringRight, (H_String*)ptr3.ToPointer());
            }
        }
    }
}
