using System.Windows.Media.Media3D;
using Kernel;
using Kernel.dotnet.Dispatch;
using Kernel.dotnet.SceneGraph;
using Kernel.dotnet.SceneGraph.Decorators;
using Mesh=Kernel.dotnet.SceneGraph.Mesh;
using Microsoft.FSharp.Core;


namespace Framework3D.Geometry {
	/// <summary>
	/// Undefined comes first, so zero means no status has been recorded yet.
	/// </summary>
	public enum ModelExecutionStatusEnum {
		Undefined, CorrectlyExecuted, ErrorDuringExecution, WarningDuringExecution, InfoDuringExecution
	}
}
