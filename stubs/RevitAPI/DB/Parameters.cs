// Revit API stand-in (stubs/RevitAPI): parameters, their definitions, shared-parameter files (kept in memory per
// file name), bindings to categories, and the family manager's parameters. Values are kept as set.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Definition
    {
        internal Definition(string name) { Name = name; }

        public string Name { get; }
    }

    public class ExternalDefinition : Definition
    {
        internal ExternalDefinition(string name, ParameterType type) : base(name) { ParameterType = type; }

        internal ParameterType ParameterType { get; }
    }

    public class Parameter
    {
        private object _value;

        internal Parameter(Definition definition, BuiltInParameter? builtIn)
        {
            Definition = definition;
            BuiltIn = builtIn;
        }

        internal BuiltInParameter? BuiltIn { get; }
        public Definition Definition { get; }
        /// <summary>
        /// Always false here, while Revit reports true for parameters that cannot be changed, such
        /// as many built-in ones.
        /// </summary>
        public bool IsReadOnly => false;

        /// <summary>The text value; null when the parameter holds no text.</summary>
        public string AsString() => _value as string;

        /// <summary>
        /// Keeps any value whatever its type and always returns true. Revit checks the parameter's
        /// storage type and read-only state.
        /// </summary>
        public bool Set(int value) { _value = value; return true; }
        public bool Set(double value) { _value = value; return true; }
        public bool Set(string value) { _value = value; return true; }
        public bool Set(ElementId value) { _value = value; return true; }
    }

    public class ParameterSet : RevitArray<Parameter> { }

    /// <summary>The groups of a shared-parameter file.</summary>
    public class DefinitionFile
    {
        private static readonly Dictionary<string, DefinitionFile> _files = new Dictionary<string, DefinitionFile>();

        private DefinitionFile() { }

        public DefinitionGroups Groups { get; } = new DefinitionGroups();

        internal static DefinitionFile Open(string fileName)
        {
            lock (_files)
            {
                // Files live only in memory, one per name for the life of the process. Nothing is
                // read from or written to disk, unlike Revit, which reads the shared-parameter
                // file.
                if (!_files.TryGetValue(fileName, out var file)) _files[fileName] = file = new DefinitionFile();
                return file;
            }
        }
    }

    public class DefinitionGroups
    {
        private readonly List<DefinitionGroup> _groups = new List<DefinitionGroup>();

        public DefinitionGroup get_Item(string name) => _groups.FirstOrDefault(g => g.Name == name);

        public DefinitionGroup Create(string name)
        {
            var group = new DefinitionGroup(name);
            _groups.Add(group);
            return group;
        }
    }

    public class DefinitionGroup
    {
        internal DefinitionGroup(string name) { Name = name; }

        internal string Name { get; }
        public Definitions Definitions { get; } = new Definitions();
    }

    public class Definitions
    {
        private readonly List<Definition> _definitions = new List<Definition>();

        public Definition get_Item(string name) => _definitions.FirstOrDefault(d => d.Name == name);

        public Definition Create(string name, ParameterType type, bool visible)
        {
            // The visible flag is ignored here. In Revit it decides whether users see the
            // parameter.
            var definition = new ExternalDefinition(name, type);
            _definitions.Add(definition);
            return definition;
        }
    }

    public class CategorySet : RevitArray<Category> { }

    public abstract class ElementBinding
    {
        internal ElementBinding(CategorySet categories) { Categories = categories; }

        internal CategorySet Categories { get; }
    }

    public class TypeBinding : ElementBinding
    {
        internal TypeBinding(CategorySet categories) : base(categories) { }
    }

    public class InstanceBinding : ElementBinding
    {
        internal InstanceBinding(CategorySet categories) : base(categories) { }
    }

    /// <summary>The definitions bound to categories of a document.</summary>
    public class BindingMap
    {
        private readonly List<KeyValuePair<Definition, ElementBinding>> _bindings = new List<KeyValuePair<Definition, ElementBinding>>();

        public bool Insert(Definition definition, ElementBinding binding)
        {
            if (binding == null || _bindings.Any(b => b.Key.Name == definition.Name)) return false;
            _bindings.Add(new KeyValuePair<Definition, ElementBinding>(definition, binding));
            return true;
        }

        internal IEnumerable<Definition> For(Category category) =>
            _bindings.Where(b => b.Value.Categories.Any(c => c.Id == category.Id)).Select(b => b.Key);
    }

    public class FamilyParameter
    {
        internal FamilyParameter(Definition definition, BuiltInParameterGroup group, bool isInstance)
        {
            Definition = definition;
            Group = group;
            IsInstance = isInstance;
        }

        public Definition Definition { get; }
        internal BuiltInParameterGroup Group { get; }
        internal bool IsInstance { get; }
        internal object Value { get; set; }
    }

    public class FamilyParameterSet : RevitArray<FamilyParameter> { }

    /// <summary>The parameters of a family document and their values.</summary>
    public class FamilyManager
    {
        public FamilyParameterSet Parameters { get; } = new FamilyParameterSet();

        public FamilyParameter get_Parameter(string name) => Parameters.FirstOrDefault(p => p.Definition.Name == name);

        public FamilyParameter AddParameter(string name, BuiltInParameterGroup group, ParameterType type, bool isInstance) =>
            Add(new FamilyParameter(new ExternalDefinition(name, type), group, isInstance));

        public FamilyParameter AddParameter(ExternalDefinition definition, BuiltInParameterGroup group, bool isInstance) =>
            Add(new FamilyParameter(definition, group, isInstance));

        /// <summary>
        /// The value goes on the parameter itself, one for all types, where Revit sets it for the
        /// family's current type.
        /// </summary>
        public void Set(FamilyParameter parameter, int value) => parameter.Value = value;
        public void Set(FamilyParameter parameter, double value) => parameter.Value = value;
        public void Set(FamilyParameter parameter, string value) => parameter.Value = value;
        public void Set(FamilyParameter parameter, ElementId value) => parameter.Value = value;

        private FamilyParameter Add(FamilyParameter parameter)
        {
            Parameters.Append(parameter);
            return parameter;
        }
    }
}
