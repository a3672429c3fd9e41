using System.Linq;
using System.Reflection;
using IronRuby.Builtins;
using Welnevan.RubyScripting.Utils;

namespace Welnevan.RubyScripting.Metadata
{
    /// <summary>
    /// provides metadata on a method contained in a class deriving from ScriptObjectBase
    /// 
    /// builds the ruby wrapper method
    /// </summary>
    public class ScriptObjectMethodMetadata : MethodMetadataBase
    {
        /// <summary>
        /// Uses the IronRuby mangled form of the CLR name when there is one, and the CLR name
        /// unchanged otherwise.
        /// </summary>
        static string GetMangledName(MethodInfo methodInfo)
        {
            var str = IronRuby.Runtime.RubyUtils.TryMangleName(methodInfo.Name);
            if (str == null) str = methodInfo.Name;
            return str;
        }
        /// <summary>
        /// The mangled name becomes RubyName, which the base constructor checks against Ruby
        /// keywords.
        /// </summary>
        public ScriptObjectMethodMetadata(MethodInfo methodInfo) : base(methodInfo, GetMangledName(methodInfo), MethodCategory.ScriptObjectMethod) { }
    }
}
