using System.Collections.Generic;
using Kernel.dotnet;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace Kernel.dotnet.Framework
{
	public class EndInfillType : EndInfillPointerBase
	{
		public EndInfillType()
		{
		}

		public unsafe EndInfillType(HM_EndInfillType* t) : base(t)
		{
		}

		public unsafe bool is_nullptr()
		{
			return pointer == null;
		}

		/// <summary>
		/// The number variable of that name that the model object holds; false when it has none.
		/// </summary>
		public unsafe bool Getd(string name, ref double value)
		{
			return pointer != null && Module1.ModelObject_Getd(pointer, name, out value);
		}

		/// <summary>
		/// The text variable of that name that the model object holds; false when it has none.
		/// </summary>
		public unsafe bool Gets(string name, ref string value)
		{
			string text = pointer == null ? null : Module1.ModelObject_Gets(pointer, name);
			if (text == null)
				return false;
			value = text;
			return true;
		}

		public unsafe double GetThickness()
		{
			return Module1.EndInfillType_Thickness(pointer);
		}

		/// <summary>
		/// The infill's code name, glass composition and thickness; false when the model object
		/// has none.
		/// </summary>
		public unsafe bool GetTechnicalData(out string codeName, out string composition, out string thickness)
		{
			return Module1.EndInfillType_TechnicalData(pointer, out codeName, out composition, out thickness);
		}

		/// <summary>
		/// Adds the numbers of the infill symbols to draw, and gives their type.
		/// </summary>
		public unsafe void GetDrawingData(List<int> symbols, ref int symbolType)
		{
			Module1.EndInfillType_DrawingData(pointer, symbols, ref symbolType);
		}

		public unsafe void Release()
		{
			HM_EndInfillType* ptr = pointer;
			if (ptr != null)
			{
				Module1.fnt((H_ModelObjectList*)Module1.flm(Module1.GetHMM()), (H_ModelObject*)ptr);
				pointer = null;
			}
		}
	}
}
