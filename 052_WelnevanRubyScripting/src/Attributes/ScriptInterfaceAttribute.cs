/*
 * Marks a class as a script interface and sets how its members are gathered. The base attribute
 * defaults to only methods marked with ScriptMethodAttribute and no properties, while the implicit
 * subclass switches both defaults.
 */
using Welnevan.RubyScripting.Metadata;
using System;

namespace Welnevan.RubyScripting.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class ScriptInterfaceAttribute : Attribute
    {
        /// <summary>
        /// When true, only methods marked with ScriptMethodAttribute are collected; else all public ones.
        /// </summary>
        public bool IncludeOnlyMarkedMembers { get; set; }
        public bool IncludeProperties { get; set; }

        public ScriptInterfaceAttribute()
        {
            IncludeOnlyMarkedMembers = true;
            IncludeProperties = false;
        }
    }

    /// <summary>
    /// Only the constructor differs, so named arguments in an attribute usage can still override
    /// the switched defaults.
    /// </summary>
    public class ImplicitScriptInterfaceAttribute : ScriptInterfaceAttribute
    {
        public ImplicitScriptInterfaceAttribute()
        {
            IncludeOnlyMarkedMembers = false;
            IncludeProperties = true;
        }
    }
}
