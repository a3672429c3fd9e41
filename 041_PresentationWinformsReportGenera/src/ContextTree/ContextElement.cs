using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Kernel.dotnet;

namespace Presentation.Winforms.ReportGenerator.ContextTree
{
    /// <summary>
    /// An element of the context tree: what a report can show, read from the report objects'
    /// [ContextClass]/[ContextProperty] attributes. The root is an entry point; under an object
    /// come its context properties, a list's items' properties, an enumeration's values.
    /// </summary>
    public abstract class ContextElement
    {
        public string Name { get; }
        public Type Type { get; }
        public int TranslateID { get; }
        public string DefaultLabel { get; }
        public ContextElement Parent { get; }
        private List<ContextElement> _children;

        public List<ContextElement> Children
        {
            get { return _children ?? (_children = readChildren()); }
        }

        protected ContextElement(string name, Type type, int translateID, string defaultLabel, ContextElement parent)
        {
            Name = name;
            Type = type;
            TranslateID = translateID;
            DefaultLabel = defaultLabel;
            Parent = parent;
        }

        /// <summary>
        /// The path of names from the entry point, as context fields read it: "Job.CustomerAddress".
        /// </summary>
        public string GetFullNamePath()
        {
            return Parent == null ? Name : Parent.GetFullNamePath() + "." + Name;
        }

        /// <summary>
        /// The types along the path, by their names.
        /// </summary>
        public string GetFullTypePath()
        {
            return Parent == null ? Type.Name : Parent.GetFullTypePath() + "." + Type.Name;
        }

        /// <summary>
        /// The element as script code names it.
        /// </summary>
        public virtual string GetTextName()
        {
            return GetFullNamePath();
        }

        /// <summary>
        /// The id of the element's label in the CONTEXT_RG translations.
        /// </summary>
        public int GetTranslation()
        {
            return TranslateID;
        }

        /// <summary>
        /// The tree of an entry point; the elements under an element are read when first asked
        /// for, since the report objects refer to each other.
        /// </summary>
        public static ContextElementClass CreateEntryPoint(Type type)
        {
            ContextClass attribute = ContextClass.CreateFrom(type);
            return new ContextElementClass(type.Name, type, attribute?.TranslateID ?? 0, attribute?.DefaultLabel ?? type.Name, null);
        }

        /// <summary>
        /// The type whose context properties are under the element.
        /// </summary>
        protected virtual Type ChildrenType => Type;

        private List<ContextElement> readChildren()
        {
            List<ContextElement> children = new List<ContextElement>();
            if (Type.IsEnum)
            {
                if (!(this is ContextElementEnumVariable))
                    foreach (string value in Enum.GetNames(Type))
                        children.Add(new ContextElementEnumVariable(value, Type, 0, value, this));
                return children;
            }
            foreach (PropertyInfo property in ChildrenType.GetProperties())
            {
                ContextProperty attribute = ContextProperty.CreateFrom(property);
                if (attribute == null)
                    continue;
                Type propertyType = property.PropertyType;
                Type item = propertyType != typeof(string) && typeof(IEnumerable).IsAssignableFrom(propertyType) && propertyType.IsGenericType ? propertyType.GetGenericArguments()[0] : null;
                if (item != null)
                    children.Add(new ContextElementList(property.Name, propertyType, item, attribute.TranslateID, attribute.DefaultLabel, this));
                else if (!propertyType.IsEnum && ContextClass.CreateFrom(propertyType) != null)
                    children.Add(new ContextElementClass(property.Name, propertyType, attribute.TranslateID, attribute.DefaultLabel, this));
                else
                    children.Add(new ContextElementVariable(property.Name, propertyType, attribute.TranslateID, attribute.DefaultLabel, this));
            }
            return children;
        }
    }

    /// <summary>
    /// An object of the report model.
    /// </summary>
    public class ContextElementClass : ContextElement
    {
        public ContextElementClass(string name, Type type, int translateID, string defaultLabel, ContextElement parent)
            : base(name, type, translateID, defaultLabel, parent)
        {
        }
    }

    /// <summary>
    /// A list of objects: a table or text frame repeats its content for each; the properties
    /// under it are those of the items.
    /// </summary>
    public class ContextElementList : ContextElement
    {
        public Type ItemType { get; }

        public ContextElementList(string name, Type type, Type itemType, int translateID, string defaultLabel, ContextElement parent)
            : base(name, type, translateID, defaultLabel, parent)
        {
            ItemType = itemType;
        }

        protected override Type ChildrenType => ItemType;
    }

    /// <summary>
    /// A value a field can show.
    /// </summary>
    public class ContextElementVariable : ContextElement
    {
        public ContextElementVariable(string name, Type type, int translateID, string defaultLabel, ContextElement parent)
            : base(name, type, translateID, defaultLabel, parent)
        {
        }
    }

    /// <summary>
    /// A value of an enumeration, under the variable of that enumeration; script code names it
    /// with its type.
    /// </summary>
    public class ContextElementEnumVariable : ContextElementVariable
    {
        public ContextElementEnumVariable(string name, Type type, int translateID, string defaultLabel, ContextElement parent)
            : base(name, type, translateID, defaultLabel, parent)
        {
        }

        public override string GetTextName()
        {
            return Type.FullName + "." + Name;
        }
    }
}
