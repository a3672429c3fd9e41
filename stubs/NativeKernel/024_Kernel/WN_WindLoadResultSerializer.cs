// Native-kernel stand-in (not the project's code): the native functions that the 024 wrappers
// call through WN_WindLoadResultSerializer, with the signatures of their call sites. They keep what the wrappers
// set, hand out zeroed native memory and return empty values otherwise (see NativeHeap).
using System;
using System.Collections.Generic;

internal static unsafe partial class WN_WindLoadResultSerializer
{
    internal static void Destroy(WindLoad.H_WindLoadResultSerializer* a0)
    {
        NativeHeap.Destroy(a0);
    }

    internal static double GetB(WindLoad.H_WindLoadResultSerializer* a0)
    {
        return default;
    }

    internal static Kernel.dotnet.wrapper.Country GetCountry(WindLoad.H_WindLoadResultSerializer* a0)
    {
        return default;
    }

    internal static WindLoad.E_CPE_TYPE GetCpeType(WindLoad.H_WindLoadResultSerializer* a0)
    {
        return default;
    }

    internal static Kernel.dotnet.wrapper.CPIType GetCpiType(WindLoad.H_WindLoadResultSerializer* a0)
    {
        return default;
    }

    internal static double* GetGrAltitude(WindLoad.H_WindLoadResultSerializer* a0)
    {
        return NativeHeap.Member<double>(a0, "GetGrAltitude");
    }

    internal static double GetH(WindLoad.H_WindLoadResultSerializer* a0)
    {
        return default;
    }

    internal static WindLoad.H_WindLoadZoneResult* GetH_WindResultZone(WindLoad.H_WindLoadResultSerializer* a0, WindLoad.E_Type_Record a1, WindLoad.E_ELEVATION_NAME a2, int a3)
    {
        return NativeHeap.Member<WindLoad.H_WindLoadZoneResult>(a0, "GetH_WindResultZone/" + a1 + "/" + a2 + "/" + a3);
    }

    internal static double GetL1(WindLoad.H_WindLoadResultSerializer* a0)
    {
        return default;
    }

    internal static bool GetManualEntry(WindLoad.H_WindLoadResultSerializer* a0)
    {
        return default;
    }

    internal static int GetNbreZoneResult(WindLoad.H_WindLoadResultSerializer* a0, WindLoad.E_Type_Record a1)
    {
        return default;
    }

    internal static int GetTerrain(WindLoad.H_WindLoadResultSerializer* a0)
    {
        return default;
    }
}
