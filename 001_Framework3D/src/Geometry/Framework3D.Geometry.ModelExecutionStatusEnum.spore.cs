/*
 * Lists the outcomes a model run can report; Error and Warning share the values of
 * ErrorDuringExecution and WarningDuringExecution.
 */
using Kernel;
using Kernel.dotnet.SceneGraph;
using Mesh=Kernel.dotnet.SceneGraph.Mesh;


namespace Framework3D.Geometry {
	public enum ModelExecutionStatusEnum {
		Undefined, CorrectlyExecuted, ErrorDuringExecution, WarningDuringExecution, InfoDuringExecution,
		FatalError, INVALID, StatusWaiting,
		Error = ErrorDuringExecution, Warning = WarningDuringExecution
	}
}
