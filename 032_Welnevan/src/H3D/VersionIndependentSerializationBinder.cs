using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace Welnevan.H3D
{
    /// <summary>
    /// Resolves the types of a binary-formatted stream by assembly and type name alone, so that
    /// files written by other versions of the assemblies still load. The version, culture and key
    /// of the stream's assembly names, also those inside generic arguments, are dropped and the
    /// type is looked up in the loaded assembly of that name, else by Type.GetType. Only the types
    /// such a file holds are admitted: the project's own (Welnevan) types, their arrays and the plain
    /// primitives and strings; any other type named in the stream is refused.
    /// </summary>
    public class VersionIndependentSerializationBinder : SerializationBinder
    {
        private static readonly Regex AssemblyDetails = new Regex(@",\s*(Version|Culture|PublicKeyToken)=[^,\]]*");
        private static readonly Regex OwnAssembly = new Regex(@"^Welnevan(\.|$)");

        public override Type BindToType(string assemblyName, string typeName)
        {
            string simpleAssemblyName = new AssemblyName(assemblyName).Name;
            string plainTypeName = AssemblyDetails.Replace(typeName, string.Empty);
            var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == simpleAssemblyName);
            Type type = assembly?.GetType(plainTypeName);
            type = type ?? Type.GetType(plainTypeName + ", " + simpleAssemblyName);
            if (type == null || !IsAdmitted(type))
                throw new SerializationException("The type " + typeName + " of " + assemblyName + " is not one that these files hold.");
            return type;
        }

        private static bool IsAdmitted(Type type)
        {
            if (type.HasElementType)
                return IsAdmitted(type.GetElementType());
            return (type.IsPrimitive || type == typeof(string) || OwnAssembly.IsMatch(type.Assembly.GetName().Name))
                && type.GetGenericArguments().All(IsAdmitted);
        }
    }
}
