/*
 * Release passes the native pointer to Module1.fnt together with a list pointer obtained from
 * Module1.flm, then nulls the pointer, so a second call does nothing.
 */
using Welnevan.SerializationBase;
using Welnevan.Serialization.Attributes;

namespace Kernel.dotnet.Framework
{
    public class EndCompositionType : EndInfillPointerBase
    {
        public override unsafe void Release()
        {
            HM_EndInfillType* ptr = (HM_EndInfillType*)base.pointer;
            if (ptr != null)
            {
                Module1.fnt((H_ModelObjectList*)Module1.flm(Module1.GetHMM()), (H_ModelObject*)ptr);
                this.pointer = null;
            }
        }
    }
}
