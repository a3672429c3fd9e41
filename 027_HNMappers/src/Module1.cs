/*
 * Keeps a managed string array reachable from a native fe struct whose first 8 bytes hold a
 * GCHandle. The one-argument new_fe_ArrayRefAndCount must create the handle before the array is
 * set or read, and delete_fe_ArrayRefAndCount frees it and zeroes the slot.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Diagnostics;

using HMerge.Base;
using HN_Mappers;

internal unsafe partial class Module1
{
    [System.Security.SecuritySafeCritical]
    internal static unsafe string [] __ArrayAddress(fe* @this)
    {
      IntPtr handleValue = new IntPtr(*(long*) @this);
      GCHandle gcHandle = (GCHandle) handleValue;
      return (string[]) gcHandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe fe* new_fe_ArrayRefAndCount(fe* @this, string [] a)
    {
      IntPtr handleValue = new IntPtr(*(long*) @this);
      GCHandle gcHandle = (GCHandle) handleValue;
      gcHandle.Target = a;
      return @this;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void delete_fe_ArrayRefAndCount(fe* @this)
    {
      IntPtr handleValue = new IntPtr(*(long*) @this);
      GCHandle gcHandle = (GCHandle) handleValue;
      gcHandle.Free();
      *(long*) @this = 0L;
    }

    [DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe fe* new_fe_ArrayRefAndCount(fe* @this)
    {
      // A normal handle with a null target is allocated up front, so later calls only swap its
      // Target.
      IntPtr handleValue = (IntPtr) GCHandle.Alloc(null);
      *(long*) @this = handleValue.ToInt64();
      return @this;
    }

}
