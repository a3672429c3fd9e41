/*
 * Discovers weaving jobs by creating, through each type's public parameterless constructor, an
 * instance of every exported type in the assembly that is assignable to IWeavingJob.
 */
using Welnevan.CodeGen.Abstractions.AOP;
using System;
using System.Linq;
using System.Reflection;

namespace Welnevan.CodeGen.Abstractions
{
    public static partial class CodegenCommonExtensions
    {
        public static IWeavingJob[] FindAllWeavingJobs(Assembly assembly)
        {
            return assembly
                .GetExportedTypes()
                .Where(t => typeof(IWeavingJob).IsAssignableFrom(t))
                .Select(Activator.CreateInstance)
                .Cast<IWeavingJob>()
                .ToArray();
        }
    }
}
