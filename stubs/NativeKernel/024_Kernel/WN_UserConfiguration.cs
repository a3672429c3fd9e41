// Native-kernel stand-in (not the project's code): the native functions that the 024 wrappers
// call through WN_UserConfiguration, with the signatures of their call sites. They keep what the wrappers
// set, hand out zeroed native memory and return empty values otherwise (see NativeHeap).
using System;
using System.Collections.Generic;

internal static unsafe partial class WN_UserConfiguration
{
    internal static void* GetCurrency(HP_UserConfiguration* a0)
    {
        return NativeHeap.Member(a0, "GetCurrency", 64);
    }

    internal static void* GetSelectedUser(HP_UserConfiguration* a0)
    {
        return NativeHeap.Member(a0, "GetSelectedUser", 64);
    }

    internal static char* GetSelectedUserAbbreviation(HP_UserConfiguration* a0)
    {
        return null;
    }

    internal static NativeDbId* GetSelectedUserAddressID(void* a0)
    {
        return NativeHeap.Member<NativeDbId>(a0, "GetSelectedUserAddressID");
    }

    internal static char* GetSelectedUserName(HP_UserConfiguration* a0)
    {
        return null;
    }

    internal static void* GetSettings(HP_UserConfiguration* a0)
    {
        return NativeHeap.Member(a0, "GetSettings", 64);
    }

    internal static void* GetUserValorisation(void* a0)
    {
        return NativeHeap.Member(a0, "GetUserValorisation", 64);
    }
}
