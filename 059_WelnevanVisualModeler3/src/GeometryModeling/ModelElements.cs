/*
 * Bit flags for element kinds; All is 0x0F and SceneDefaults is zero.
 */
using System;

namespace Welnevan.VisualModeler3.GeometryModeling
{
	[Flags]
	public enum ModelElements
	{
		SceneDefaults	= 0x00,
		Meshes			= 0x01,
		Polyhedrons		= 0x02,
		Edges			= 0x04,
		Faces			= 0x08,
		All				= 0x0F
	}
}
