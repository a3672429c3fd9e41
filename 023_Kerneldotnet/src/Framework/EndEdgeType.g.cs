using Kernel.dotnet;

namespace Kernel.dotnet.Framework
{
	public class EndEdgeType : EndEdgePointerBase
	{
		public unsafe void Release()
		{
			HM_EndEdgeType* ptr = pointer;
			if (ptr != null)
			{
				Module1.fnt((H_ModelObjectList*)Module1.fnl(Module1.GetHMM()), (H_ModelObject*)ptr);
				pointer = null;
			}
		}
	}
}
