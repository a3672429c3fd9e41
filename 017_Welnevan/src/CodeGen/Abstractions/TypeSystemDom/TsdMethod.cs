/*
 * Wraps a MethodInfo as a member and exposes its parameters, accessibility and static flag.
 */
using System.Collections.Generic;
using System.Reflection;

namespace Welnevan.CodeGen.Abstractions.TypeSystemDom
{
    public class TsdMethod : TsdMember
    {
        public TsdMethod(MethodInfo info) : base(info)
        {
        }

        public MethodInfo Method => (MethodInfo)Info;

        /// <summary>
        /// GetParameters runs on every read and returns a new array each time.
        /// </summary>
        public IEnumerable<ParameterInfo> Parameters => Method.GetParameters();

        public override TsdAccessibility Accesibility => Method.GetAccessibility();

        public override bool IsStatic => Method.IsStatic;
    }
}
