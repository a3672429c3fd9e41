/*
 * Write-only setup for combining background and foreground textures through a mask, with a
 * foreground alpha.
 */
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.VisualModeler3.Presentation
{
	public interface ICombineTexturesEffect
	{
		Texture Background { set; }
		Texture Foreground { set; }
		Texture Mask { set; }
		float ForegroundAlpha { set; }

		void SetRenderMode(bool applyViewProj);
	}
}
