/*
 * Builds a solid-colour bitmap for reports: the constructor fixes the RGB colour, and CastTo
 * converts a twips size to pixels at a configured DPI, fills the image and adds a black border
 * when Properties asks for one.
 */
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;

namespace Kernel.dotnet.wrapper {
	/// <summary>
	/// Cette classe permet de créer une image RGB
	/// </summary>
	public class ImagePictureRGB : IImageConverter {
		private ImageProperties _properties;
		private int _r;
		private int _g;
		private int _b;

		public ImagePictureRGB(int r, int g, int b) {
			_properties = new ImageProperties();
			_r = r;
			_g = g;
			_b = b;
		}

		#region IImageConverter Members
		public virtual System.Drawing.Image CastTo(System.Drawing.SizeF twips) {
			int width;
			int height;
			System.Drawing.Bitmap bmp;
			System.Drawing.Graphics g;
			System.Drawing.Rectangle r;
			float cx;
			float cy;
			float factor = 1440;
			if ((((twips.Height == 0) || (twips.Width == 0)))
				|| (twips == System.Drawing.SizeF.Empty)) {
				return null;
			}
			float DPI = HN_ConfigurationFile.GetINIInt("REPORT", "PictureRGBDPI", 96);
			cx = ((float) ((twips.Width / factor)));
			cy = ((float) ((twips.Height / factor)));
			// 1440 twips make one inch, so 2880 by 1440 twips at 96 DPI give 192 by 96 pixels;
			// fractional pixels are truncated.
			width = ((int) (((double) cx * DPI)));
			height = ((int) (((double) cy * DPI)));
			bmp = new System.Drawing.Bitmap(width, height);
			bmp.SetResolution(DPI, DPI);
			g = System.Drawing.Graphics.FromImage(bmp);
			// Alpha is fixed at 255; FromArgb throws ArgumentException if a channel lies outside 0
			// to 255.
			System.Drawing.Color c = System.Drawing.Color.FromArgb(255, _r, _g, _b);
			g.Clear(c);
			if (_properties.AddBorders) {
				// Subtracting one keeps the right and bottom edges inside the bitmap, because
				// DrawRectangle also paints the pixel at its far coordinate.
				r = new System.Drawing.Rectangle(0, 0, width - 1, height - 1);
				g.DrawRectangle(new System.Drawing.Pen(System.Drawing.Brushes.Black, 1), r);
			}
			return bmp;
		}

		public virtual ImageProperties Properties {
			get {
				return _properties;
			}
			set {
				_properties = value;
			}
		}
		#endregion
	}
}
