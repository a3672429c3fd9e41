/*
 * Runs a four-step photo match: pick a photo, click points on the model, move the matching points
 * on the photo, then finalize. A ComplexCameraMatchingTool is created lazily.
 * EnableCameraMatchingTool attaches it to GraphicsControl as the camera tool or swaps it out, and
 * most handlers call it before they touch _tool. The tool's callbacks feed the points list box and
 * flag the retouch render as stale. Photo views are built from the tool's points, camera and
 * state, and complex views are restored back into it. EnableButtons recomputes which step buttons
 * are usable after each change.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.Tools;
using Welnevan.VisualModeler3.Utils.CameraMatching;
using RenviRen.Common.Controls.PhotoMatch;
using RenviRen.Common.PhotoMatch;

namespace RenviRen.Common.Panels.PhotoMatch
{
    public partial class ComplexPhotoMatchPanel : PhotoSubPanel
    {
        /// <summary>
        /// Null until EnableCameraMatchingTool(true) first runs, and null again after
        /// OnClosingApplication. EnableButtons and GetCurrentPhotoView test for null before using
        /// it.
        /// </summary>
        private ComplexCameraMatchingTool _tool;

        #region Constructor

        public ComplexPhotoMatchPanel(ContentApplication application, IRetouchControl retouchControl, PhotoMatchContext provider)
            : base(application, retouchControl, provider)
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it overwrites the texts the designer
            // assigned.
            SetLocalizedTexts();
        }

        public override sealed void SetLocalizedTexts()
        {
            label1.Text = Localization["ComplexPhotoMatchStep1"];
            btnLoadBackground.Text = Localization["ComplexPhotoMatchSelectPhoto"];
            label2.Text = Localization["ComplexPhotoMatchImage"];

            label3.Text = Localization["ComplexPhotoMatchStep2"];
            label4.Text = Localization["ComplexPhotoMatchClickPoints"];
            
            label5.Text = Localization["ComplexPhotoMatchStep3"];
            btnChangePosition.Text = Localization["ComplexPhotoMatchMovePoints"];

            label7.Text = Localization["ComplexPhotoMatchStep4"];
            btnFinalize.Text = Localization["ComplexPhotoMatchFinalize"];

            btnSimpleDefintion.Text = Localization["ComplexPhotoMatchSimpleDef"];
        }

        #endregion Constructor

        #region Common state and controls settings

        protected override void OnPhaseEntered(Welnevan.AppFwExt.Workflow.LocalTransitionContext pTransitionContext)
        {
            base.OnPhaseEntered(pTransitionContext);
            // Attaches the tool, creating it if needed, before the resize so that the resize
            // reaches the attached tool through NotifyResize.
            EnableCameraMatchingTool(true);
            ResizeGraphicsControlPanel();
        }

        protected override void OnPhaseLeft(Welnevan.AppFwExt.Workflow.LocalTransitionContext pTransitionContext)
        {
            base.OnPhaseLeft(pTransitionContext);
            EnableCameraMatchingTool(false);
            // The tool is swapped out, and TopImage cleared, before the view with the retouched
            // image is built.
            CreateViewWithRetouchedImageIfNeeded();
        }

        public override void ClearPhoto()
        {
            base.ClearPhoto();
            GraphicsControl.BackgroundImage = null;
            // Shows the localized not-found text, whereas SetPhoto with an empty path leaves the
            // box blank.
            tbImage.Text = Localization["ComplexPhotoMatchFileNotFound"];
            btnClearPhoto.Enabled = false;
        }

        public override void ResizeGraphicsControlPanel()
        {
            base.ResizeGraphicsControlPanel();
            if (_tool.IsAttached)
            {
                _tool.NotifyResize();
            }
        }

        protected override void SetPhoto(string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                // Only a non-empty path loads and applies a bitmap; otherwise the image and
                // filename are cleared and the buttons are refreshed.
                TryApplyBackgroundImage(GetBackgroundBitmap(path), path);
            }
            else
            {
                tbImage.Text = "";
                GraphicsControl.BackgroundImage = null;
                EnableButtons();
            }

            GraphicsControl.Invalidate();

            // An empty but non-null path still enters here and passes the current
            // _backgroundBitmap to the retouch tool; a null path skips it.
            if (path != null && RetouchTool.IsAttached)
            {
                RetouchTool.ChangeBackgroundImage(_backgroundBitmap);
            }

        }

        protected override void TryApplyBackgroundImage(System.Drawing.Bitmap image, string path)
        {
            base.TryApplyBackgroundImage(image, path);

            tbImage.Text = Path.GetFileName(path);

            // With retouch active, a loaded bitmap is re-rendered at once and a missing one sends
            // the tool back to camera matching. Otherwise a render is only flagged, and
            // match-camera mode starts only when an image was supplied.
            if (RetouchTool.IsAttached)
            {
                if (_backgroundBitmap != null)
                {
                    RetouchTool.RenderBitmap(true);
                }
                else
                {
                    _tool.SwitchToMatchCamera();
                }
            }
            else
            {
                RetouchTool.NeedToRender = true;
                if (image != null)
                {
                    SwitchToMatchCamera();
                }
            }
        }

        public override RenviRen.Common.ProjectViews.ProjectView GetCurrentPhotoView(string name)
        {
            // With no tool, because matching never started, a bare view with a new camera is
            // returned.
            if (_tool == null)
            {
                return new ProjectViews.ProjectView(name, new PerspectiveCamera());
            }

            // The retouch outputs are passed only while the retouch tool is attached, otherwise
            // null; RenderBitmap is handed over as a callback.
            return PhotoView.CreateComplexView(
                name,
                ((PerspectiveCamera)GraphicsControl.Camera).Clone(),
                _backgroundBitmap, 
                RetouchTool.IsAttached ? RetouchTool.RenderedBitmap : null,
                RetouchTool.IsAttached ? RetouchTool.RetouchedBitmap : null,
                RetouchTool.IsAttached ? RetouchTool.PictureEraser.Mask : null,
                _photoPath,
                _tool.Points2dDownscaled, 
                _tool.Points3D, 
                _tool.ActualState,
                new Action<bool>(RetouchTool.RenderBitmap));
        }

        public override bool RestorePhotoView(PhotoView photoView)
        {
            // A simple view carries no points, so the points are cleared, only its image is
            // applied, the user tool is removed and false is returned.
            if (photoView.IsSimple)
            {
                if (RetouchTool.IsAttached)
                {
                    SwitchToMatchCamera();
                }

                ClearPointsOnModel();
                ApplyImageFromPhotoView(photoView);
                GraphicsControl.UserTool = null;
                return false;
            }

            // ClearPointsOnModel(false) keeps the tool's current mode. The list gets one entry per
            // saved 3D point plus one for the next slot. For example, three saved points give
            // "Point 1" to "Point 3", and index 3 adds "Point 4" if MaxPointNumber allows it.
            lbPoints.BeginUpdate();
            ClearPointsOnModel(false);
            int index = 0;
            lbPoints.Items.Clear();
            foreach (var point in photoView.Points3d)
            {
                PointPlaced_OnModel(index++);
            }
            PointPlaced_OnModel(index);
            lbPoints.EndUpdate();

            // Each PointPlaced_OnModel call above selects the last entry, which through
            // SelectedIndexChanged also sets _tool.CurrentIndex before the tool's state is
            // restored here.
            _tool.RestoreState(photoView.Camera, photoView.Points3d, photoView.Points2d, photoView.State);

            base.RestorePhotoView(photoView);
            EnableButtons();
            GraphicsControl.Invalidate();
            return true;
        }

        public override void SwitchToMatchCamera()
        {
            base.SwitchToMatchCamera();
            EnableCameraMatchingTool(true);
        }
        
        /// <summary>
        /// Swaps the tool out before the base switch, the reverse of the order in
        /// SwitchToMatchCamera.
        /// </summary>
        public override void SwitchToRetouch()
        {
            EnableCameraMatchingTool(false);
            base.SwitchToRetouch();
        }

        public override void ResetAll()
        {
            if (RetouchTool.IsAttached)
            {
                SwitchToModel();
            }

            ResetCamera();
            ClearPointsOnModel();
            ResetCamera();
            ClearPhoto();
        }

        public override void OnClosingApplication()
        {
            ClearPhoto();
            ClearPointsOnModel();
            // Cleared after the points are reset, so a later enable builds a fresh tool with fresh
            // subscriptions.
            _tool = null;
            base.OnClosingApplication();
        }
        #endregion Common state and controls settings

        #region Controls events

        private void btnLoadBackground_Click(object sender, EventArgs e)
        {
            SwitchToMatchCamera();
            LoadBackground();
            EnableButtons();
            // The tool is attached first and is put into place-points mode only after the photo
            // loads and the buttons update.
            _tool.SwitchToPlacePoints();
        }

        private void btnClearPhoto_Click(object sender, EventArgs e)
        {
            ClearPhoto();
            EnableCameraMatchingTool(true);
            _tool.SwitchToPlacePoints();
        }

        /// <summary>
        /// Wired to the step 2 "X" button: re-attaches the tool and wipes all model points.
        /// </summary>
        private void btnCancel2_Click(object sender, EventArgs e)
        {
            EnableCameraMatchingTool(true);
            ClearPointsOnModel();
        }

        /// <summary>
        /// Wired to the step 3 "X" button: keeps the point list and only calls ResetCameraMatching.
        /// </summary>
        private void btnCancel3_Click(object sender, EventArgs e)
        {
            EnableCameraMatchingTool(true);
            ResetPointsOnModel();
        }

        private void btnChangePosition_Click(object sender, EventArgs e)
        {
            EnableCameraMatchingTool(true);
            _tool.SwitchToMatchCamera();
        }

        private void btnFinalize_Click(object sender, EventArgs e)
        {
            // The tool is swapped out before finalizing, and the background is then handed to the
            // retouch tool.
            EnableCameraMatchingTool(false);
            CallOnFinalize();
            RetouchTool.ChangeBackgroundImage(_backgroundBitmap);
        }

        private void btnSimpleDefintion_Click(object sender, EventArgs e)
        {
            _context.TransitToSimplePhase();
        }

        private void lbPoints_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A SelectedIndex of -1, meaning no selection, is passed straight to the tool.
            _tool.CurrentIndex = lbPoints.SelectedIndex;
        }

        private void lbPoints_Click(object sender, EventArgs e)
        {
            SwitchToModel();
            EnableCameraMatchingTool(true);
            _tool.SwitchToPlacePoints();
        }

        #endregion Controls events

        #region Methods

        #region graphicsControlTool events
        private void Camera_Calibrated()
        {
            RetouchTool.NeedToRender = true;
        }

        private void PointPlaced_OnModel(int index)
        {
            // Adds an entry only for an index past the current count and below MaxPointNumber, so
            // repeated or over-cap indices add nothing but still reselect the last entry. With 2
            // items, index 2 adds "Point 3" and selects it, while index 1 just selects item 2.
            if (index >= lbPoints.Items.Count && index < ComplexCameraMatchingTool.MaxPointNumber)
            {
                lbPoints.Items.Add(GetPointString(index));
            }
            lbPoints.SelectedIndex = lbPoints.Items.Count - 1;

            EnableButtons();
        }
        #endregion graphicsControlTool events

        #region controls
        /// <summary>
        /// clearState false, used by RestorePhotoView, leaves the tool's mode unchanged. The list
        /// is reseeded with its first slot.
        /// </summary>
        private void ClearPointsOnModel(bool clearState = true)
        {
            EnableCameraMatchingTool(true);
            _tool.Reset();
            lbPoints.Items.Clear();
            PointPlaced_OnModel(0);

            if (clearState)
            {
                _tool.SwitchToPlacePoints();
            }

            _tool.Refresh();
        }

        private void EnableButtons()
        {
            btnClearPhoto.Enabled = _backgroundBitmap != null;
            // Moving points needs enough points; finalizing needs those points and a loaded photo.
            btnChangePosition.Enabled = _tool != null && _tool.HasEnoughPoints;
            btnFinalize.Enabled = _tool != null && _tool.HasEnoughPoints && _backgroundBitmap != null;
        }

        private void EnableCameraMatchingTool(bool enable)
        {
            if (enable)
            {
                if (_tool == null)
                {
                    // Built and subscribed only once, so repeated enables do not add duplicate
                    // handlers.
                    _tool = new ComplexCameraMatchingTool(_context.Scene) { ApexRadius = 8 };
                    _tool.OnPointPlaced += PointPlaced_OnModel;
                    _tool.OnCameraCalibrated += Camera_Calibrated;
                }

                if (!_tool.IsAttached)
                {
                    // On each attach, the model points are reloaded from the context's building
                    // block corners, the list is seeded with its first slot and the view switches
                    // to the model.
                    GraphicsControl.CameraTool = _tool;
                    _tool.SetModelPoints(_context.GetBuildingBlockWorldCornerVertices());
                    PointPlaced_OnModel(0);
                    SwitchToModel();
                }
            }
            else
            {
                // Turning the tool off clears the overlay image and installs a DefaultCameraTool
                // in its place.
                GraphicsControl.TopImage = null;
                GraphicsControl.CameraTool = new DefaultCameraTool(null);
            }

            EnableButtons();
        }

        private string GetPointString(int index)
        {
            // index is zero-based, so index 0 is shown as "1".
            return string.Format("{0} {1}", this.Localization["ComplexPhotoMatchPoint"], index + 1);
        }
        #endregion controls

        private void ResetPointsOnModel()
        {
            _tool.ResetCameraMatching();
        }
        #endregion Methods
    }
}
