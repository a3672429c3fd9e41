// Native-kernel stand-in (not the project's code): the native functions that the 024 wrapper
// classes call by their bare names, as members of each class, with the signatures of their
// call sites. They keep what the wrappers set and return empty values otherwise (see NativeHeap).
using System;
using System.Collections.Generic;

namespace Kernel.dotnet
{
    unsafe partial class MachineBase
    {
        private static void H_Machine_Release(H_Machine* a0)
        {
        }
    }
}

namespace Kernel.dotnet
{
    unsafe partial class NeedBase
    {
        private static void H_Need_Release(H_Need* a0)
        {
        }
    }
}

namespace Kernel.dotnet
{
    unsafe partial class VelranexVersionBase
    {
        private static void H_VelranexVersion_Release(H_VelranexVersion* a0)
        {
        }
    }
}

namespace Kernel.dotnet.wrapper
{
    unsafe partial class LengthPart
    {
        private static double H_LengthPart_ComputeLength(H_LengthPart* a0, bool a1, bool a2)
        {
            return default;
        }

        private static double H_LengthPart_Property104(H_LengthPart* a0)
        {
            return default;
        }

        private static void* H_LengthPart_Property23(H_LengthPart* a0)
        {
            return NativeHeap.Member(a0, "H_LengthPart_Property23", 64);
        }

        private static int H_LengthPart_Property26(void* a0)
        {
            return default;
        }

        private static int H_LengthPart_Property28(H_LengthPart* a0)
        {
            return default;
        }

        private static bool H_LengthPart_Property29(H_LengthPart* a0)
        {
            return default;
        }

        private static double H_LengthPart_Property3(H_LengthPart* a0)
        {
            return default;
        }

        private static Kernel.dotnet.wrapper.MaterialType H_LengthPart_Property33(void* a0)
        {
            return default;
        }

        private static double H_LengthPart_Property34(H_LengthPart* a0)
        {
            return default;
        }

        private static Kernel.dotnet.wrapper.ConstructionDisplayGroup H_LengthPart_Property35(void* a0)
        {
            return default;
        }

        private static double H_LengthPart_Property36(H_LengthPart* a0)
        {
            return default;
        }

        private static int H_LengthPart_Property37(void* a0)
        {
            return default;
        }

        private static Kernel.dotnet.wrapper.PartListGroup H_LengthPart_Property38(void* a0)
        {
            return default;
        }

        private static double H_LengthPart_Property4(H_LengthPart* a0)
        {
            return default;
        }

        private static int H_LengthPart_Property44(H_LengthPart* a0)
        {
            return default;
        }

        private static H_EndInformation* H_LengthPart_Property9(H_LengthPart* a0, NodeIndex a1)
        {
            return NativeHeap.Member<H_EndInformation>(a0, "H_LengthPart_Property9/" + a1);
        }

        private static int H_Part_Property103(H_Part* a0)
        {
            return default;
        }
    }
}

namespace Kernel.dotnet.wrapper
{
    unsafe partial class License
    {
        private static bool H_License_Property1(void* a0)
        {
            return default;
        }

        private static bool H_License_Property2(void* a0)
        {
            return default;
        }

        private static bool H_License_Property6(void* a0)
        {
            return default;
        }

        private static int H_License_Property7(void* a0)
        {
            return default;
        }

        private static void* H_LicenseManager_GetCurrentLicense(void* a0)
        {
            return NativeHeap.Member(a0, "H_LicenseManager_GetCurrentLicense", 64);
        }

        private static void* H_LicenseManager_GetInstance()
        {
            return NativeHeap.Single("H_LicenseManager_GetInstance", 64);
        }
    }
}

namespace Kernel.dotnet.wrapper
{
    unsafe partial class LimitChannelDisplacement
    {
        private static int H_LimitChannelDisplacement_Property1(H_LimitChannelDisplacement* a0)
        {
            return default;
        }

        private static Kernel.dotnet.wrapper.LimitChannelDisplacementType H_LimitChannelDisplacement_Property2(H_LimitChannelDisplacement* a0)
        {
            return default;
        }

        private static double H_LimitChannelDisplacement_Property3(H_LimitChannelDisplacement* a0)
        {
            return default;
        }

        private static int H_LimitChannelDisplacement_Property4(H_LimitChannelDisplacement* a0)
        {
            return default;
        }
    }
}

namespace Kernel.dotnet.wrapper
{
    unsafe partial class Machine
    {
        private static double H_Machine_Property12(H_Machine* a0)
        {
            return default;
        }

        private static bool H_Machine_Property13(H_Machine* a0)
        {
            return default;
        }

        private static bool H_Machine_Property15(H_Machine* a0)
        {
            return default;
        }

        private static Kernel.dotnet.wrapper.MachineType H_Machine_Property3(H_Machine* a0)
        {
            return default;
        }

        private static int H_MachineRanking_Property42(H_MachineRankingElement* a0)
        {
            return default;
        }

        private static int H_MachineRanking_Property43(H_MachineRankingElement* a0)
        {
            return default;
        }

        private static bool H_MachineRanking_Property73(H_MachineRankingElement* a0)
        {
            return default;
        }

        private static bool H_MachineRanking_Property74(H_MachineRankingElement* a0)
        {
            return default;
        }

        private static bool H_MachineRanking_Property75(H_MachineRankingElement* a0)
        {
            return default;
        }

        private static bool H_MachineRanking_Property76(H_MachineRankingElement* a0)
        {
            return default;
        }

        private static bool H_MachineRanking_Property77(H_MachineRankingElement* a0)
        {
            return default;
        }

        private static bool H_MachineRanking_Property78(H_MachineRankingElement* a0)
        {
            return default;
        }

        private static bool H_MachineRanking_Property79(H_MachineRankingElement* a0)
        {
            return default;
        }
    }
}

namespace Kernel.dotnet.wrapper
{
    unsafe partial class Need
    {
        private static void* H_Need_GetInstance()
        {
            return NativeHeap.Single("H_Need_GetInstance", 64);
        }

        private static double H_Need_Property29(void* a0)
        {
            return default;
        }

        private static double H_Need_Property30(void* a0)
        {
            return default;
        }

        private static int H_Need_Property33(void* a0)
        {
            return default;
        }

        private static int H_Need_Property34(void* a0)
        {
            return default;
        }

        private static double H_Need_Property39(void* a0)
        {
            return default;
        }
    }
}

namespace Kernel.dotnet.wrapper
{
    unsafe partial class OrderArticle
    {
        private static void* H_OrderArticle_Property1(H_OrderArticle* a0)
        {
            return NativeHeap.Member(a0, "H_OrderArticle_Property1", 64);
        }

        private static void* H_OrderArticle_Property2(H_OrderArticle* a0)
        {
            return NativeHeap.Member(a0, "H_OrderArticle_Property2", 64);
        }

        private static int H_OrderArticle_Property4(H_OrderArticle* a0)
        {
            return default;
        }
    }
}

namespace Kernel.dotnet.wrapper
{
    unsafe partial class OrderOrigin
    {
        private static int H_OrderOriginEntity_Property1(H_OrderOriginEntity* a0)
        {
            return default;
        }

        private static int H_OrderOriginEntity_Property2(H_OrderOriginEntity* a0)
        {
            return default;
        }
    }
}
