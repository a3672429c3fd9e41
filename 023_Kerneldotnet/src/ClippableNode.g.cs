using System;

using Welnevan.Serialization.Attributes;
using Kernel.dotnet;

namespace Kernel.dotnet
{
	public class ClippableNode : NativePointerBase, IClippable
	{
		public unsafe virtual int Write(IH_MemoryWriter* mem)
		{
			Module1.dln(mem, ToPointer(), 0L);
			return 1;
		}

		public unsafe virtual int Read(IH_MemoryReader* mem)
		{
			Module1.dlm(mem, ToPointer());
			return 1;
		}

		public virtual string GetTypeName()
		{
			throw new Exception("An error occured in the application");
		}

		public unsafe virtual int BufferSize()
		{
			return (int)Module1.fko((H_MemoryItem*)ToPointer());
		}

		public virtual int CountItemsCopy()
		{
			return 1;
		}

		public virtual void InitElement()
		{
		}
	}
}
