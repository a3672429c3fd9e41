/*
 * Enumerates building types. The first twenty members hold the values 0 to 19. The rest are
 * aliases that share an earlier value, so Veranda compares equal to Conservatory (0), and
 * Undefined and NONE are -1, outside that range.
 */
using System.Windows;
using System.Xml.Serialization;
using Framework3D.Geometry.Blocks;
using GlmSharp;
using Welnevan.ParametricBlocks;
using Kernel;
using Kernel.dotnet.SceneGraph;
using Mesh=Kernel.dotnet.SceneGraph.Mesh;


namespace Framework3D.VirtualDatabase {
	public enum BuildingTypeEnum {
		Conservatory,
		CurtainWall,
		Pergola,
		InfillGrid,
		Enum_Sash,
		Window,
		Door,
		Showcase,
		Slidings,
		Wall,
		Portico,
		Gateway,
		RecessedGable,
		Dormer,
		NavalArchitect,
		FrameGlazing,
		BuildingType_Volume,
		SASH_SIDE,
		BUILDING_TYPE_FASSADE_UND_PFOSTEN,
		BUILDING_TYPE_FASSADE_UND_PFOSTEN_2,
		// Other names the editor gives the types above, and no type.
		Enum_Veranda = Conservatory, Veranda = Conservatory, BUILDING_TYPE_ROOF = Conservatory,
		Curtainwall = CurtainWall, BUILDING_TYPE_CURTAINWALL = CurtainWall,
		Enum_PergolaBlock = Pergola, Enum_Grid = InfillGrid,
		Undefined = -1, NONE = Undefined
	}
}
