/*
 * Attribute carrying one ValueOptionKind, set once in its constructor and read back through
 * Option.
 */
using System;
using System.Dynamic;

namespace Welnevan.ProductModeling
{
    public class ItemValueOptionAttribute : Attribute
    {
        public ValueOptionKind Option { get; }
        
        public ItemValueOptionAttribute ( ValueOptionKind option )
        {
            Option = option;
        }
    }
}
