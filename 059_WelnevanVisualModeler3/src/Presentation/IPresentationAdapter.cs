/*
 * Commit-scoped presentation interface: BeginCommit and EndCommit, each with an async form,
 * bracket the Execute calls that apply presentation commands. It also exposes the texture cache,
 * the camera canvas and string measurement.
 */
using Welnevan.MathF.LinearAlgebra;
using System.Threading.Tasks;
using Welnevan.VisualModeler3.GeometryModeling.BVH;
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.VisualModeler3.Presentation
{
	public interface IPresentationAdapter
	{
		#region Managing cache

		void BeginCommit();

		Task BeginCommitAsync();

		void Execute(PresentationCommand command);

		TextureCache TextureCache { get; }

		#endregion

		#region Base methods

		/// <returns>Mesurement measured in UI/World coordinates</returns>
		Vect2F MeasureString(string text, string fontId);

		ICameraCanvas Canvas { get; }

		void EndCommit();

		Task EndCommitAsync();

		#endregion
	}
}
