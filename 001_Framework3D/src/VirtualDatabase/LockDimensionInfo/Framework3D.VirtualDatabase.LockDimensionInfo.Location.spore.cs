using System.Windows.Media.Media3D;
using System.Xml.Serialization;
using Framework3D.DataBase;
using Framework3D.Geometry.Blocks;
using Framework3D.VirtualDatabase.LockDimensionInfo.Dimensions;
using Framework3D.VirtualDatabase.LockDimensionInfo.Locks;
using GlmSharp;
using Kernel;
using Kernel.dotnet.Dispatch;
using Kernel.dotnet.SceneGraph;
using Microsoft.FSharp.Core;
using Stag.Kernel;
using Stag.Tools;


namespace Framework3D.VirtualDatabase.LockDimensionInfo {
	/// <summary>
	/// The numbers form a 3 by 3 grid read row by row from the bottom: the value is row times 3
	/// plus column. For example, TopRight is 2*3+2 = 8.
	/// </summary>
	public enum Location {
		BottomLeft = 0,
		Bottom = 1,
		BottomRight = 2,
		Left = 3,
		Middle = 4,
		Right = 5,
		TopLeft = 6,
		Top = 7,
		TopRight = 8
	}
}
