/*
 * Declares the native SketchUpAPI.dll face-material setters and their material input struct twice,
 * once for 64-bit and once for 32-bit processes. The two structs differ only in the width of their
 * vertex indices, ulong versus uint, matching the UIntPtr face index that also follows the process
 * bitness. Both variants bind the same entry points with the same signatures and implement
 * Slapi.ISUMaterialInput, so both can be handled through that interface.
 */
using System;
using System.Runtime.InteropServices;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.ImportExport.Sketchup
{
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static class Slapi64
	{
		/// <summary>
		/// Passed by reference to native code, so the field order and the four-slot index buffer
		/// make up the layout the native call reads.
		/// </summary>
		internal unsafe struct SUMaterialInput : Slapi.ISUMaterialInput
		{
			public readonly Slapi.UVCoords _uvCoords;
			public fixed ulong vertex_indices[4];
			public Slapi.Ref material;

			public SUMaterialInput(Slapi.Ref m)
			{
				// Zeroes every field first, so index slots that are never written stay zero.
				this = new SUMaterialInput();
				this._uvCoords = new Slapi.UVCoords();
				this.material = m;
			}

			public SUMaterialInput(Slapi.Ref m, Vect2[] uvCoords, int[] vertexIndices)
			{
				this = new SUMaterialInput();
				this._uvCoords = new Slapi.UVCoords(uvCoords);
				this.material = m;
				// Pins the fixed buffer to write through a pointer; one index is copied per UV
				// coordinate, so vertexIndices needs at least uvCoords.Length entries, and the
				// buffer has four slots.
				fixed (ulong* arBase = this.vertex_indices)
				{
					for (int triVertInd = 0; triVertInd < uvCoords.Length; ++triVertInd)
						arBase[triVertInd] = (ulong)vertexIndices[triVertInd];
				}
			}
		}

		/// <summary>
		/// The face index is pointer-sized, and the material input is passed by reference.
		/// </summary>
		[DllImport("SketchUpAPI.dll", EntryPoint = "SUGeometryInputFaceSetFrontMaterial", CallingConvention = CallingConvention.Cdecl)]
		internal static extern Slapi.SUResult SUGeometryInputFaceSetFrontMaterial(Slapi.Ref geom_input, UIntPtr face_index, ref SUMaterialInput material_input);
		[DllImport("SketchUpAPI.dll", EntryPoint = "SUGeometryInputFaceSetBackMaterial", CallingConvention = CallingConvention.Cdecl)]
		internal static extern Slapi.SUResult SUGeometryInputFaceSetBackMaterial(Slapi.Ref geom_input, UIntPtr face_index, ref SUMaterialInput material_input);
	}
	
	[System.Security.SuppressUnmanagedCodeSecurity]
	internal static class Slapi32
	{
		/// <summary>
		/// Same layout as the 64-bit struct except that the four vertex indices are 32-bit.
		/// </summary>
		internal unsafe struct SUMaterialInput : Slapi.ISUMaterialInput
		{
			public readonly Slapi.UVCoords _uvCoords;
			public fixed uint vertex_indices[4];
			public Slapi.Ref material;

			public SUMaterialInput(Slapi.Ref m)
			{
				this = new SUMaterialInput();
				this._uvCoords = new Slapi.UVCoords();
				this.material = m;
			}

			public SUMaterialInput(Slapi.Ref m, Vect2[] uvCoords, int[] vertexIndices)
			{
				this = new SUMaterialInput();
				this._uvCoords = new Slapi.UVCoords(uvCoords);
				this.material = m;
				// Same copy as the 64-bit variant, converting each index to uint.
				fixed (uint* arBase = this.vertex_indices)
				{
					for (int triVertInd = 0; triVertInd < uvCoords.Length; ++triVertInd)
						arBase[triVertInd] = (uint)vertexIndices[triVertInd];
				}
			}
		}

		[DllImport("SketchUpAPI.dll", EntryPoint = "SUGeometryInputFaceSetFrontMaterial", CallingConvention = CallingConvention.Cdecl)]
		internal static extern Slapi.SUResult SUGeometryInputFaceSetFrontMaterial(Slapi.Ref geom_input, UIntPtr face_index, ref SUMaterialInput material_input);
		[DllImport("SketchUpAPI.dll", EntryPoint = "SUGeometryInputFaceSetBackMaterial", CallingConvention = CallingConvention.Cdecl)]
		internal static extern Slapi.SUResult SUGeometryInputFaceSetBackMaterial(Slapi.Ref geom_input, UIntPtr face_index, ref SUMaterialInput material_input);
	}
}
