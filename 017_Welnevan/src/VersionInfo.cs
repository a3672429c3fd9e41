using System.Reflection;

[assembly: AssemblyVersion("42.42.42.42")]
[assembly: AssemblyFileVersion("42.42.42.42")]
