/*
 * Holds graphics limits that are fixed when the object is built: maximum texture size, index
 * buffer format, multisample count and an info string. Shadow support is the one value that can
 * change afterwards, and it can only be turned off, through DisableShadows.
 */
using System;

namespace Welnevan.VisualModeler3.Presentation {
	public class GraphicsCapabilities {
		public int MaxTextureSize { get; }
		/// <summary>
		/// Textures are treated as square, so a MaxTextureSize of 4096 gives (4096,4096).
		/// </summary>
		public Welnevan.Math.LinearAlgebra.Vect2 MaxTextureWidthHeight {
			get {
				return new Welnevan.Math.LinearAlgebra.Vect2(MaxTextureSize,MaxTextureSize);
			}
		}
		public IndexBufferFormat IndexBufferFormat { get; }
		public bool CanRenderShadows { get; private set; }
		public int MultiSampleCount { get; }
		public string Info { get; private set; }
		public GraphicsCapabilities(int maxTextureSize,IndexBufferFormat indexBufferFormat,bool canRenderShadows,int multiSampleCount,string info) {
			MaxTextureSize=maxTextureSize;
			IndexBufferFormat=indexBufferFormat;
			CanRenderShadows=canRenderShadows;
			MultiSampleCount=multiSampleCount;
			Info=info;
		}

		public override string ToString() {
			// Info is left out of this text form.
			return string.Format("(MaxTextureSize={0},IndexBufferFormat={1},MultiSampleCount={2},CanRenderShadows={3})",MaxTextureSize,IndexBufferFormat,MultiSampleCount,CanRenderShadows);
		}
		public void DisableShadows() {
			CanRenderShadows=false;
		}
	}
}
