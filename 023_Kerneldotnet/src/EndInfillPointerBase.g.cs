using Kernel.dotnet;

namespace Kernel.dotnet
{
	public class EndInfillPointerBase
	{
		protected unsafe HM_EndInfillType* pointer;

		public unsafe virtual HM_EndInfillType* ToPointer()
		{
			return pointer;
		}

		public unsafe virtual bool PointersAreEquals(EndInfillPointerBase another)
		{
			return pointer == another.ToPointer();
		}

		public unsafe EndInfillPointerBase(HM_EndInfillType* t)
		{
			pointer = t;
		}

		public unsafe EndInfillPointerBase()
		{
			pointer = null;
		}

		public virtual void Release()
		{
		}
	}
}
