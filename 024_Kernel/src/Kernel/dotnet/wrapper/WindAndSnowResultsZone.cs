/*
 * Wraps one native wind and snow result zone, exposing its wind and snow values, a one-character
 * name and a flag. Each getter reads the native record through Module1 on every access, using the
 * pointer held by ZoneResultBase.
 */
#pragma warning disable 1591
using System.Security;
using System.Security.Cryptography;
using System.Security.Permissions;
using Translator;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 834, DefaultLabel = "Wind And Snow Results Zone")]
    public class WindAndSnowResultsZone : Kernel.dotnet.ZoneResultBase
    {
        public unsafe WindAndSnowResultsZone(H_WindAndSnowResultsZone* t) : base(t)
        {
        }

        [ContextProperty(TranslateID = 835, DefaultLabel = "Wind")]
        public double Wind
        {
            get
            {
                unsafe
                {
                    return Module1.tzz(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 836, DefaultLabel = "Snow")]
        public double Snow
        {
            get
            {
                unsafe
                {
                    return Module1.tzy(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 52, DefaultLabel = "Name")]
        public string Name
        {
            get
            {
                unsafe
                {
                    // The native name is a single character, such as the zone letter.
                    sbyte value = Module1.uaa(pointer);
                    // Casting a signed byte to char sign-extends it, so -1 yields U+FFFF instead
                    // of U+00FF. A zero byte still gives a one-character string, not an empty one.
                    return ((char)value).ToString();
                }
            }
        }

        [ContextProperty(TranslateID = 837, DefaultLabel = "Is Wind And Snow")]
        public bool IsSnowAndWind
        {
            get
            {
                unsafe
                {
                    // The native flag is passed through unchanged and read again on every access.
                    return Module1.tzx(pointer);
                }
            }
        }
    }
}
