/*
 * Wraps a native section result that holds maximum IX, IY, WX and WY values together with a type
 * tag. Each property reads the native record through Module1 on every access, using the pointer
 * held by SectionResultBase, and nothing is stored on the managed side.
 */
#pragma warning disable 1591
using System;
using System.Security;
using System.Security.Cryptography;
using System.Security.Permissions;
using Translator;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 594, DefaultLabel = "Section Min Max Values")]
    public class SectionMinMaxValues : Kernel.dotnet.SectionResultBase
    {
        public unsafe SectionMinMaxValues(H_SectionMinMaxValues* t) : base(t)
        {
        }

        [ContextProperty(TranslateID = 51, DefaultLabel = "Type")]
        public SectionMinMaxValuesType Type
        {
            get
            {
                unsafe
                {
                    // An enum cast never validates its value, so an integer that has no named
                    // SectionMinMaxValuesType member still comes back as that raw number.
                    return (SectionMinMaxValuesType) Module1.tsy(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 595, DefaultLabel = "Max IX")]
        public double MaxIX
        {
            get
            {
                unsafe
                {
                    // The four maxima are returned as the native doubles, without rounding or unit
                    // conversion.
                    return Module1.tsx(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 596, DefaultLabel = "Max IY")]
        public double MaxIY
        {
            get
            {
                unsafe
                {
                    return Module1.tsw(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 597, DefaultLabel = "Max WX")]
        public double MaxWX
        {
            get
            {
                unsafe
                {
                    return Module1.tsv(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 598, DefaultLabel = "Max WY")]
        public double MaxWY
        {
            get
            {
                unsafe
                {
                    return Module1.tsu(pointer);
                }
            }
        }
    }
}
