/*
 * Marks a method for scripting and carries its category, which defaults to CoreCommand, and an
 * optional Ruby name.
 */
using Welnevan.RubyScripting.Metadata;
using System;

namespace Welnevan.RubyScripting.Attributes
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class ScriptMethodAttribute : Attribute
    {
        public ScriptMethodAttribute()
        {
            MethodCategory = MethodCategory.CoreCommand;
        }

        public MethodCategory MethodCategory { get; set; }
        /// <summary>
        /// When left null, TryCreate falls back to the mangled or the plain .NET method name.
        /// </summary>
        public string RubyName { get; set; }
    }
}
