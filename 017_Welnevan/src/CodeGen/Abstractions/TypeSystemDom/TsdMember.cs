using System.Reflection;

namespace Welnevan.CodeGen.Abstractions.TypeSystemDom
{
    /// <summary>
    /// A member of a type as the code generators see it, read from reflection.
    /// </summary>
    public abstract class TsdMember
    {
        protected TsdMember(MemberInfo info)
        {
            Info = info;
        }

        public MemberInfo Info { get; }

        public string Name => Info.Name;

        public abstract TsdAccessibility Accesibility { get; }

        public abstract bool IsStatic { get; }

        public bool IsField => this is TsdField;

        public bool IsProperty => this is TsdProperty;

        public bool IsMethod => this is TsdMethod;
    }
}
