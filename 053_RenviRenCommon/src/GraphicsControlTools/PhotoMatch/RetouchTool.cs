/*
 * Lets the user retouch a rendered scene against a background photo using three bitmaps: a
 * background supplied by the caller, a render made by the offscreen renderer at the background's
 * size, and the retouched result produced by the PictureEraser. When the tool attaches, it
 * subscribes to the retouch control's pen size, alpha and paint-mode events and shows the panel.
 * If NeedToRender is set, it also renders and hands the background and the render to the eraser.
 * When it detaches, it resets the eraser, unsubscribes and hides the panel. SetImages restores a
 * saved state that includes a mask and clears NeedToRender, so the next attach does not render
 * again.
 */
using System;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Tools;
using System.Drawing;
using RenviRen.Common.Controls.PhotoMatch;
using System.Windows.Forms;
using RenviRen.Common.PhotoMatch;
using Welnevan.VisualModeler3.Utils;

namespace RenviRen.Common.GraphicsControlTools.PhotoMatch
{
    public class RetouchTool : GraphicsControlTool, IDisposable
    {
        private Panel _panel;

        /// <summary>
        /// Starts true so the first attach renders. RenderBitmap and SetImages clear it, and
        /// SetImages sets it again when any of its arguments is null.
        /// </summary>
        private bool _needToRender = true;
        public event Action<bool> NeedToRenderChanged;
        public bool NeedToRender
        {
          get { return _needToRender; }
          set
          {
            // The event fires on every assignment, even when the value does not change.
            _needToRender = value;
            if (NeedToRenderChanged != null)
              NeedToRenderChanged(value);
          }
        }

        public PictureEraser _pictureEraser;
        public PictureEraser PictureEraser
        {
            // The eraser is created on first use through this property; the event handlers below
            // use the field directly.
            get { return _pictureEraser ?? (_pictureEraser = new PictureEraser()); }
        }

        public bool IsAttached { get; private set; }

        public Bitmap BackgroundBitmap { get; private set; }
        public Bitmap RenderedBitmap { get; private set; }
        public Bitmap RetouchedBitmap { get; private set; }
        private readonly IRetouchControl _retouchControl;
      private readonly SafeOffscreenRenderer _offscreenRenderer;


        public RetouchTool(VisualScene scene, SafeOffscreenRenderer offscreenRenderer, IRetouchControl retouchControl)
            : base(scene)
        {
            _offscreenRenderer = offscreenRenderer;
            _retouchControl = retouchControl;
        }

        public void AttachToRetouchControlEvents()
        {
            if (_retouchControl == null)
                return;
            _retouchControl.OnPenSizeChanged += SliderPenSize_ValueChanged;
            _retouchControl.OnAlphaChanged += SliderAlpha_ValueChanged;
            _retouchControl.OnPaintModeChanged += OnPaintModeChanged;
        }

        public void DetachFromRetouchControlEvents()
        {
            if (_retouchControl == null)
                return;
            _retouchControl.OnPenSizeChanged -= SliderPenSize_ValueChanged;
            _retouchControl.OnAlphaChanged -= SliderAlpha_ValueChanged;
            _retouchControl.OnPaintModeChanged -= OnPaintModeChanged;
        }
        

    void SliderAlpha_ValueChanged(int value)
    {
      // Scales the slider value by 32, so a slider value of 4 gives an alpha of 128.
      _pictureEraser.Alpha = value * 32;
    }

    void SliderPenSize_ValueChanged(int value)
    {
      // Pen width grows with the square of the slider value: 0 gives 1 and 3 gives 10. OnAttached
      // uses the same formula.
      _pictureEraser.PenWidth = 1 + value * value;
    }
    
    void OnPaintModeChanged(bool erase)
    {
      _pictureEraser.EraseMode = erase;
    }
      

        public void SetRetouchPanel(Panel pPanel)
        {
            _panel = pPanel;
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // Layout of the control stays suspended while handlers are hooked and the render is
            // made, and it is resumed below.
            _retouchControl.SuspendLayout();
            AttachToRetouchControlEvents();
            if (_panel != null)
                _panel.Visible = true;
            if (NeedToRender)
            {
            RenderBitmap(true);
            // Sets the pen width from the control's current pen size, because the handlers only
            // react to later changes.
            PictureEraser.PenWidth = 1 + _retouchControl.PenSize * _retouchControl.PenSize;
                PictureEraser.SetPicturesAndMask(BackgroundBitmap, RenderedBitmap);
                RetouchedBitmap = PictureEraser.Retouched;
            }

            
            _retouchControl.ResumeLayout();
            IsAttached = true;
        }

        protected override void OnDetached()
        {
            base.OnDetached();
            // Reads _panel.Size and _panel.Visible directly, so SetRetouchPanel must have been
            // called before the tool detaches.
            PictureEraser.Reset(_panel.Size);
            DetachFromRetouchControlEvents();
            _panel.Visible = false;
            IsAttached = false;
        }

        public void RenderBitmap(bool pLeaveInvisible)
        {
            // Disposes the previous render before replacing it.
            if (RenderedBitmap != null)
                RenderedBitmap.Dispose();
          // Renders at the background's dimensions so the two bitmaps line up pixel for pixel in
          // the eraser, which means BackgroundBitmap must already be set.
          RenderedBitmap = _offscreenRenderer.RenderBitmap(BackgroundBitmap.Size.Width, BackgroundBitmap.Size.Height);
          NeedToRender = false;
        }

        

        public void SetBackgroundImage(Bitmap image)
        {
            // Only stores the reference; ChangeBackgroundImage also re-renders and re-feeds the
            // eraser.
            BackgroundBitmap = image;
        }

        public void ChangeBackgroundImage(Bitmap image)
        {
            SetBackgroundImage(image);
            RenderBitmap(true);
            PictureEraser.SetPicturesAndMask(BackgroundBitmap, RenderedBitmap);
        }

        public void SetImages(Bitmap background, Bitmap rendered, BitmapMask mask)
        {

            // If any input is missing, the retouched image is cleared and the next attach renders
            // from scratch.
            if(background == null || rendered == null ||mask == null)
            {
                RetouchedBitmap = null;
                NeedToRender = true;
                return;
            }
            NeedToRender = false;
            // Passes copies of the background and the render, so the eraser works on its own
            // bitmaps and BackgroundBitmap and RenderedBitmap stay unchanged.
            PictureEraser.SetPicturesAndMask(new Bitmap(background),new Bitmap(rendered),mask);
            RetouchedBitmap = PictureEraser.Retouched;

        }

        public void Dispose()
        {

            // The background was passed in by the caller but is disposed here as well, so the
            // caller must not use it after Dispose.
            DetachFromRetouchControlEvents();
            if (BackgroundBitmap != null)
                BackgroundBitmap.Dispose();

            if (RenderedBitmap != null)
                RenderedBitmap.Dispose();

            if (RetouchedBitmap != null)
                RetouchedBitmap.Dispose();
            
            BackgroundBitmap = null;
            RenderedBitmap = null;
            RetouchedBitmap = null;
            _pictureEraser = null;
              
        }
    }
}
