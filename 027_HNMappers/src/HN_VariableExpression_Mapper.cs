using System;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps the base of variable expressions.
    /// </summary>
    public class HN_VariableExpression_Mapper
    {
        /// <summary>
        /// The base that every variable expression shares: the name of its variable, as a leaf that keeps the
        /// native string's address.
        /// </summary>
        public static unsafe INode[] GetBase(H_VariableExpression* expr, string key)
        {
            INode[] index = new INode[1];
            index[0] = new LeafNode(key + ".name", "Name", H_String.ToManagedString(expr->Name()), new IntPtr(expr->Name()));
            return index;
        }

        /// <summary>
        /// Assigns the name that the ".name" leaf points to.
        /// </summary>
        public static unsafe void RetrieveBase(H_VariableExpression* expr, ICompositeNode node)
        {
            H_String.Assign(expr->Name(), (H_String*)node.FindNode(".name").ObjectPointer.ToPointer());
        }
    }
}
