/*
 * Wraps a FieldInfo as a member and reads its accessibility and its static flag straight from
 * reflection.
 */
using System.Reflection;

namespace Welnevan.CodeGen.Abstractions.TypeSystemDom
{
    public class TsdField : TsdMember
    {
        public TsdField(FieldInfo info) : base(info)
        {
        }

        public FieldInfo Field => (FieldInfo)Info;

        public override TsdAccessibility Accesibility => Field.GetAccessibility();

        public override bool IsStatic => Field.IsStatic;
    }
}
