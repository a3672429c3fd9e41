/*
 * Collects host types, objects and assemblies under names and returns each kind as a dictionary
 * keyed by that name. AddHostAssembly takes any number of assembly strings, and
 * EnableModuleCaching is a read-only flag.
 */
using System;
using System.Collections.Generic;

namespace Welnevan.ProductModeling.Scripting
{
    public interface IScriptEnvironment : IKnowsLibrary
    {
        bool EnableModuleCaching { get;  }

        void AddHostType(string name, Type hostType);

        void AddHostObject(string name, object hostObject);

        void AddHostAssembly(string name, params string[] assemblies);

        IDictionary<string, Type> GetHostTypeDictionary();
        IDictionary<string, object> GetHostObjectDictionary();
        IDictionary<string, string[]> GetHostAssemblyDictionary();
    }
}
