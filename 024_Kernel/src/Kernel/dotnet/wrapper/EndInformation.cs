/*
 * Exposes a native end-information record as read-only doubles, where each getter passes the
 * pointer held by the base class to a native accessor and returns its result.
 */
using System.Diagnostics.CodeAnalysis;

namespace Kernel.dotnet.wrapper
{
	[ContextClass(TranslateID = 137, DefaultLabel = "End Information")]
	public class EndInformation : Kernel.dotnet.EndInfoBase
	{
		public unsafe EndInformation(H_EndInformation* t) : base(t)
		{
		}

		/// <summary>
		/// Nothing is cached here, so every read of these properties calls into the native code
		/// again.
		/// </summary>
		[ContextProperty(TranslateID = 138, DefaultLabel = "Angle (°)")]
		public unsafe double Angle => Module1.sst(pointer);

		[ContextProperty(TranslateID = 139, DefaultLabel = "Angle Phi (°)")]
		public unsafe double AnglePhi => Module1.ssr(pointer);

		[ContextProperty(TranslateID = 140, DefaultLabel = "Angle Delta (°)")]
		public unsafe double AngleDelta => Module1.sss(pointer);

		[ContextProperty(TranslateID = 141, DefaultLabel = "Delta (rad)")]
		public unsafe double Delta => Module1.ssq(pointer);

		[ContextProperty(TranslateID = 142, DefaultLabel = "Phi (rad)")]
		public unsafe double Phi => Module1.ssp(pointer);
	}
}
