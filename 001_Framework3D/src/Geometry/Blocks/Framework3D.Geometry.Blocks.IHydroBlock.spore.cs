/*
 * Declares what a hydro block offers: dimensions keyed by object parameter, a referenced building
 * block, a computed slope shape and a settable reference shape, and calls that set up or
 * reinterpret the dimensions and derive the shape. It also holds the dimension code enums and an
 * edge offset record.
 */
using System.Collections.Generic;
using Framework3D;
using GlmSharp;
using Welnevan.ParametricBlocks;
using Kernel.dotnet.SceneGraph;

namespace Framework3D.Geometry.Blocks
{
	public interface IHydroBlock
	{
		Dictionary<ObjectParameter, BlockDimension> BlockDimensions {get;}
		Welnevan.ParametricBlocks.BuildingBlock BlockReference {get;}
		SlopeShape Shape {get;}
		SlopeShape ShapeReference {get; set;}
		
		void ReinterpretDimensions();
		void InitDimensions();
		void ComputeShapeFromW();
		
		eBlockDimentionCotationType getCotationSubType();

		bool GetTiranVariables(out double length, out double H1, out double H2);
	}
	
	public enum eBlockDimentionCotationType
	{
		/// <summary>
		/// In this first group the high byte is 0, and the low byte picks the kind: R then L
		/// Undefined, Dale and Toiture, then Ridge and Gutter.
		/// </summary>
		RUndefined = 0x0000, RDale = 0x0001, RToiture = 0x0002,
		LUndefined = 0x0003, LDale = 0x0004, LToiture = 0x0005,
		Ridge      = 0x0006, Gutter = 0x0007,
		
		/// <summary>
		/// Each later group adds 0x0100 to the same eight low codes, so the high byte names the
		/// group. For example, R5Dale is 0x0301: high byte 3, low byte 1, as in RDale.
		/// </summary>
		R3Undefined = 0x0100, R3Dale = 0x0101, R3Toiture = 0x0102,
		L3Undefined = 0x0103, L3Dale = 0x0104, L3Toiture = 0x0105,
		Ridge3      = 0x0106, Gutter3 = 0x0107,
		
		R4Undefined = 0x0200, R4Dale = 0x0201, R4Toiture = 0x0202,
		L4Undefined = 0x0203, L4Dale = 0x0204, L4Toiture = 0x0205,
		Ridge4      = 0x0206, Gutter4 = 0x0207,
		
		R5Undefined = 0x0300, R5Dale = 0x0301, R5Toiture = 0x0302,
		L5Undefined = 0x0303, L5Dale = 0x0304, L5Toiture = 0x0305,
		Ridge5      = 0x0306, Gutter5 = 0x0307,
		
		R6Undefined = 0x0400, R6Dale = 0x0401, R6Toiture = 0x0402,
		L6Undefined = 0x0403, L6Dale = 0x0404, L6Toiture = 0x0405,
		Ridge6      = 0x0406, Gutter6 = 0x0407,
		
		R7Undefined = 0x0500, R7Dale = 0x0501, R7Toiture = 0x0502,
		L7Undefined = 0x0503, L7Dale = 0x0504, L7Toiture = 0x0505,
		Ridge7      = 0x0506, Gutter7 = 0x0507
	};
	
	public enum eBlockDimentionCotationTypeParameter
	{
		/// <summary>
		/// Apart from Undefined, each member has the name of one EdgeOffsets field.
		/// </summary>
		Undefined = 0, Width_L = 1,  Width_ML = 2, Width_R = 3, Width_MR = 4
	}
	public struct EdgeOffsets
	{
		public double Width_L;
		public double Width_ML;
		public double Width_R;
		public double Width_MR;
	}

}
