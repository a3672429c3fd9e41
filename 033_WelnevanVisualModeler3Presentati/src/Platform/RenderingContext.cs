/*
 * Holds the state of one render: the data to draw, its target, whether it goes offscreen, and a
 * viewport size that may be scaled. The constructor sizes the viewport from the render data and
 * then scales it at once, and OpenGLRendererDevice.OnRendering applies the result.
 */
using Microsoft.Xna.Framework.Graphics;
using System;

namespace Welnevan.VisualModeler3.Presentation.Platform
{
	class RenderingContext
	{
		private readonly GraphicsCapabilities _capabilities;

		private int MaxTex { get { return _capabilities.MaxTextureSize; } }
		private bool NeedScaleUpViewport { get { return IsOffscreen && _capabilities.MultiSampleCount==0; } }

		public IRenderData RenderData { get; }
		public IRenderTarget RenderTarget { get; set; }
		public bool IsOffscreen { get; }
		public float ViewportScale { get; private set; }
		public int ViewportWidth { get; set; }
		public int ViewportHeight { get; set; }
		public RenderingSettings RenderingSettings { get { return RenderData.RenderingSettings; } }
		public ICamera Camera { get { return RenderData.Camera; } }
		public Texture2D BackgroudTexture { get; }
		public Texture2D TopTexture { get; }

		public RenderingContext(GraphicsCapabilities capabilities, IRenderData renderData, IRenderTarget renderTarget, bool isOffscreen, Texture2D backgroundTexture, Texture2D topTexture)
		{
			_capabilities = capabilities;
			RenderData = renderData;
			RenderTarget = renderTarget;
			IsOffscreen = isOffscreen;
			BackgroudTexture = backgroundTexture;
			TopTexture = topTexture;
			ViewportWidth = renderData.Width;
			ViewportHeight = renderData.Height;
			ViewportScale = 1;
			ScaleViewport();
		}

		/// <summary>
		/// Offscreen rendering without multisampling doubles the viewport, then shrinks it if the
		/// longer side would exceed the maximum texture size. For 2048x1024 with a 2048 maximum,
		/// the doubled side 4096 is too large, the scale returns to 1 and the size stays 2048x1024.
		/// On-screen rendering always keeps a scale of 1.
		/// </summary>
		private void ScaleViewport()
		{
			ViewportScale = (NeedScaleUpViewport ? 2 : 1);
			var maxViewport = ViewportScale*System.Math.Max(ViewportWidth, ViewportHeight);
			if(IsOffscreen && (int)maxViewport>MaxTex)
				ViewportScale *= (MaxTex/maxViewport);
			if(ViewportScale!=1)
			{
				ViewportWidth = (int)(ViewportWidth*ViewportScale);
				ViewportHeight = (int)(ViewportHeight*ViewportScale);
			}
		}

		public void ActivateRenderTarget()
		{
			RenderTarget.Activate(this);
		}

		public override string ToString()
		{
			return $"[RC offscreen:{IsOffscreen} rd:{RenderData} vps:{ViewportScale}]";
		}
	}

}
