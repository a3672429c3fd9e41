/*
 * Exposes a static support's type and its X, Y and Z coordinates, each read from native code on
 * every access.
 */
using System;

namespace Kernel.dotnet.wrapper
{
    [Kernel.dotnet.ContextClass(TranslateID = 729, DefaultLabel = "Static Support")]
    public unsafe partial class StaticSupport : Kernel.dotnet.NativeSupport
    {
        public unsafe StaticSupport(H_StaticSupport* t) : base(t)
        {
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 51, DefaultLabel = "Type")]
        public StaticSupportType Type
        {
            get
            {
                // The native value is cast straight to StaticSupportType, so both enums need
                // matching numeric values. An unmatched value still casts without error.
                return ((StaticSupportType)Module1.txi(pointer));
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 28, DefaultLabel = "X")]
        public double X
        {
            get
            {
                // Coordinates are returned as read, with no scaling.
                return Module1.txf(pointer);
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 730, DefaultLabel = "Y")]
        public double Y
        {
            get
            {
                return Module1.txg(pointer);
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 731, DefaultLabel = "Z")]
        public double Z
        {
            get
            {
                return Module1.txh(pointer);
            }
        }
    }
}
