/*
 * Minimal canvas contract that gives its width and height as integers.
 */
namespace Welnevan.VisualModeler3.Presentation
{
	public interface ICanvasBase
	{
		int Width { get; }
		int Height { get; }
	}
}
