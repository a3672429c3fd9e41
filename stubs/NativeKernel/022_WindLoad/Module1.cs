// Native-kernel stand-in (not the project's code): the native functions that 022's wind-load
// control calls through Module1. The module-provider factory makes the provider of the chosen
// country, and the view factory hands back that country's managed settings view.
using WindLoad;
using velranex_cpp_wrapper_generated_exports;
using velranex_cpp_wrapper_generated_types;

internal static unsafe class Module1
{
    internal static void* @new(ulong size)
    {
        return NativeHeap.Alloc(size);
    }

    internal static void delete(void* p)
    {
        NativeHeap.Free(p);
    }

    internal static void delete(void* p, ulong size)
    {
        NativeHeap.Free(p);
    }

    /// <summary>The module provider of the country (8 bytes, holding the country).</summary>
    internal static H_IModuleProvider* adc(H_ModuleProviderFactory* factory, WindLoadCountry country)
    {
        H_IModuleProvider* provider = (H_IModuleProvider*)NativeHeap.Alloc(8UL);
        provider->Country = country;
        return provider;
    }

    /// <summary>
    /// The settings view of the provider's country: France, Germany (DIN) and Germany (EC) have
    /// their own views; for the other countries the plain view, whose settings live in the
    /// module, is shown.
    /// </summary>
    internal static HN_IView uv(HN_ViewProviderFactory* factory, H_IModuleProvider* provider)
    {
        switch (provider->Country)
        {
            case WindLoadCountry.FrankoF:
                return new DLG_FrancePropertiesView();
            case WindLoadCountry.GermanDIN:
                return new DLG_GermanPropertiesView();
            case WindLoadCountry.AllemagneEC:
                return new H_GermanECPropertiesView();
            default:
                return new HN_IView();
        }
    }

    /// <summary>
    /// The wind and snow loads of the settings. The country modules that work them out are
    /// native code that is not here: the result holds no loads.
    /// </summary>
    internal static string ModuleProvider_Calculate(H_IModuleProvider* provider, string settings)
    {
        return string.Empty;
    }

    /// <summary>
    /// The factor of a snow zone's normative load for the kind of construction. The country
    /// modules that know it are native code that is not here: there is none (NaN).
    /// </summary>
    internal static double ModuleProvider_SnowFactor(H_IModuleProvider* provider, int snowZone, DisplayType displayType)
    {
        return double.NaN;
    }
}
