namespace Kernel.dotnet
{
    /// <summary>
    /// Ids of the kernel's texts in the REPORT_GEN translation context: the names of the user
    /// languages.
    /// </summary>
    public enum TextID
    {
        TTL_LNG_USER1 = 901,
        TTL_LNG_USER2 = 902,
        TTL_LNG_USER3 = 903,
        TTL_LNG_USER4 = 904,
        TTL_LNG_USER5 = 905,
        TTL_LNG_USER6 = 906,
        TTL_LNG_USER7 = 907,
        TTL_LNG_USER8 = 908,
        TTL_LNG_USER9 = 909,
        TTL_LNG_USER10 = 910,
        TTL_LNG_USER11 = 911,
        TTL_LNG_USER12 = 912,
        TTL_LNG_USER13 = 913,
        TTL_LNG_USER14 = 914,
        TTL_LNG_USER15 = 915,
        TTL_LNG_USER16 = 916,
        TTL_LNG_USER17 = 917,
        TTL_LNG_USER18 = 918,
        TTL_LNG_USER19 = 919,
        TTL_LNG_USER20 = 920,
        TTL_LNG_USER21 = 921,
        TTL_LNG_USER22 = 922,
        TTL_LNG_USER23 = 923,
        TTL_LNG_USER24 = 924,
        TTL_LNG_USER25 = 925,
        TTL_LNG_USER26 = 926
    }
}
