using Kernel.dotnet;

namespace Kernel.dotnet
{
	public class H_ErrorPtr : ErrorPointerBase
	{
		public unsafe H_ErrorPtr(H_Error* t) : base(t)
		{
		}

		public unsafe virtual void PopId()
		{
			Module1.fwl(pointer);
		}

		public unsafe void Merge(H_ErrorPtr e)
		{
			Module1.gpr(pointer, e.pointer);
		}
	}
}
