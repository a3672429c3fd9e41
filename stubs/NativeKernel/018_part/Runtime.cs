// Native-kernel stand-in (stubs/NativeKernel/018_part, not the project's code): the C++/CLI runtime types and the
// poly2tri types that module 018 names.
using System;

/// <summary>How far the native start-up of the module got.</summary>
internal enum __enative_startup_state
{
    __uninitialized,
    __initializing,
    __initialized
}

/// <summary>The type whose module the C++/CLI glue resolves method tokens in.</summary>
internal class ThisModule
{
}

/// <summary>Runs the registered handlers when the application domain unloads.</summary>
internal static class ModuleUninitializer
{
    internal static class _ModuleUninitializer
    {
        internal static void AddHandler(EventHandler handler)
        {
            AppDomain.CurrentDomain.DomainUnload += handler;
        }
    }
}

/// <summary>The C++ module failed to load.</summary>
internal class ModuleLoadException : Exception
{
    internal ModuleLoadException(string message) : base(message)
    {
    }

    internal ModuleLoadException(string message, Exception innerException) : base(message, innerException)
    {
    }
}

/// <summary>A failure while handling the failure to load the C++ module.</summary>
internal class ModuleLoadExceptionHandlerException : ModuleLoadException
{
    internal ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
    {
        NestedException = nestedException;
    }

    internal Exception NestedException { get; }
}

/// <summary>The turn of three points.</summary>
internal enum Orientation
{
    CW,
    CCW,
    COLLINEAR
}

namespace Poly2Tri
{
    /// <summary>A point set that the sweep cannot triangulate.</summary>
    internal class UnsupportedTriangulationCaseException : Exception
    {
    }
}
