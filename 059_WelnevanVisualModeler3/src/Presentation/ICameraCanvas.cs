/*
 * A canvas that carries a camera, on top of the base width and height contract.
 */
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.VisualModeler3.Presentation
{
	public interface ICameraCanvas : ICanvasBase
	{
		ICamera Camera { get; }
	}
}
