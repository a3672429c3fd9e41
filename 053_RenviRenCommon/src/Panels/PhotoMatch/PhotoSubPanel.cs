using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Welnevan.AppFwExt.Workflow;
using Welnevan.DebugUtils;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Presentation.UI;
using Welnevan.VisualModeler3.Tools;
using RenviRen.Common.Controls.PhotoMatch;
using RenviRen.Common.GraphicsControlTools.PhotoMatch;
using RenviRen.Common.PhotoMatch;
using RenviRen.Common.ProjectViews;

namespace RenviRen.Common.Panels.PhotoMatch
{
    /// <summary>
    /// Abstract PhotoSubPanel. You must inherit this class with PhotoCalibratePanel, PhotoReflectPanel, PhotoShadowPanel 
    /// to get methods to support PhotoMatch Workflow and get OnClosing action
    /// and restoring view function.
    /// </summary>
    public abstract class PhotoSubPanel : RenviRenPhasePanel
    {
        #region Items

        /// <summary>
        /// To store a photo file path.
        /// </summary>
        protected string _photoPath;

        /// <summary>
        /// To store photo bitmap.
        /// </summary>
        protected Bitmap _backgroundBitmap;

        /// <summary>
        /// Panel for a retouch tool.
        /// </summary>
        protected Panel _retouchPanel;

        /// <summary>
        /// Tool for a retouch feature.
        /// </summary>
        protected IRetouchControl _retouchControl;

        /// <summary>
        /// Retouch tool for a retouch feature.
        /// </summary>
        protected RetouchTool _retouchTool;

        /// <summary>
        /// Camera with a photo.
        /// </summary>
		protected PerspectiveCamera _savedCamera;

        /// <summary>
        /// Context object to collecting many information.
        /// </summary>
        protected PhotoMatchContext _context;
        
        #endregion

        #region Events

        /// <summary>
        /// Once user pushes 'Finalize' button, this event is called
        /// </summary>
        public event Action OnFinalize;

        public event Action<Panel> OnChangeToRetouch;

        public event Action OnChangeToModel;

        #endregion

        #region Properties

        /// <summary>
        /// To get a retouch panel.
        /// </summary>
        public Panel RetouchPanel
        {
            get
            {
                // The panel is created lazily and hidden. Its only child is the eraser of
                // RetouchTool, and creating the tool calls back into this property. The guard
                // against null stops that callback from creating a second panel.
                if (_retouchPanel == null)
                {
                    _retouchPanel = new Panel()
                    {
                        Visible = false,
                        Margin = new Padding(0),
                        BorderStyle = BorderStyle.FixedSingle
                    };
                    _retouchPanel.Controls.Add(RetouchTool.PictureEraser);
                }
                return _retouchPanel;
            }
        }



        /// <summary>
        /// To get a internal retouch tool. This retouch tool is from GraphicsControlTools.
        /// </summary>
        protected RetouchTool RetouchTool
        {
            get
            {
                if (_retouchTool == null)
                {
                    // The tool needs _context and _contentApp, so it must not be used on an
                    // instance built with the parameterless constructor.
                    _retouchTool = new RetouchTool(_context.Scene, _contentApp.OffscreenRenderer, _retouchControl);
                    _retouchTool.SetRetouchPanel(this.RetouchPanel);
                }
                return _retouchTool;
            }
        }

        /// <summary>
        /// To get a GraphicsControl.
        /// </summary>
        protected GraphicsControl GraphicsControl
        {
            get
            {
                return _contentApp.GraphicsControl;
            }
        }

        /// <summary>
        /// To get a localization information.
        /// </summary>
        protected Localization Localization
        {
            get
            {
                return _context.Localization;
            }
        }

        #endregion

        #region Field
        protected float _imageAspect = 1f;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor to initialize a object because child object must be initialized without ContenpApplication class.
        /// So you have to initialize childs object in this function later.
        /// </summary>
        public PhotoSubPanel()
        {
        }

        /// <summary>
        /// Constructor to initialize a object because  child must be initialized without ContentApplication class.
        /// So you have to intiailize childs object in this function.
        /// </summary>
        /// <param name="app">ContentApplication</param>
        /// <param name="retouchControl">Object reference for a retouch feature.</param>
        /// <param name="provider">Context to collecting many information.</param>
        public PhotoSubPanel(ContentApplication app, IRetouchControl retouchControl,PhotoMatchContext provider)
            : base(app)
        {
            _retouchControl = retouchControl;
            _context = provider;
        }
        #endregion

        #region Protected function
        /// <summary>
        /// Entered a mode.
        /// </summary>
        /// <param name="tc"></param>
        protected override void OnPhaseEntered(LocalTransitionContext tc)
        {
            base.OnPhaseEntered(tc);
            // On entering, any tool left over from another phase is removed. The retouch tool of
            // this panel is kept.
            if (GraphicsControl.UserTool != null && GraphicsControl.UserTool!=_retouchTool)
            {
                GraphicsControl.UserTool = null;
            }
        }

        /// <summary>
        /// Left a mode.
        /// </summary>
        /// <param name="tc"></param>
        protected override void OnPhaseLeft(LocalTransitionContext tc)
        {
            base.OnPhaseLeft(tc);
        }

        /// <summary>
        /// When Application closed.
        /// </summary>
        public override void OnClosingApplication()
        {
            // The tool and panel are disposed and set to null, so a later access of RetouchTool or
            // RetouchPanel would build new ones.
            if (_retouchTool != null)
            {
                _retouchTool.Dispose();
            }
            _retouchTool = null;
            if (_retouchPanel != null)
            {
                _retouchPanel.Dispose();
            }
            _retouchPanel = null;
            base.OnClosingApplication();
        }

        /// <summary>
        /// Clear a photo. That will be to set null to background bitmap and background bitmap in a graphiccontrol.
        /// </summary>
        public virtual void ClearPhoto()
        {
            _backgroundBitmap = null;
            _photoPath = null;
            GraphicsControl.BackgroundImage = null;
        }

        /// <summary>
        /// To resize graphiccontrol panel with the aspect of photo.
        /// </summary>
        public virtual void ResizeGraphicsControlPanel()
        {
            // The 10 pixel padding is taken off both sides of the content area before fitting.
            float panelPadding = 10;
            float availableWidth = _context.ContentWidth - panelPadding;
            float availableHeight = _context.ContentHeight - panelPadding;
            
            // idealWidth is the height that fits the full available width, and idealHeight is the
            // width that fits the full available height.
            float idealWidth = availableWidth/_imageAspect;
            float idealHeight = availableHeight*_imageAspect;
            int graphicPanelWidth;
            int graphicPanelHeight;
            // The photo fills the full width when that height still fits. For example, content
            // 800x600 gives 790x590. At aspect 1.5, idealWidth is 526.67, which is at most 590, so
            // the panel is 790x526. At aspect 0.75, idealWidth is 1053.3, so the panel is 442x590
            // instead.
            if (idealWidth <= availableHeight)
            {
                graphicPanelHeight = (int) idealWidth;
                graphicPanelWidth = (int) availableWidth;
            }
            else
            {
                graphicPanelWidth = (int)idealHeight;
                graphicPanelHeight = (int)availableHeight;
            }
            Panel container = _context.ContainerPanel;
            // Docking must be turned off, or the explicit size and location below would be
            // overridden by the parent layout.
            container.Dock = DockStyle.None;
            // Size and location are only assigned when they differ, which avoids extra layout
            // passes on repeated resizes.
            if (container.Width != graphicPanelWidth)
            {
                container.Width = graphicPanelWidth;
            }
            if (container.Height != graphicPanelHeight)
            {
                container.Height = graphicPanelHeight;
            }
            // The panel is centred in the padded area and shifted by 2 pixels. With the 790x526
            // example, the location is (2, 34).
            int locationX = (int)((availableWidth - graphicPanelWidth) / 2) + 2; 
            int locationY = (int)((availableHeight - graphicPanelHeight) / 2) + 2;
            if (container.Location.X != locationX || container.Location.Y != locationY)
            {
                container.Location = new Point(locationX, locationY);
            }
        }

        /// <summary>
        /// Set a photo. Derived panels override this to load the photo.
        /// </summary>
        /// <param name="path">photo path</param>
        protected virtual void SetPhoto(string path)
        {
        }

        protected virtual void TryApplyBackgroundImage(Bitmap image, string path)
        {
            ApplyImageAndResizePanel(image, path);
        }

        #region Private functions
        
        /// <summary>
        /// When you require to change photo in graphic control, you have to use a function to process.
        /// </summary>
        /// <param name="image">A photo.</param>
        /// <param name="path">A photo file path.</param>
        private void ApplyImageAndResizePanel(Bitmap image, string path)
        {
            // A null image leaves the current photo, path and aspect unchanged.
            if (image == null)
            {
                return;
            }
            try
            {
                // The image is copied and limited to the renderer's size before anything is
                // stored, so the panel never keeps the caller's bitmap. The copy also fixes the
                // aspect used for layout.
                image = _contentApp.OffscreenRenderer.ToLimitedBitmap(new Bitmap(image));
                this.GraphicsControl.BackgroundImage = image;
                _backgroundBitmap = image;
                _photoPath = path;
                // The aspect is width over height, so a 1200x800 photo gives 1.5.
                // ResizeGraphicsControlPanel depends on this value being set first.
                _imageAspect = image.Width / (float)image.Height;

                // Resize panel.
                ResizeGraphicsControlPanel();
            }
            catch
            {
                // Any failure while copying, limiting or laying out shows the error and clears the
                // photo, path and view background, so no half-applied photo remains.
                ShowErrorMessage(Localization["PhotoCalibrationFileOpenError"] + "\"" + _photoPath + "\"");
                ClearPhoto();
            }
        }
        #endregion

        #endregion

        #region Public functions
        /// <summary>
        /// Return the current view of the photo.
        /// </summary>
        /// <param name="name">View name</param>
        /// <returns>Current photo view</returns>
        public virtual ProjectView GetCurrentPhotoView(string name)
        {
            return null;
        }

        /// <summary>
        /// Apply a photoview to a general panel. This restores a photo, a mask bmp(bitmap), a camera and model to match.
        /// </summary>
        /// <param name="photoView">A photoview instance which is saved</param>
        /// <returns>true-Success:false-fail</returns>
        public virtual bool RestorePhotoView(PhotoView photoView)
        {
            // Any active tool is dropped first, so the mask path can attach the retouch tool
            // again.
            GraphicsControl.UserTool = null;

            // A view that has a mask is restored into retouch mode, and a view without one ends in
            // model mode.
            if (photoView.Mask != null)
            {
                _backgroundBitmap = photoView.BackgroundBitmap;

                ApplyImageAndResizePanel(photoView.BackgroundBitmap, photoView.BackgroundFullPath);

                SwitchToRetouch();
            }

            // This applies the view's background again through TryApplyBackgroundImage, which
            // derived panels can override. If the view has no path, the photo is cleared.
            ApplyImageFromPhotoView(photoView);

            if (photoView.Mask != null)
            {
                // The container is docked to fill after the resize placed it, so the retouch view
                // takes the whole host area.
                this._context.ContainerPanel.Dock = DockStyle.Fill;
                BitmapMask overlay = photoView.Mask;
                int size = System.Math.Max(photoView.Mask.Width, photoView.Mask.Height);
                // A mask whose larger side is over the renderer limit cannot match the limited
                // background. It is replaced by an empty mask the size of the background.
                if (_contentApp.OffscreenRenderer.ImageSizeLimit < size)
                {
                    overlay = new BitmapMask(_backgroundBitmap.Width, _backgroundBitmap.Height);
                }

                RetouchTool.SetImages(_backgroundBitmap, RetouchTool.RenderedBitmap, overlay);
                RetouchTool.PictureEraser.Reset(RetouchPanel.Size);
            }
            else
            {
                SwitchToModel();
            }

            return true;
        }

        /// <summary>
        /// reset all
        /// </summary>
        public virtual void ResetAll()
        {
        }

        /// <summary>
        /// Swicth to retouch.
        /// </summary>
        public virtual void SwitchToRetouch()
        {
            // If the retouch tool is already attached, this returns early, so repeated calls do
            // not reset the eraser or raise the event again.
            if (RetouchTool.IsAttached)
            {
                return;
            }

            RetouchTool.SetBackgroundImage(_backgroundBitmap);

            GraphicsControl.UserTool = RetouchTool;
            // TopImage is cleared so that only the photo under retouch is shown.
            GraphicsControl.TopImage = null;

            _retouchControl.IsEnabled = true;

            // Handlers get the retouch panel to host it. The eraser is reset afterwards so that it
            // uses the panel's size at that point.
            if (this.OnChangeToRetouch != null)
            {
                this.OnChangeToRetouch(RetouchPanel);
            }


            RetouchTool.PictureEraser.Reset(RetouchPanel.Size);
        }

        /// <summary>
        /// switch to match camera
        /// </summary>
        public virtual void SwitchToMatchCamera()
        {
            SwitchToModel();
        }

        /// <summary>
        /// To change to a model view to show photo and model together.
        /// </summary>
        public virtual void SwitchToModel()
        {
            GraphicsControl.UserTool = null;
            _retouchControl.IsEnabled = false;

            if (OnChangeToModel != null)
            {
                OnChangeToModel();
            }
        }

        /// <summary>
        /// Set localized texts related with buttons
        /// </summary>
        public virtual void SetLocalizedTexts()
        {
        }

        /// <summary>
        /// If you call this function, you can get a photo path from photoview.
        /// </summary>
        /// <param name="photoView">Photoview instance</param>
        protected void ApplyImageFromPhotoView(PhotoView photoView)
        {
            // The path, not the bitmap, decides whether a photo is applied. A view with a bitmap
            // but an empty path clears the photo.
            if (!string.IsNullOrEmpty(photoView.BackgroundFullPath))
            {
                TryApplyBackgroundImage(photoView.BackgroundBitmap, photoView.BackgroundFullPath);
                return;
            }

            ClearPhoto();
        }
        /// <summary>
        /// If OnFinalize that indicates finishing calibration is not null, this method call a function OnFinalize.
        /// </summary>
        protected void CallOnFinalize()
        {
			if (OnFinalize != null)
			{
				OnFinalize();
			}
		}

        /// <summary>
        /// Load the image file and return a bitmap that has background image.
        /// </summary>
        /// <param name="path">Target file path</param>
        /// <returns>Bitmap that has image</returns>
        protected Bitmap GetBackgroundBitmap(string path)
        {
            Bitmap bitmap = null;

            // The file is opened with shared read/write access, so it can be read while another
            // program holds it open. A missing or locked file throws from File.Open to the caller,
            // because File.Open sits outside the try block.
            using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                try
                {
                    // Image.FromStream is copied into a Bitmap so the result does not depend on
                    // the stream, which is closed when the using block ends.
                    bitmap = new Bitmap(Image.FromStream(stream));
                    bitmap = _contentApp.OffscreenRenderer.ToLimitedBitmap(bitmap);
                }
                catch
                {
                    ShowErrorMessage(Localization["PhotoCalibrationFileOpenError"] + "\" " + path+ "\"");
                    ClearPhoto();
                }
            }

            // This returns null when decoding or limiting fails, after the error has been shown
            // and the photo cleared.
            return bitmap;
        }

        /// <summary>
        /// Load a file file from user-specified place.
        /// </summary>
        protected void LoadBackground()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = Localization["PhotoTitle"];
            dlg.Filter = Localization["PhotoFilter"];

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK && dlg.CheckFileExists)
            {
                SetPhoto(dlg.FileName);
            }
        }

        /// <summary>
        /// Show an error message box with localizationized message
        /// </summary>
        /// <param name="msg">Localization message</param>
        protected void ShowErrorMessage(string msg)
        {
            MessageBox.Show(_contentApp.MainForm, msg, Localization["Error"], MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

        /// <summary>
        /// Reset a a photo camera to the saved photo camera. That is, if photo repetitively moves,It resets to original camera for a photo.
        /// </summary>
        protected void ResetCamera()
        {
            // ResetCamera needs SaveCamera to have been called first. A clone is assigned so that
            // later camera moves do not change the saved copy.
            Expect.ShouldBeTrue(
                _savedCamera != null, Localization["PhotoCameraError"]);
            GraphicsControl.Camera = _savedCamera.Clone();
        }

        /// <summary>
        /// Apply Retouch images automatically.
        /// </summary>
        protected void CreateViewWithRetouchedImageIfNeeded()
        {
            // This only acts when a photo is loaded and the retouch tool is not yet attached. The
            // view is then stored under the name "temp".
            if (!RetouchTool.IsAttached && _backgroundBitmap != null)
            {
                SwitchToRetouch();
                RetouchTool.NeedToRender = true;
                _context.PhotoViews.SetCurrentView(GetCurrentPhotoView("temp"));
            }
        }

        /// <summary>
        /// Save a picture after finalizing retouch pictures.
        /// </summary>
        /// <param name="fileName">File name</param>
        public void SaveImage(string fileName)
        {
            // Nothing is asked or saved when the eraser has no retouched bitmap.
            Bitmap bitmap = RetouchTool.PictureEraser.Retouched;

            if (bitmap != null)
            {
                var dlg = new System.Windows.Forms.SaveFileDialog();
                dlg.Filter = Localization["SaveImageFileFilter"]; ;
                dlg.Title = Localization["SaveImageFileTitle"];
                dlg.CheckPathExists = true;
                dlg.RestoreDirectory = true;
                dlg.FileName = fileName;

                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string path = dlg.FileName;

                    string extension = Path.GetExtension(path).Substring(1);
                    System.Drawing.Imaging.ImageFormat format = System.Drawing.Imaging.ImageFormat.Png;
                    // Only the lowercase jpg, jpeg and jpe extensions save as JPEG. Every other
                    // extension, including uppercase ones, saves as PNG data.
                    if (extension == "jpg" || extension == "jpeg" || extension == "jpe")
                    {
                        format = System.Drawing.Imaging.ImageFormat.Jpeg;
                    }

                    try
                    {
                        bitmap.Save(path, format);
                    }
                    catch (Exception ex)
                    {
                        ShowErrorMessage(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Save a cameras. That is, you can get cameras for backup. 
        /// </summary>
        /// <param name="camera"></param>
        public void SaveCamera(PerspectiveCamera camera)
        {
            _savedCamera = camera;
        }
        #endregion

        #region UI events
        /// <summary>
        /// Action when a container property is changed
        /// </summary>
        public void ContentContainer_OnHostPanelResized()
        {
            // The panel is laid out first so its fitted size and location can be copied to the
            // retouch panel. The container is then docked to fill.
            ResizeGraphicsControlPanel();
            Size size = _context.ContainerPanel.Size;
            Point location = _context.ContainerPanel.Location;

            _context.ContainerPanel.SuspendLayout();
            _context.ContainerPanel.Dock = DockStyle.Fill;
            _context.ContainerPanel.BorderStyle = BorderStyle.None;
            _context.ContainerPanel.ResumeLayout();

            RetouchPanel.SuspendLayout();
            RetouchPanel.Size = size;
            RetouchPanel.Location = location;
            RetouchPanel.ResumeLayout();
        }
        #endregion
    }
}
