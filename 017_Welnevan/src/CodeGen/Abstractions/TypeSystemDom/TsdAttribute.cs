using System.Reflection;

namespace Welnevan.CodeGen.Abstractions.TypeSystemDom
{
    /// <summary>
    /// An attribute as it is written on a member or type.
    /// </summary>
    public class TsdAttribute
    {
        private readonly CustomAttributeData _data;

        public TsdAttribute(CustomAttributeData data)
        {
            _data = data;
        }

        public string Name => _data.AttributeType.Name;

        /// <summary>
        /// The attribute object built from its constructor arguments and named arguments.
        /// </summary>
        public object ToAttributeInstance()
        {
            object[] arguments = new object[_data.ConstructorArguments.Count];
            for (int i = 0; i < arguments.Length; i++)
                arguments[i] = _data.ConstructorArguments[i].Value;
            object instance = _data.Constructor.Invoke(arguments);
            foreach (CustomAttributeNamedArgument named in _data.NamedArguments)
            {
                if (named.IsField)
                    ((FieldInfo)named.MemberInfo).SetValue(instance, named.TypedValue.Value);
                else
                    ((PropertyInfo)named.MemberInfo).SetValue(instance, named.TypedValue.Value);
            }
            return instance;
        }
    }
}
