/*
 * Finds, among a code-model element's attribute proxies, the first attribute instance that
 * supplies a duplication filter or an XML serialization filter. TryGetAttributeInstanceAs converts
 * proxies to real attribute instances and returns the first one assignable to T. The two Find
 * methods read the filter off that instance, or yield null when no proxy matches.
 * ManagePublicVirtualPropertiesAttribute is one such provider, and its filters accept only public
 * properties.
 */
using Welnevan.CodeGen.Abstractions.TypeSystemDom;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Welnevan.CodeGen.Abstractions
{
    public static partial class CodegenCommonExtensions
    {
        public static IMemberFilter FindDuplicationMemberFilter(this IEnumerable<TsdAttribute> attributeProxies)
        {
            // The null-conditional makes the result null when no attribute implements the
            // interface.
            return attributeProxies.TryGetAttributeInstanceAs<IDefinesDuplicationFilter>()?.DuplicationFilter;
        }

        public static IMemberSerializationFilter FindXmlSerializationMemberFilter(this IEnumerable<TsdAttribute> attributeProxies)
        {
            return attributeProxies.TryGetAttributeInstanceAs<IDefinesXmlSerializationFilter>()?.XmlSerializationFilter;
        }

        /// <summary>
        /// FirstOrDefault stops at the first match, so proxies after it are never converted; for a
        /// reference type T, no match returns null.
        /// </summary>
        public static T TryGetAttributeInstanceAs<T>(this IEnumerable<TsdAttribute> attributeProxies)
        {
            return attributeProxies
                .Select(p => p.ToAttributeInstance())
                .OfType<T>()
                .FirstOrDefault();
        }
    }

    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
    public class ManagePublicVirtualPropertiesAttribute : Attribute, IDefinesDuplicationFilter, IDefinesXmlSerializationFilter
    {
        private class MemberFilter : IMemberSerializationFilter
        {
            public bool Check(TsdMember member)
            {
                // Static members are not excluded here, unlike PublicInstancePropertyMemberFilter.
                return member.Accesibility == TsdAccessibility.Public
                       && member.IsProperty;
            }

            public XmlSerializationType GetXmlSerializationType(TsdMember member)
            {
                return XmlSerializationType.Element;
            }
        }

        private class DefaultMangling : IMangling
        {
            public string MangleName(TsdMember member)
            {
                return member.Name;
            }
        }

        /// <summary>
        /// Each read creates a new filter instance; the properties are virtual so subclasses can
        /// substitute their own filters and mangling.
        /// </summary>
        public virtual IMemberFilter DuplicationFilter => new MemberFilter();

        public virtual IMangling Mangling => new DefaultMangling();

        public virtual IMemberSerializationFilter XmlSerializationFilter => new MemberFilter();
    }
}
