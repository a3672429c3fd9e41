/*
 * Shows a bitmap scaled to fit a picture box, zoomed by two buttons and panned by dragging, and
 * turns a stationary click into a region lookup. Zoom and pan live in userScale, offsetX and
 * offsetY, which imgMap_Paint clamps and turns into a source rectangle, while imgMap_MouseUp
 * inverts the same formula to find the clicked bitmap point. That point is rescaled onto the mask
 * bitmap, whose pixel color is matched against Mapping to raise RegionClick.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using WindLoad;

namespace WindLoad
{
	// 增加事件处理
	public class MapControlEventArgs : System.EventArgs
	{
		public MapControlEventArgs(double id)
		{
			this.id = id;
		}

		public double id;
	}

	/// <summary>
	/// Summary description for CTR_MapView.
	/// </summary>
	public class CTR_MapView : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// bmpMap starts as a 2x2 placeholder so painting works before Map is set; updateBaseScale
		/// must follow InitializeComponent, since it does nothing while imgMap is null.
		/// </summary>
		public CTR_MapView()
		{
			// 初始化内部成员
			bmpMap = new Bitmap(2, 2);

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			updateBaseScale();
			userScale = 1.0f;
			isDrugging = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTR_MapView));
			this.imgMap = new System.Windows.Forms.PictureBox();
			this.btnZoomIn = new System.Windows.Forms.Button();
			this.btnZoomOut = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.imgMap)).BeginInit();
			this.SuspendLayout();
			// 
			// imgMap
			// 
			this.imgMap.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.imgMap.BackColor = System.Drawing.SystemColors.Window;
			this.imgMap.Cursor = System.Windows.Forms.Cursors.Hand;
			this.imgMap.Location = new System.Drawing.Point(0, 0);
			this.imgMap.Name = "imgMap";
			this.imgMap.Size = new System.Drawing.Size(456, 393);
			this.imgMap.TabIndex = 0;
			this.imgMap.TabStop = false;
			this.imgMap.Paint += new System.Windows.Forms.PaintEventHandler(this.imgMap_Paint);
			this.imgMap.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imgMap_MouseDown);
			this.imgMap.MouseMove += new System.Windows.Forms.MouseEventHandler(this.imgMap_MouseMove);
			this.imgMap.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imgMap_MouseUp);
			// 
			// btnZoomIn
			// 
			this.btnZoomIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnZoomIn.BackColor = System.Drawing.Color.Transparent;
			this.btnZoomIn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnZoomIn.BackgroundImage")));
			this.btnZoomIn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnZoomIn.FlatAppearance.BorderSize = 0;
			this.btnZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnZoomIn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.btnZoomIn.Location = new System.Drawing.Point(0, 361);
			this.btnZoomIn.Name = "btnZoomIn";
			this.btnZoomIn.Size = new System.Drawing.Size(32, 32);
			this.btnZoomIn.TabIndex = 1;
			this.btnZoomIn.UseVisualStyleBackColor = false;
			this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
			// 
			// btnZoomOut
			// 
			this.btnZoomOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnZoomOut.BackColor = System.Drawing.Color.Transparent;
			this.btnZoomOut.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnZoomOut.BackgroundImage")));
			this.btnZoomOut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnZoomOut.FlatAppearance.BorderSize = 0;
			this.btnZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnZoomOut.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.btnZoomOut.Location = new System.Drawing.Point(32, 361);
			this.btnZoomOut.Name = "btnZoomOut";
			this.btnZoomOut.Size = new System.Drawing.Size(32, 32);
			this.btnZoomOut.TabIndex = 2;
			this.btnZoomOut.UseVisualStyleBackColor = false;
			this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
			// 
			// CTR_MapView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.btnZoomOut);
			this.Controls.Add(this.btnZoomIn);
			this.Controls.Add(this.imgMap);
			this.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Name = "CTR_MapView";
			this.Size = new System.Drawing.Size(456, 393);
			this.Resize += new System.EventHandler(this.CTR_MapView_Resize);
			((System.ComponentModel.ISupportInitialize)(this.imgMap)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

#region Public Attributes
		/// <summary>
		/// Recomputes baseScale for the new size and repaints; zoom and offsets are kept and
		/// re-clamped on paint.
		/// </summary>
		public Bitmap Map
		{ set { bmpMap = value; updateBaseScale(); imgMap.Invalidate(); } }
		/// <summary>
		/// Mask and Mapping must be set before a click lands inside the map; the mask may have
		/// another resolution than the map.
		/// </summary>
		public Bitmap Mask
		{ set { bmpMask = value; } }
		/// <summary>
		/// Keys are colors packed as 0xRRGGBB; each value is sent as the RegionClick id, truncated
		/// to a whole number.
		/// </summary>
		public Dictionary<uint, double> Mapping
		{ set { mappingTable = value; } }
#endregion Public Attributes

#region Private Attributes
		private System.Windows.Forms.PictureBox imgMap;
		private System.Windows.Forms.Button btnZoomIn;
		private System.Windows.Forms.Button btnZoomOut;
		private System.ComponentModel.Container components = null;
        
		// Map
		private float baseScale;
		/// <summary>
		/// baseScale / userScale is the number of source pixels per screen pixel.
		/// </summary>
		private float userScale;
		private float offsetX;
		private float offsetY;
		private Rectangle srcRec;
		private Bitmap bmpMap;
#endregion Private Attributes

#region Draw Map
		// Update base scale according to current map size and show area.
		protected void updateBaseScale()
		{
			if (bmpMap != null && imgMap != null)
			{
				// Takes the larger bitmap-to-view ratio so the whole bitmap fits: a 912x393 bitmap
				// in a 456x393 view gives 2 and 1, so 2.
				float bx = (float)bmpMap.Width / imgMap.Width;
				float by = (float)bmpMap.Height / imgMap.Height;
				if (by > bx)
				{
					baseScale = (float)bmpMap.Height / imgMap.Height;
				}
				else
				{
					baseScale = (float)bmpMap.Width / imgMap.Width;
				}
			}
		}

		// Draw map image
		private void imgMap_Paint(object sender, PaintEventArgs e)
		{
			Rectangle dstRec = new Rectangle(0, 0, imgMap.Width, imgMap.Height);
			float extraX = (baseScale * imgMap.Width / userScale) - bmpMap.Width;
			float prtX = extraX / 2;
			// A bitmap narrower than the view is centered and not pannable; otherwise offsetX is
			// clamped to ±extraX/2. Example: bitmap 912, view 456, baseScale 2, userScale 2 shows
			// 456 pixels, extraX is -456, offsetX stays within ±228 and the source x within 0 to
			// 456.
			if (baseScale * imgMap.Width / userScale > bmpMap.Width)
			{
				offsetX = 0;
			}
			else
			{
				if (offsetX < 0.5 * extraX)
				{
					offsetX = 0.5f * extraX;
				}
				else if (-offsetX < 0.5 * extraX)
				{
					offsetX = -0.5f * extraX;
				}
			}

			float extraY = (baseScale * imgMap.Height / userScale) - bmpMap.Height;
			float prtY = extraY / 2;
			if (baseScale * imgMap.Height / userScale > bmpMap.Height)
			{
				offsetY = 0;
			}
			else
			{
				if (offsetY < 0.5 * extraY)
				{
					offsetY = 0.5f * extraY;
				}
				else if (-offsetY < 0.5 * extraY)
				{
					offsetY = -0.5f * extraY;
				}
			}
			// Subtracting prtX makes a zero offset center the view; when zoomed out the origin is
			// negative and a margin is drawn.
			srcRec = new Rectangle((int)(offsetX - prtX),
								   (int)(offsetY - prtY),
								   (int)(baseScale * imgMap.Width / userScale),
								   (int)(baseScale * imgMap.Height / userScale));
			e.Graphics.DrawImage(bmpMap, dstRec, srcRec, GraphicsUnit.Pixel);
		}
#endregion Draw Map

#region PictureBox Methods
        private void CTR_MapView_Resize(object sender, System.EventArgs e)
		{
			updateBaseScale();
		}

		private void btnZoomIn_Click(object sender, System.EventArgs e)
		{
			// Each click scales by 1.2 with no limit in either direction.
			userScale *= 1.2f;
			imgMap.Invalidate();
		}

		private void btnZoomOut_Click(object sender, System.EventArgs e)
		{
			userScale /= 1.2f;
			imgMap.Invalidate();
		}

		private void imgMap_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			isDrugging = true;
			clickX = e.X;
			clickY = e.Y;
		}

		private void imgMap_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			isDrugging = false;
			imgMap.Cursor = Cursors.Hand;
			// Only a release at the exact press pixel counts as a click, so drags skip the lookup.
			if (clickX == e.X && clickY == e.Y)
			{
				float x = e.X * baseScale / userScale + offsetX;
				float extraX = (baseScale * imgMap.Width / userScale) - bmpMap.Width;
				float prtX = extraX / 2;
				x = x - prtX;
				float y = e.Y * baseScale / userScale + offsetY;
				float extraY = (baseScale * imgMap.Height / userScale) - bmpMap.Height;
				float prtY = extraY / 2;
				y = y - prtY;

				// Normalizing to 0..1 and multiplying by the mask size lets the mask differ in
				// resolution from the map.
				x = x / bmpMap.Width;
				y = y / bmpMap.Height;

				x = bmpMask.Width * x;
				y = bmpMask.Height * y;
				if (x > 0 && x <= bmpMask.Width && y > 0 && y <= bmpMask.Height)
				{
					Color clickColor = bmpMask.GetPixel((int)x, (int)y);
					foreach (KeyValuePair<uint, double> item in mappingTable)
					{
						uint dw = item.Key;
						// 0xFF8000 unpacks to red 255, green 128, blue 0.
						int blue = (int)(dw & 0xff);
						int green = (int)((dw >> 8) & 0xff);
						int red = (int)((dw >> 16) & 0xff);
						float deltaG = green - clickColor.G;
						float deltaR = red - clickColor.R;
						float deltaB = blue - clickColor.B;
						float distance = (float)System.Math.Sqrt(deltaR * deltaR
															   + deltaG * deltaG
															   + deltaB * deltaB);
						// An RGB distance under 5 tolerates slight color shifts; every entry in
						// range raises its own event.
						if (distance < 5)
						{
							if (this.RegionClick != null)
							{
								this.RegionClick(this, new MapControlEventArgs((uint)item.Value));
							}
						}
					}
				}
			}
		}
#endregion PictureBox Methods

#region Change Map
		public void ZoomOut()
		{
			userScale /= 1.2f;
			imgMap.Invalidate();
		}

		private bool isDrugging;
		private int lastMouseX;
		private int lastMouseY;
		private int clickX;
		private int clickY;
		private Bitmap bmpMask;
		private Dictionary<uint, double> mappingTable;

		private void imgMap_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (isDrugging)
			{
				float dx = lastMouseX - e.X;
				// The screen delta becomes bitmap pixels via baseScale / userScale; moving right
				// lowers offsetX so the picture follows the cursor, and lastMouse is updated even
				// without a drag.
				offsetX = baseScale / userScale * dx + offsetX;
				float dy = lastMouseY - e.Y;
				offsetY = baseScale / userScale * dy + offsetY;
				imgMap.Invalidate();
				imgMap.Cursor = Cursors.Hand;
			}
			lastMouseX = e.X;
			lastMouseY = e.Y;
		}
#endregion Change Map

		public event MapControlEventHandler RegionClick;
	}
}
