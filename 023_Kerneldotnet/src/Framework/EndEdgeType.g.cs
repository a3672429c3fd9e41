using System.Collections.Generic;
using Kernel.dotnet;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Kernel.dotnet.Framework
{
	public class EndEdgeType : EndEdgePointerBase
	{
		public EndEdgeType()
		{
		}

		public unsafe EndEdgeType(HM_EndEdgeType* t) : base(t)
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
		/// A drawing angle of the edge's profile, by its name; 0 when it has none.
		/// </summary>
		public unsafe double GetDrawingAngle(string name)
		{
			return Getd(name, out double angle) ? angle : 0.0;
		}

		/// <summary>
		/// The name of the edge's main profile; empty when it has none.
		/// </summary>
		public unsafe string GetMainProfile()
		{
			return Module1.EndEdgeType_MainProfile(pointer) ?? string.Empty;
		}

		public unsafe void GetEdgeCodeName(out string codeName)
		{
			codeName = Module1.EndEdgeType_CodeName(pointer) ?? string.Empty;
		}

		/// <summary>
		/// Where the infill on that side of the edge starts: across the profile (x) and in depth
		/// (y).
		/// </summary>
		public unsafe Vect2 InfillOffset(Side side)
		{
			return Module1.EndEdgeType_InfillOffset(pointer, side);
		}

		public unsafe void Release()
		{
			HM_EndEdgeType* ptr = pointer;
			if (ptr != null)
			{
				Module1.fnt((H_ModelObjectList*)Module1.fnl(Module1.GetHMM()), (H_ModelObject*)ptr);
				pointer = null;
			}
		}
	}
}
