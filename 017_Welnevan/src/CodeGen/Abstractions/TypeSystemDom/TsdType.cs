/*
 * Wraps a Type and exposes only the members it declares, each wrapped in a member object. Every
 * read of Fields, Properties, Methods or Members reflects again and creates new wrappers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Welnevan.CodeGen.Abstractions.TypeSystemDom
{
    /// <summary>
    /// A type with its declared members and attributes, as the code generators see it.
    /// </summary>
    public class TsdType
    {
        /// <summary>
        /// The flags cover public and non-public, instance and static members, and DeclaredOnly
        /// leaves out inherited ones.
        /// </summary>
        private const BindingFlags Declared = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

        public TsdType(Type type)
        {
            ClrType = type;
        }

        public Type ClrType { get; }

        public string Name => ClrType.Name;

        public string Namespace => ClrType.Namespace;

        public string FullName => ClrType.FullName;

        public IEnumerable<TsdField> Fields => ClrType.GetFields(Declared).Select(f => new TsdField(f));

        public IEnumerable<TsdProperty> Properties => ClrType.GetProperties(Declared).Select(p => new TsdProperty(p));

        /// <summary>
        /// Skipping IsSpecialName methods drops property accessors and operators, so get_ and set_
        /// methods show up only through Properties.
        /// </summary>
        public IEnumerable<TsdMethod> Methods => ClrType.GetMethods(Declared).Where(m => !m.IsSpecialName).Select(m => new TsdMethod(m));

        /// <summary>
        /// Members lists fields, then properties, then methods. FindMember therefore returns a
        /// field before a same-named property or method, and only the first of several overloads.
        /// </summary>
        public IEnumerable<TsdMember> Members => Fields.Cast<TsdMember>().Concat(Properties).Concat(Methods);

        public IEnumerable<TsdAttribute> Attributes => ClrType.GetCustomAttributesData().Select(a => new TsdAttribute(a));

        /// <summary>
        /// The member of that name, or null.
        /// </summary>
        public TsdMember FindMember(string name) => Members.FirstOrDefault(m => m.Name == name);
    }
}
