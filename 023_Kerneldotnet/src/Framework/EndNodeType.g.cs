using Kernel.dotnet;

namespace Kernel.dotnet.Framework
{
	public class EndNodeType : EndNodePointerBase
	{
		public unsafe void Release()
		{
			HM_EndNodeType* ptr = pointer;
			if (ptr != null)
			{
				Module1.fnt((H_ModelObjectList*)Module1.fri(Module1.GetHMM()), (H_ModelObject*)ptr);
				pointer = null;
			}
		}
	}
}
