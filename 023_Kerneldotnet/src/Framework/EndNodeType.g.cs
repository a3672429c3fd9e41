using System.Collections.Generic;
using Kernel.dotnet;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Kernel.dotnet.Framework
{
	public class EndNodeType : EndNodePointerBase
	{
		public EndNodeType()
		{
		}

		public unsafe EndNodeType(HM_EndNodeType* t) : base(t)
		{
		}

		public unsafe bool is_nullptr()
		{
			return pointer == null;
		}

		/// <summary>
		/// The number variable of that name that the model object holds; false when it has none.
		/// </summary>
		public unsafe bool Getd(string name, out double value)
		{
			value = 0.0;
			return pointer != null && Module1.ModelObject_Getd(pointer, name, out value);
		}

		/// <summary>
		/// The whole-number variable of that name; 0 when the model object has none.
		/// </summary>
		public unsafe int GetVariable(string name)
		{
			return Getd(name, out double value) ? (int)value : 0;
		}

		public unsafe double GetOffsetVariable()
		{
			return Module1.EndNodeType_Offset(pointer);
		}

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
