using Kernel.dotnet;

namespace Kernel.dotnet.Framework
{
	public class EndInfillType : EndInfillPointerBase
	{
		public unsafe void Release()
		{
			HM_EndInfillType* ptr = pointer;
			if (ptr != null)
			{
				Module1.fnt((H_ModelObjectList*)Module1.flm(Module1.GetHMM()), (H_ModelObject*)ptr);
				pointer = null;
			}
		}
	}
}
