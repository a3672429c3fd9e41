using System;

using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Writes a price back from the ".Price" and ".Currency" nodes.
    /// </summary>
    public class HN_Price_Mapper
    {
        /// <summary>
        /// Get object
        /// </summary>
        /// <param name="expr">H_Price</param>
        /// <param name="node">Composite node</param>
        public unsafe void GetObject(H_Price* expr, ICompositeNode node)
        {
            // Assigns the whole price first and the currency after it, so the currency node wins
            // over whatever currency the assigned price held.
            IntPtr price = node.FindNode(".Price").ObjectPointer;
            expr->Assign((H_Price*)price.ToPointer());
            IntPtr currency = node.FindNode(".Currency").ObjectPointer;
            expr->SetCurrency((H_DbId*)currency.ToPointer());
        }

        public unsafe INode[] GetComposite(H_Price* expr, string key)
        {
            INode[] index = new INode[2];
            // Both leaves keep the address that GetObject assigns from: the price itself, and its currency.
            index[0] = new LeafNode(key + ".Price", "Price", (object)(*expr->Value()).ToString(), new IntPtr(expr));
            index[1] = new LeafNode(key + ".Currency", "Currency", (object)Module1.edg(expr->Currency()).ToString(), new IntPtr(expr->Currency()));
            return index;
        }
    }

}
