/*
 * Turns retouch button clicks and slider moves into events for a host. The eraser and brush
 * buttons both raise OnPaintModeChanged, with true for erase and false for brush. The sliders
 * raise the size and alpha events with their current value, and cancel and save raise events with
 * no arguments. SetPhotoView binds both sliders to the photo view's pen properties.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Forms;
using RenviRen.Common.TypeSafeBinding;

namespace RenviRen.Common.Controls.PhotoMatch
{
   public partial class RetouchControl : UserControl, IRetouchControl
   {
      private RenviRen.Common.PhotoMatch.PhotoView _photoView;

      /// <summary>
      /// Reading gives only the group panel's state, but setting also turns the save button on or
      /// off.
      /// </summary>
      public bool IsEnabled
      {
         get { return gpRetouch.Enabled; }
         set
         {
            gpRetouch.Enabled = value;
            btnSaveImage.Enabled = value;
         }
      }

      public int PenSize
      {
         get { return trackBarPenSize.Value; }
      }

      public int PenAlpha
      {
         get { return trackBarAlpha.Value; }
      }

      public event Action<bool> OnPaintModeChanged;
      public event Action<int> OnPenSizeChanged;
      public event Action<int> OnAlphaChanged;
      public event Action OnRetouchCancelled;
      public event Action OnImageSave;

      public RetouchControl()
      {
         InitializeComponent();
      }

      /// <summary>
      /// Runs the parameterless constructor first, so the child controls already exist when the
      /// control is added to the container.
      /// </summary>
      public RetouchControl(IContainer container) : this()
      {
         container.Add(this);
      }

      private void btnRetouchEraser_Click(object sender, EventArgs e)
      {
         CallPaintModeChanged(true);
      }

      private void btnRetouchBrush_Click(object sender, EventArgs e)
      {
         CallPaintModeChanged(false);
      }

      private void btnCancelRetouch_Click(object sender, EventArgs e)
      {
         if (OnRetouchCancelled != null)
         {
            OnRetouchCancelled();
         }
      }

      private void trackBarPenSize_ValueChanged(object sender, EventArgs e)
      {
         if (OnPenSizeChanged != null)
         {
            OnPenSizeChanged(trackBarPenSize.Value);
         }
      }

      private void trackBarAlpha_ValueChanged(object sender, EventArgs e)
      {
         if (OnAlphaChanged != null)
         {
            OnAlphaChanged(trackBarAlpha.Value);
         }
      }

      private void btnSaveImage_Click(object sender, EventArgs e)
      {
         if (OnImageSave != null)
         {
            OnImageSave();
         }
      }

      /// <summary>
      /// Every event is raised only when it has subscribers; with none, a click does nothing.
      /// </summary>
      private void CallPaintModeChanged(bool erase)
      {
         if (OnPaintModeChanged != null)
         {
            OnPaintModeChanged(erase);
         }
      }

      public void SetLocalizedTexts(Localization localization)
      {
         gpRetouch.Text = localization["PhotoRetouch"];
         lblPen.Text = localization["PhotoPen"];
         lblAlpha.Text = localization["PhotoAlpha"];
         btnSaveImage.Text = localization["PhotoSave"];
      }

      public void SetPhotoView(RenviRen.Common.PhotoMatch.PhotoView view)
      {
         _photoView = view;

         // Removes any binding left from an earlier call, so that only the new view drives the
         // slider.
         trackBarAlpha.DataBindings.Clear();
         BindingHelper.Bind(trackBarAlpha, c => c.Value, _photoView, d => d.RetouchPenAlpha);

         trackBarPenSize.DataBindings.Clear();
         BindingHelper.Bind(trackBarPenSize, c => c.Value, _photoView, d => d.RetouchPenSize);
      }

      /// <summary>
      /// Forwards to Control.SuspendLayout, so callers that hold only the interface can batch
      /// layout changes.
      /// </summary>
      void IRetouchControl.SuspendLayout()
      {
         this.SuspendLayout();
      }

      void IRetouchControl.ResumeLayout()
      {
         this.ResumeLayout();
      }
   }
}
