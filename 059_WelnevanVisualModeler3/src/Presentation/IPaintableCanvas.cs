/*
 * A canvas that is painted with a brush texture, either centred at a pixel point or fitted into a
 * pixel rectangle, each with an optional clear colour.
 */
using System;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.Presentation
{
	public interface IPaintableCanvas : ICanvasBase
	{
		bool SupportsTransparency { get; }
		void Paint(Texture brushTexture, Vect2F centerInPixelCoordinates, Vect4F? clearColor = null);
		void Paint(Texture brushTexture, Welnevan.Math.Geometry.Rectangle destinationRectangleInPixelCoordinates, Vect4F? clearColor = null);
	}
}
