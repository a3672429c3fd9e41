using Kernel.dotnet;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Kernel.dotnet
{
	[Serializable]
	public partial class ClipboardBuffer
	{
		public byte[] data;

		public ClipboardBuffer(List<IClippable> clipables)
		{
			data = ListToByte(clipables);
		}

		public ClipboardBuffer(IClippable clipable)
		{
			List<IClippable> list = new List<IClippable>();
			list.Add(clipable);
			data = ListToByte(list);
		}

		public static explicit operator List<IClippable>(ClipboardBuffer buffer)
		{
			return buffer.ToList();
		}
	}
}
