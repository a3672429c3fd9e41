/*
 * Wraps a PropertyInfo as a member and takes its accessibility from its public accessors.
 */
using System.Reflection;

namespace Welnevan.CodeGen.Abstractions.TypeSystemDom
{
    public class TsdProperty : TsdMember
    {
        public TsdProperty(PropertyInfo info) : base(info)
        {
        }

        public PropertyInfo Property => (PropertyInfo)Info;

        public override TsdAccessibility Accesibility => Property.GetAccessibility();

        /// <summary>
        /// Passing true includes non-public accessors. The getter decides when there is one, and
        /// the setter decides otherwise.
        /// </summary>
        public override bool IsStatic => (Property.GetGetMethod(true) ?? Property.GetSetMethod(true)).IsStatic;
    }
}
