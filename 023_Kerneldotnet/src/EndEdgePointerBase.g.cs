using Kernel.dotnet;

namespace Kernel.dotnet
{
	public class EndEdgePointerBase
	{
		protected unsafe HM_EndEdgeType* pointer;

		public unsafe virtual HM_EndEdgeType* ToPointer()
		{
			return pointer;
		}

		public unsafe virtual bool PointersAreEquals(EndEdgePointerBase another)
		{
			return pointer == another.ToPointer();
		}

		public unsafe EndEdgePointerBase(HM_EndEdgeType* t)
		{
			pointer = t;
		}

		public unsafe EndEdgePointerBase()
		{
			pointer = null;
		}
	}
}
