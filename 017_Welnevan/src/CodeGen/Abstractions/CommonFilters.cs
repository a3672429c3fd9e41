/*
 * Provides reusable member filters that select code-model members by their runtime subtype. The
 * predicate variants narrow that selection with a caller-supplied test. The Field, Property and
 * Method classes only fix the type argument.
 */
using System;
using Welnevan.CodeGen.Abstractions.TypeSystemDom;

namespace Welnevan.CodeGen.Abstractions
{
    public class MemberFilter<TSubtype> : IMemberFilter where TSubtype : TsdMember
    {
        public bool Check(TsdMember member)
        {
            return member is TSubtype;
        }
    }

    public class PredicateMemberFilter<TSubtype> : IMemberFilter where TSubtype : TsdMember
    {
        readonly Predicate<TSubtype> _predicate;

        public PredicateMemberFilter(Predicate<TSubtype> predicate)
        {
            _predicate = predicate;
        }

        public bool Check(TsdMember member)
        {
            // Because && short-circuits, the predicate runs only on members of TSubtype; for
            // example, PredicateFieldFilter rejects a TsdProperty without calling it.
            return member is TSubtype subtypeMember && _predicate(subtypeMember);
        }
    }

    public class PredicateMemberFilter : PredicateMemberFilter<TsdMember>
    {
        public PredicateMemberFilter(Predicate<TsdMember> predicate) : base(predicate)
        {
        }
    }

    public class FieldFilter : MemberFilter<TsdField>
    {
    }

    public class PropertyFilter : MemberFilter<TsdProperty>
    {
    }

    public class MethodFilter : MemberFilter<TsdMethod>
    {
    }


    public class PredicateFieldFilter : PredicateMemberFilter<TsdField>
    {
        public PredicateFieldFilter(Predicate<TsdField> predicate) : base(predicate)
        {
        }
    }

    public class PredicatePropertyFilter : PredicateMemberFilter<TsdProperty>
    {
        public PredicatePropertyFilter(Predicate<TsdProperty> predicate) : base(predicate)
        {
        }
    }

    public class PredicateMethodFilter : PredicateMemberFilter<TsdMethod>
    {
        public PredicateMethodFilter(Predicate<TsdMethod> predicate) : base(predicate)
        {
        }
    }

    public class PublicInstancePropertyMemberFilter : IMemberFilter
    {
        public bool Check(TsdMember member)
        {
            // Tests the IsProperty flag rather than the TsdProperty type, and rejects static
            // properties.
            return member.IsProperty && !member.IsStatic && member.Accesibility == TsdAccessibility.Public;
        }
    }
}
