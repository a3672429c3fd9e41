/*
 * Wraps a native static load and reports its kind through the shared static-item type tag.
 * CreateFromHStaticLoad uses the same tag to build a line-load or point-load subclass.
 */
using System;

namespace Kernel.dotnet.wrapper
{
    [Kernel.dotnet.ContextClass(TranslateID = 676, DefaultLabel = "Static Load")]
    public unsafe partial class StaticLoad : Kernel.dotnet.NativeStaticLoad
    {
        public unsafe StaticLoad(H_StaticLoad* t) : base(t)
        {
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 51, DefaultLabel = "Type")]
        public StaticLoadType Type
        {
            get
            {
                // The load pointer is cast to H_StaticItem* because that is the handle type tux
                // takes.
                return (StaticLoadType)Module1.tux((H_StaticItem*)this.pointer);
            }
        }

        public static unsafe StaticLoad CreateFromHStaticLoad(H_StaticLoad* p)
        {
            switch (Module1.tux((H_StaticItem*)p))
            {
                case
                    E_StaticTypes.STATIC_LOAD_LINE:
                    return new StaticLoadLine((H_StaticLineLoad*)p);
                case
                    E_StaticTypes.STATIC_LOAD_POINT:
                    return new StaticLoadPoint((H_StaticPointLoad*)p);
            }

            // Any other tag gives null, so callers must check the result.
            return null;
        }
    }
}
