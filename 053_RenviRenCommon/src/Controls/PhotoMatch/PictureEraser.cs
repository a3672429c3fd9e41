/*
 * A WinForms control for brushing pixels between a background bitmap and a rendered bitmap,
 * recording each pixel's source in a BitmapMask. The public SetPicturesAndMask builds the result
 * bitmap from the mask, and GenerateEditorBitmap blends it with the background by Alpha into the
 * editor bitmap that the picture box shows. Holding the left or right button while moving calls
 * CopyPixels. Dragging with the middle button pans the view, and other moves draw a reversible
 * dashed frame around the cursor. The wheel zooms around the cursor, and releasing the button
 * after painting raises PictureChanged.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using RenviRen.Common.PhotoMatch;

namespace RenviRen.Common.Controls.PhotoMatch
{  
  public class PictureEraser : UserControl
  {
    /// <summary>
    /// Each wheel step checks the bound before applying the 1.2 factor, so zoom can end one step
    /// past it, e.g. 0.41 becomes about 0.342.
    /// </summary>
    private float cZoomMin = 0.4f;
    private float cZoomMax = 10.0f;

    /// <summary>
    /// Mouse down sets at most one of these, and mouse up clears all three.
    /// </summary>
    private bool mLeft;
    private bool mRight;
    private bool mMiddle;

    /// <summary>
    /// Anchor for middle-button panning, taken at middle-button down in picture-box coordinates.
    /// </summary>
    private int mPenX;
    private int mPenY;
    /// <summary>
    /// Size in bitmap pixels. CopyPixels covers offsets from -w/2 to +w/2, so a width of 10 paints
    /// an 11x11 square.
    /// </summary>
    private int mPenWidth = 10;
    private float mZoom = 1.0f;
    /// <summary>
    /// Screen rectangle of the dashed frame now on screen; a width of 0 means none is drawn.
    /// </summary>
    private Rectangle mLastFeedbackPos = new Rectangle(0, 0, 0, 0); 

    /// <summary>
    /// Rendered and background are the two sources; result mixes them per the mask; editor is
    /// result blended with background by mAlpha and is what is displayed.
    /// </summary>
    private Bitmap mRenderedBitmap;
    private Bitmap mBackgroundBitmap;
    private Bitmap mResultBitmap;
    private Bitmap mEditorBitmap;

    private BitmapMask mMask;    
    private Graphics mResultGraphics;
    private Pen mIndicatorPen;
    private bool mEraseMode = true;

    private System.Windows.Forms.PictureBox mPictureBox;
    /// <summary>
    /// Weight of the background in the editor display, from 0 to 255; below 16 the editor bitmap is
    /// a plain copy of the result.
    /// </summary>
    private int mAlpha;

    public event System.Action PictureChanged;

    public PictureEraser()
    {
      InitializeComponent();
      mLeft = mRight = false;      
      
      MouseWheel += new MouseEventHandler(this.OnMouseWheel);

      mResultGraphics = mPictureBox.CreateGraphics();
      mIndicatorPen = new Pen(Color.Black);
      mAlpha = 0;
    }

    public int PenWidth
    {
      get { return mPenWidth; }
      set { mPenWidth = value; }
    }

    /// <summary>
    /// Setting this rebuilds the whole editor bitmap, so a result bitmap must already exist.
    /// </summary>
    public int Alpha {
      get { return mAlpha; }
      set {
        mAlpha = value;
        GenerateEditorBitmap();
        mPictureBox.Image = mEditorBitmap;
        mPictureBox.Invalidate();
      }
    }

    public bool EraseMode
    {
      get { return mEraseMode; }
      set { mEraseMode = value; }
    }

    public BitmapMask Mask
    {
      get { return mMask; }
      set { mMask = value; }
    }

    public Bitmap Retouched
    {
      get { return mResultBitmap; }
    }

    public Bitmap Result
    {
      get { return mEditorBitmap; }
    }

    /// <summary>
    /// Replaces only the background and the mask; the rendered, result and editor bitmaps and the
    /// picture box stay as they were.
    /// </summary>
    internal void SetPicturesAndMask(Bitmap background, BitmapMask mask)
    {
      mBackgroundBitmap = background;

      if (mask == null)
        mMask = new BitmapMask(background.Width, background.Height);
      else
        mMask = new BitmapMask(mask);
    }

    /// <summary>
    /// Without a mask the result starts as a copy of the rendered bitmap; with one, each pixel is
    /// chosen by the mask. The box is then sized at the current zoom and recentred.
    /// </summary>
    public void SetPicturesAndMask(Bitmap pBackground, Bitmap pRendered, BitmapMask pMask = null, bool useMask = false /*dummy*/)
    {
      mBackgroundBitmap = pBackground;
      mRenderedBitmap = pRendered;

      if (pMask == null)
      {
        mMask = new BitmapMask(pBackground.Width, pBackground.Height);
        mResultBitmap = new Bitmap(mRenderedBitmap);
      } else
      {
        mMask = new BitmapMask(pMask);  
        mResultBitmap = mMask.Mask(mBackgroundBitmap, mRenderedBitmap);
      }

      GenerateEditorBitmap();
      mPictureBox.Image = mEditorBitmap;

      mPictureBox.Width = (int)(mResultBitmap.Width * mZoom);
      mPictureBox.Height = (int)(mResultBitmap.Height * mZoom);

      mResultGraphics = mPictureBox.CreateGraphics();

      CalculatePictureBoxLocationAndSize();
    }

    private void mVerandaImage_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        mLeft = true;
        mRight = false;
        mMiddle = false;
      }
      else if (e.Button == MouseButtons.Right)
      {
        mLeft = false;
        mRight = true;
        mMiddle = false;
      }
      else if (e.Button == MouseButtons.Middle)
      {
        mLeft = false;
        mRight = false;
        mMiddle = true;
        mPenX = e.X;
        mPenY = e.Y;
      }
    }

    /// <summary>
    /// Left copies from background in erase mode and from rendered otherwise; right does the
    /// reverse. Event coordinates are divided by zoom, e.g. e.X = 150 at zoom 1.5 hits pixel 100.
    /// </summary>
    private void mVerandaImage_MouseMove(object sender, MouseEventArgs e)
    {
      //if its middle button: change the offset of the picture
      if (mMiddle)
      {
        // A pan step is dropped whole, not clamped, if the box fits the control or would uncover
        // an edge, e.g. Width 200, box 300 at X = -50, dX = 60 gives 10 > 0, so dX = 0.
        int dX = e.X - mPenX;
        int dY = e.Y - mPenY;
        // left side
        if (mPictureBox.Width <= Width || (mPictureBox.Width > Width && mPictureBox.Location.X + dX > 0) || 
          (mPictureBox.Width > Width && mPictureBox.Location.X + dX + mPictureBox.Width < Width))
          dX = 0;
        // upper side
        if (mPictureBox.Height <= Height || (mPictureBox.Height > Height && mPictureBox.Location.Y + dY > 0) ||
          (mPictureBox.Height > Height && mPictureBox.Location.Y + dY + mPictureBox.Height < Height))
          dY = 0;

        if (dX != 0 || dY != 0)
        {
          mPictureBox.Location = new Point(mPictureBox.Location.X + dX, mPictureBox.Location.Y + dY);
          mPictureBox.Invalidate();
        }
      }

      // it is the left mouse button
      if (mLeft)
        CopyPixels(mEraseMode ? mBackgroundBitmap : mRenderedBitmap, (int)(e.X/mZoom), (int)(e.Y/mZoom));
      // it is the right mouse button
      if (mRight)
        CopyPixels(mEraseMode ? mRenderedBitmap : mBackgroundBitmap, (int)(e.X/mZoom), (int)(e.Y/mZoom));
      // otherwise we have move and need a selection rectangle
      if (mLeft || mRight)
        return;

      // Reached only while no painting button is held.
      DrawRectangleAroundCursor(e.Location);
    }

    /// <summary>
    /// DrawReversibleFrame works in screen coordinates and inverts pixels, so drawing the old
    /// rectangle again erases it before the new one is drawn. At pen 10 and zoom 1.5, w = 15.
    /// </summary>
    private void DrawRectangleAroundCursor(Point point)
    {
      var p = mPictureBox.PointToScreen(point);
      var w = (int)(mPenWidth * mZoom);
      var rect = new Rectangle(p.X - w / 2 + 1, p.Y - w / 2 + 1, w, w);

      if (rect != mLastFeedbackPos)
      {
        if (mLastFeedbackPos.Width > 0)
          ControlPaint.DrawReversibleFrame(mLastFeedbackPos, Color.White, FrameStyle.Dashed); // delete last rectangle
        ControlPaint.DrawReversibleFrame(mLastFeedbackPos = rect, Color.White, FrameStyle.Dashed); // draw current rectangle
      }
     }

    /// <summary>
    /// PictureChanged fires only if a left or right stroke just ended, not after a pan.
    /// </summary>
    private void mVerandaImage_MouseUp(object sender, MouseEventArgs e)
    {
      if (mLeft || mRight) //if we painted something, do events
      {
        if (PictureChanged != null)
          PictureChanged();
      }

      mLeft = mRight = mMiddle = false;
    }

    /// <summary>
    /// Keeps the bitmap point under the cursor fixed. With e.X = 100, box X = -20 and zoom 1, curX
    /// = 120; zooming to 1.2 gives newX = 100 - 144 = -44. An axis smaller than the control is
    /// centred instead.
    /// </summary>
    protected void OnMouseWheel(object sendre, MouseEventArgs e)
    {
      if (mResultBitmap == null)
        return;
      float curX = (e.X - mPictureBox.Location.X) / mZoom;
      float curY = (e.Y - mPictureBox.Location.Y) / mZoom;

      //scale the bitmap according to mouse wheel
      if(e.Delta < 0 && mZoom > cZoomMin)
      {
        mZoom /= 1.2f;

        mPictureBox.Width = (int)(mResultBitmap.Width * mZoom);
        mPictureBox.Height = (int)(mResultBitmap.Height * mZoom);
      }
      
      if(e.Delta > 0 && mZoom < cZoomMax)
      {
        mZoom *= 1.2f;

        mPictureBox.Width = (int)(mResultBitmap.Width * mZoom);
        mPictureBox.Height = (int)(mResultBitmap.Height * mZoom);
      }

      int newX = e.X - (int)(curX * mZoom);
      int newY = e.Y - (int)(curY * mZoom);

      if (Width > mPictureBox.Width)
        newX = (Width - mPictureBox.Width) / 2;
      if (Height > mPictureBox.Height)
        newY = (Height - mPictureBox.Height) / 2;

      mPictureBox.Location = new Point(newX, newY);
    }

    private void mVerandaImage_MouseHover(object sender, EventArgs e)
    {
      Focus();
    }

    /// <summary>
    /// The stored frame is inverted back and forgotten, so the next move draws a fresh one instead
    /// of inverting a stale position.
    /// </summary>
    private void mVerandaImage_Paint(object sender, PaintEventArgs e)
    {
      if (mLastFeedbackPos.Width > 0)
      {
        ControlPaint.DrawReversibleFrame(mLastFeedbackPos, Color.White, FrameStyle.Dashed);
        mLastFeedbackPos.Width = 0;
      }
    }

    private void PictureEraser_Resize(object sender, EventArgs e)
    {
      if (mResultBitmap == null)
        return;

      CalculatePictureBoxLocationAndSize();
    }

    /// <summary>
    /// Centres the box along any axis where it is smaller than the control, otherwise pins that
    /// axis to 0.
    /// </summary>
    private void CalculatePictureBoxLocationAndSize()
    {
      var newX = 0;
      var newY = 0;

      if (Width > mPictureBox.Width)
        newX = (Width - mPictureBox.Width) / 2;
      if (Height > mPictureBox.Height)
        newY = (Height - mPictureBox.Height) / 2;

      mPictureBox.Location = new Point(newX, newY);
    }

    /// <summary>
    /// Each channel is (b*alpha + r*(255-alpha)) &gt;&gt; 8, e.g. alpha 128, b = 200, r = 100 gives
    /// 38300 &gt;&gt; 8 = 149. The loops use the background's size, so all bitmaps are read as the
    /// same size.
    /// </summary>
    private void GenerateEditorBitmap()
    {
      if (mAlpha < 16)
      {
        mEditorBitmap = new Bitmap(mResultBitmap);
        return;
      }

      mEditorBitmap = new Bitmap(mResultBitmap);
      var picBack = new LockBitmap(mBackgroundBitmap);
      picBack.LockBits();
      var picRet  = new LockBitmap(mResultBitmap);
      picRet.LockBits();
      var picEd = new LockBitmap(mEditorBitmap);
      picEd.LockBits();

      for (int y = 0; y < picBack.Height; y++)
      {
        for (int x = 0; x < picBack.Width; x++)
        {      
          Color b = picBack.GetPixel(x, y);
          Color r = picRet.GetPixel(x, y);

          int newRed = (b.R * mAlpha + r.R * (255 - mAlpha)) >> 8;
          int newGreen = (b.G * mAlpha + r.G * (255 - mAlpha)) >> 8;
          int newBlue = (b.B * mAlpha + r.B * (255 - mAlpha)) >> 8;

          
          picEd.SetPixel(x, y, Color.FromArgb(newRed, newGreen, newBlue));
        }      
      }  
     
      picBack.UnlockBits();
      picRet.UnlockBits();
      picEd.UnlockBits();
    }

    /// <summary>
    /// The mask gets true where the pixel came from the rendered bitmap, detected by reference. The
    /// result is written first and read back for blending, and only the touched editor pixels are
    /// refreshed. Pixels outside the bitmap are skipped.
    /// </summary>
    void CopyPixels(Bitmap pFrom, int pX, int pY)
    {
      bool toRendered = ReferenceEquals(pFrom, mRenderedBitmap);
      for (int i = -mPenWidth / 2; i <= mPenWidth / 2; ++i)
      {
        int x = pX + i;
        for (int ii = -mPenWidth / 2; ii <= mPenWidth / 2; ++ii)
        {
          int y = pY + ii;
          if (x >= 0 && y >= 0 && x < mResultBitmap.Width && y < mResultBitmap.Height)
          {
            mResultBitmap.SetPixel(x, y, pFrom.GetPixel(x, y));
            int newRed, newGreen, newBlue;
            var b = mBackgroundBitmap.GetPixel(x, y);
            var r = mResultBitmap.GetPixel(x, y);

            // calculate alpha blending
            newRed = (b.R * mAlpha + r.R * (255 - mAlpha)) >> 8;
            newGreen = (b.G * mAlpha + r.G * (255 - mAlpha)) >> 8;
            newBlue = (b.B * mAlpha + r.B * (255 - mAlpha)) >> 8;

            mEditorBitmap.SetPixel(x, y, Color.FromArgb(newRed, newGreen, newBlue));
            mMask[x, y] = toRendered;
          }
        }
      }

      // Reassigns the image so the picture box shows the changed pixels.
      mPictureBox.Image = mEditorBitmap;
    }

    private void InitializeComponent()
    {
      mPictureBox = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(mPictureBox)).BeginInit();
      SuspendLayout();
      // 
      // mPictureBox
      // 
      mPictureBox.BackColor = System.Drawing.Color.Transparent;
      mPictureBox.Location = new System.Drawing.Point(31, 20);
      mPictureBox.Name = "mVerandaImage";
      mPictureBox.Size = new System.Drawing.Size(157, 128);
      mPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
      mPictureBox.TabIndex = 2;
      mPictureBox.TabStop = false;
      mPictureBox.Paint += new System.Windows.Forms.PaintEventHandler(mVerandaImage_Paint);
      mPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(mVerandaImage_MouseDown);
      mPictureBox.MouseHover += new System.EventHandler(mVerandaImage_MouseHover);
      mPictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(mVerandaImage_MouseMove);
      mPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(mVerandaImage_MouseUp);
      // 
      // PictureEraser
      // 
      Controls.Add(mPictureBox);
      Location = new System.Drawing.Point(0, 0);
      Name = "PictureEraser";
      Size = new System.Drawing.Size(232, 174);
      Dock = DockStyle.Fill;
      Resize += new EventHandler(PictureEraser_Resize);
      ((System.ComponentModel.ISupportInitialize)(mPictureBox)).EndInit();
      ResumeLayout(false);
    }

    /// <summary>
    /// Fits the box to the given size at the origin and derives zoom from the width ratio, e.g. 800
    /// / 400 gives 2.
    /// </summary>
    internal void Reset(Size size)
    {
      // reset all zooms and offsets
      Size = size;
      mPictureBox.Width = size.Width;
      mPictureBox.Height = size.Height;
      mPictureBox.Location = new Point();
      if (mResultBitmap != null)
        mZoom = (float)mPictureBox.Width/mResultBitmap.Width;
      else
        mZoom = 1.0f;
    }    

    /// <summary>
    /// The background and rendered bitmaps passed to SetPicturesAndMask are disposed here too, so
    /// callers must not use them afterwards.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (mBackgroundBitmap != null)
          mBackgroundBitmap.Dispose();
        mBackgroundBitmap = null;
        if (mRenderedBitmap != null)
          mRenderedBitmap.Dispose();
        mRenderedBitmap = null;
        if (mResultBitmap != null)
          mResultBitmap.Dispose();
        mResultBitmap = null;
        if (mResultGraphics != null)
          mResultGraphics.Dispose();
        mResultGraphics = null;
        mMask = null;        
      }
      base.Dispose(disposing);
    }
  }
}
