/*
 * Collects what the interpreter needs to know about its scripting surface. The constructor merges
 * built-in and user type descriptors, then writes a Ruby preamble with one require per distinct
 * assembly followed by each type's Ruby definitions. It also builds a ScriptInterfaceMetadata for
 * each script interface and gathers the public methods of the main script object type of every
 * non-primitive, non-array type. Queries filter interface methods by category flags and add the
 * script object methods when both bits of ScriptObjectMethod are requested.
 * ScriptInterfaceMetadata selects methods through ScriptMethodMetadata.TryCreate and emits Ruby
 * wrappers that call through an instance variable named after the interface.
 */
using Welnevan.RubyScripting.Attributes;
using Welnevan.RubyScripting.Typing;
using Welnevan.RubyScripting.Utils;
using Welnevan.Utils;
using IronRuby.Runtime;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Welnevan.RubyScripting.Metadata
{
    public class InterpreterMetadata
    {
        public string GeneratedRubyScript { get; private set; }

        private TypeDescriptor[] _typeDescriptors;
        public IEnumerable<TypeDescriptor> TypeDescriptors { get { return _typeDescriptors; } }

        private Dictionary<Type, ScriptInterfaceMetadata> _interfacesMetadata;
        public IEnumerable<ScriptInterfaceMetadata> InterfacesMetadata { get { return _interfacesMetadata.Values; } }

        /// <summary>
        /// Filled by the constructor and by RegisterAdditionalScriptObjectType; registering the
        /// same type twice adds its methods to this list twice.
        /// </summary>
        private List<ScriptObjectMethodMetadata> _scriptObjectMethodsMetadata = new List<ScriptObjectMethodMetadata>();

        public bool HasInterface(Type scriptInterface)
        {
            return _interfacesMetadata.ContainsKey(scriptInterface);
        }

        public IEnumerable<MethodMetadataBase> GetAllMethods(MethodCategory methodFlags, params Type[] scriptInterfaces)
        {
            // HasFlag requires every bit of the method's category to be set in methodFlags.
            // Example: flags CoreCommand (1) take core commands but not a ScriptObjectMethod (3)
            // method, while CoreCommand | HelperMethod equals 3 and so also pulls in the script
            // object methods below.
            IEnumerable<MethodMetadataBase> methods = from b in InterfacesMetadata where scriptInterfaces.Contains(b.ScriptInterface) from m in b.Methods where methodFlags.HasFlag(m.MethodCategory) select m;

            if (methodFlags.HasFlag(MethodCategory.ScriptObjectMethod))
            {
                methods = methods.Union(_scriptObjectMethodsMetadata);
            }

            return methods;
        }

        public void RegisterAdditionalScriptObjectType(Type scriptObjectType)
        {
            var additionalMethodsMetadata = GetMethodMetadata(scriptObjectType);
            _scriptObjectMethodsMetadata.AddRange(additionalMethodsMetadata);
        }

        /// <summary>
        /// Names are deduplicated, so methods sharing a Ruby name appear only once.
        /// </summary>
        public IEnumerable<string> GetAllRubyMethodNames(MethodCategory methodFlags)
        {
            // Covers every registered interface, plus script object methods when the flags
            // include ScriptObjectMethod.
            return GetAllMetods(methodFlags).Select(m => m.RubyName).Distinct();
        }

        public IEnumerable<MethodMetadataBase> GetAllMetods(MethodCategory methodFlags)
        {
            // Queries every registered interface.
            return GetAllMethods(methodFlags, _interfacesMetadata.Keys.ToArray());
        }

        internal InterpreterMetadata(ScriptInterpreter interpreter, IEnumerable<Type> scriptInterfaces, IEnumerable<TypeDescriptor> userTypes)
        {
            // Built-ins come first, so first-match lookups favour them; Union and Distinct drop
            // repeated descriptors.
            _typeDescriptors = BuiltinTypes.All.Union(userTypes).Distinct().ToArray();

            StringBuilder bld = new StringBuilder();

            // Only user types with a main script object type contribute an assembly, and each
            // assembly is required once by its full name.
            var assemblies = scriptInterfaces.Select(t => t.Assembly).Union(userTypes.Where(ut => ut.MainScriptObjectType != null).Select(ut => ut.MainScriptObjectType.Assembly)).Distinct();
            foreach (var assembly in assemblies)
            {
                bld.Append("require '");
                bld.Append(assembly.FullName);
                bld.Append("'\n");
            }

            foreach (var tt in _typeDescriptors)
            {
                tt.AppendRubyDefinitions(bld);
            }

            bld.Append("\n");

            _interfacesMetadata = new Dictionary<Type, ScriptInterfaceMetadata>();
            foreach (var scriptInterface in scriptInterfaces)
            {
                // Assigned through the indexer, so an interface listed twice is rebuilt rather
                // than rejected.
                _interfacesMetadata[scriptInterface] = new ScriptInterfaceMetadata(scriptInterface);
            }

            // The array type and primitive types contribute no script object methods.
            foreach (var tt in _typeDescriptors.Where(tt => !tt.Equals(ArrayType.Instance)))
            {
                if (!tt.IsPrimitiveType)
                {
                    var methodsMetadata = GetMethodMetadata(tt.MainScriptObjectType);
                    _scriptObjectMethodsMetadata.AddRange(methodsMetadata);
                }
            }

            GeneratedRubyScript = bld.ToString();
        }

        static IEnumerable<ScriptObjectMethodMetadata> GetMethodMetadata(Type scriptObjectType)
        {
            // The mask clears only SetField and DeclaredOnly, so static and instance methods,
            // inherited ones included, are requested, then filtered to public ones. Names shared
            // with Object's public methods are dropped by name alone, so an overload such as
            // ToString(string) goes too, as do accessor and "__"-prefixed names.
            return scriptObjectType.GetMethods(~BindingFlags.SetField & ~BindingFlags.DeclaredOnly)
                .Where(mi => mi.IsPublic
                    && !typeof(Object).GetMethods(BindingFlags.Instance | BindingFlags.Public).Any(objm => objm.Name == mi.Name)
                    && !mi.Name.StartsWith("get_") && !mi.Name.StartsWith("set_") && !mi.Name.StartsWith("__"))
                .Distinct()
                .Select(mi => new ScriptObjectMethodMetadata(mi));
        }

        /// <summary>
        /// An exact match on the main script object type wins. Otherwise the first descriptor whose
        /// IsScriptObjectType accepts the type is returned, or null when none does.
        /// </summary>
        public TypeDescriptor TryGetTypeDescriptorForScriptObjectType(Type scriptObjectType)
        {
            TypeDescriptor td = _typeDescriptors.FirstOrDefault(t => t.MainScriptObjectType == scriptObjectType); // first try to find by exact match
            if (td == null)
            {
                // if not found, then try to find by other means
                td = _typeDescriptors.FirstOrDefault(t => t.IsScriptObjectType(scriptObjectType));
            }
            return td;
        }
    }

    public class ScriptInterfaceMetadata
    {
        public Type ScriptInterface { get; private set; }

        private List<ScriptMethodMetadata> _methods;
        public IEnumerable<ScriptMethodMetadata> Methods { get { return _methods; } }

        internal string RubyInstanceName { get; private set; }

        public ScriptInterfaceMetadata(Type scriptInterface)
        {
            // Throws when the lookup finds no ScriptInterfaceAttribute, which also supplies the
            // member policy used below.
            ScriptInterfaceAttribute intfAttribute = scriptInterface.TryGetSingleAttribute<ScriptInterfaceAttribute>(true);
            if (intfAttribute == null)
            {
                throw new Exception(scriptInterface.Name + " is not a ScriptInterface!");
            }

            ScriptInterface = scriptInterface;

            // All public instance methods, including inherited ones and property accessors, are
            // offered to TryCreate. With IncludeOnlyMarkedMembers false, each of them becomes a
            // core command.
            MethodInfo[] methodInfos = scriptInterface.GetMethods(BindingFlags.Instance | BindingFlags.Public);
            _methods = new List<ScriptMethodMetadata>(methodInfos.Length);
            foreach (var methodInfo in methodInfos)
            {
                var methodMetadata = ScriptMethodMetadata.TryCreate(this, methodInfo, intfAttribute.IncludeOnlyMarkedMembers);
                if (methodMetadata != null)
                {
                    _methods.Add(methodMetadata);
                }
            }

            // Uses the mangled name when TryMangleName returns one and the plain type name
            // otherwise, wrapped as a Ruby instance variable name.
            RubyInstanceName = $"@__{IronRuby.Runtime.RubyUtils.TryMangleName(ScriptInterface.Name) ?? ScriptInterface.Name}__";
        }

        internal void AppendMethods(InterpreterMetadata interpreterMetadata, StringBuilder bld, bool dummy)
        {
            bld.Indent();
            bld.AppendFormat("### {0} ####\n\n", ScriptInterface.Name);
            foreach (var mm in _methods)
            {
                // The {0} placeholder is left for AppendRubyWrapper to fill, so each wrapper calls
                // through this interface's instance variable.
                string rcOverride = RubyInstanceName + ".{0}";
                mm.AppendRubyWrapper(bld, interpreterMetadata, rcOverride, dummy);
            }
        }
    }

    public class ScriptMethodMetadata : MethodMetadataBase
    {
        public ScriptMethodMetadata(MethodInfo methodInfo, string rubyName, MethodCategory methodCategory)
            : base(methodInfo, rubyName, methodCategory)
        {
        }

        /// <summary>
        /// Returns null for methods without ScriptMethodAttribute when onlyMarked is true.
        /// </summary>
        public static ScriptMethodMetadata TryCreate(ScriptInterfaceMetadata scriptInterfaceMetadata, MethodInfo methodInfo, bool onlyMarked = true)
        {
            ScriptMethodAttribute cmdAttribute = methodInfo.TryGetSingleAttribute<ScriptMethodAttribute>(true);

            // When onlyMarked is false, an unmarked method is taken too, as a core command.
            if (!onlyMarked || cmdAttribute != null)
            {
                // An unmarked method taken because onlyMarked is false counts as a core command.
                MethodCategory methodCategory = cmdAttribute?.MethodCategory ?? MethodCategory.CoreCommand;
                // The precedence is the attribute's RubyName, then the mangled method name, then
                // the plain .NET name.
                string rubyName = cmdAttribute?.RubyName ?? RubyUtils.TryMangleMethodName(methodInfo.Name) ?? methodInfo.Name;

                return new ScriptMethodMetadata(methodInfo, rubyName, methodCategory);
            }

            return null;
        }
    }
}
