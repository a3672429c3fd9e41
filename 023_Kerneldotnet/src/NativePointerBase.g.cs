using Kernel.dotnet;

namespace Kernel.dotnet
{
	public class NativePointerBase
	{
		protected unsafe H_FrameworkTypeReference* pointer;

		public unsafe virtual H_FrameworkTypeReference* ToPointer()
		{
			return pointer;
		}

		public unsafe virtual bool PointersAreEquals(NativePointerBase another)
		{
			return pointer == another.ToPointer();
		}

		public unsafe NativePointerBase()
		{
			pointer = null;
		}
	}
}
