using Kernel.dotnet;

namespace Kernel.dotnet
{
	public class EndNodePointerBase
	{
		protected unsafe HM_EndNodeType* pointer;

		public unsafe virtual HM_EndNodeType* ToPointer()
		{
			return pointer;
		}

		public unsafe virtual bool PointersAreEquals(EndNodePointerBase another)
		{
			return pointer == another.ToPointer();
		}

		public unsafe EndNodePointerBase(HM_EndNodeType* t)
		{
			pointer = t;
		}

		public unsafe EndNodePointerBase()
		{
			pointer = null;
		}
	}
}
