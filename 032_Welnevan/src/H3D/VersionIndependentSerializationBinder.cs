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
    /// type is looked up in the loaded assembly of that name, else by Type.GetType.
    /// </summary>
    public class VersionIndependentSerializationBinder : SerializationBinder
    {
        private static readonly Regex AssemblyDetails = new Regex(@",\s*(Version|Culture|PublicKeyToken)=[^,\]]*");

        public override Type BindToType(string assemblyName, string typeName)
        {
            string simpleAssemblyName = new AssemblyName(assemblyName).Name;
            string plainTypeName = AssemblyDetails.Replace(typeName, string.Empty);
            var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == simpleAssemblyName);
            Type type = assembly?.GetType(plainTypeName);
            return type ?? Type.GetType(plainTypeName + ", " + simpleAssemblyName);
        }
    }
}
