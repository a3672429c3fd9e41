using Kernel.dotnet;

namespace Kernel.dotnet
{
	public class H_ErrorPtr : ErrorPointerBase
	{
		public unsafe H_ErrorPtr(H_Error* t) : base(t)
		{
		}

		/// <summary>
		/// The errors appended until the matching PopId are about the object with this id.
		/// </summary>
		public unsafe virtual void PushId(ObjectId id)
		{
			Module1.Error_PushId(pointer, id);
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
