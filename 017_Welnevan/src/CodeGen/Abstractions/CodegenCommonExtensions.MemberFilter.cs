/*
 * Lazily keeps the members whose Check returns true, in their original order.
 */
using Welnevan.CodeGen.Abstractions.TypeSystemDom;
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.CodeGen.Abstractions
{
    public static partial class CodegenCommonExtensions
    {
        public static IEnumerable<TsdMember> FilterAll(this IMemberFilter filter, IEnumerable<TsdMember> members)
        {
            return members.Where(filter.Check);
        }
    }
}
