/*
 * Walks the user through matching a perspective camera to a background photo in three steps: pick
 * a photo, place the camera with a three-point matching tool, then finalize. Loading a usable
 * photo enables the step buttons and switches to camera matching. Camera matching installs a new
 * SimpleP3PCameraMatchingTool as the graphics control's camera tool, anchored on corners of the
 * building block's bounding box; turning it off puts back a default camera tool. The field-of-view
 * trackbar drives the camera's vertical angle and re-runs the match while a tool is active. Views
 * are saved as simple photo views, and complex views are only partly restored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Welnevan.AppFwExt.Workflow;
using Welnevan.MathF;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Tools;
using Welnevan.VisualModeler3.Utils.PhotoMatching.P3P;
using RenviRen.Common.Controls.PhotoMatch;
using RenviRen.Common.PhotoMatch;
using RenviRen.Common.ProjectViews;
using ContentApplication = RenviRen.Common.ContentApplication;
using Label = System.Windows.Forms.Label;

namespace RenviRen.Common.Panels.PhotoMatch
{
    public class SimplePhotoMatchPanel : PhotoSubPanel
    {
        #region Members

        /// <summary>
        /// Active matching tool, or null while matching is off; only EnableTool assigns it, and the
        /// field-of-view handler re-matches through it when set.
        /// </summary>
        private SimpleP3PCameraMatchingTool _tool;

        #endregion

        /// <summary>
        /// Builds the controls only, without applying localized texts.
        /// </summary>
        public SimplePhotoMatchPanel()
        {
            InitializeComponent();
        }

        public SimplePhotoMatchPanel(ContentApplication application, IRetouchControl retouchControl, PhotoMatchContext provider) : base(application, retouchControl, provider)
        {
            InitializeComponent();
            SetLocalizedTexts();
        }

        #region Overrides

        /// <summary>
        /// Replaces the designer's default captions with localized strings; the full constructor
        /// calls it right after InitializeComponent.
        /// </summary>
        public sealed override void SetLocalizedTexts()
        {
            btnChangePosition.Text = Localization["SimplePhotoMatchChangePos"];
            btnComplexDefinition.Text = Localization["SimplePhotoMatchComplexDef"];
            label2.Text = Localization["SimplePhotoMatchImage"];
            btnLoadBackground.Text = Localization["SimplePhotoMatchSelectPhoto"];
            label1.Text = Localization["SimplePhotoMatchStep1"];
            label3.Text = Localization["SimplePhotoMatchStep2"];
            btnFinalize.Text = Localization["SimplePhotoMatchFinalize"];
            label7.Text = Localization["SimplePhotoMatchStep3"];
            label4.Text = Localization["SimplePhotoMatchFoV"];
        }

        /// <summary>
        /// Runs after the base phase logic, so the retouched view is stored and the matching tool
        /// is dropped each time the phase is left.
        /// </summary>
        protected override void OnPhaseLeft(LocalTransitionContext pTransitionContext)
        {
            base.OnPhaseLeft(pTransitionContext);
            OnPanelLeft();
        }

        public override void ClearPhoto()
        {
            SetPhoto(null);
        }

        protected override void SetPhoto(string path)
        {
            // A null or empty path clears the photo and disables the steps that need one; a file
            // that gives no image leaves them as the error left them.
            if (!string.IsNullOrEmpty(path))
            {
                Bitmap image = GetBackgroundBitmap(path);
                TryApplyBackgroundImage(image, path);
                if (image != null)
                {
                    EnableButtons(true);
                }
            }
            else
            {
                _photoPath = null;
                tbImage.Text = "";
                GraphicsControl.BackgroundImage = null;
                EnableButtons(false);
            }

            // Repaints in both branches, so a cleared photo disappears at once.
            GraphicsControl.Invalidate();
        }

        /// <summary>
        /// After the base applies the image, the text box shows only the file name of the current
        /// path. With the retouch tool attached, a loaded bitmap is re-rendered and a missing one
        /// sends the user back to camera matching. Without it, only a non-null image switches to
        /// matching. Both branches mark the render as stale.
        /// </summary>
        protected override void TryApplyBackgroundImage(Bitmap image, string path)
        {
            base.TryApplyBackgroundImage(image, path);
            tbImage.Text = System.IO.Path.GetFileName(_photoPath);

            if (RetouchTool.IsAttached)
            {
                RetouchTool.NeedToRender = true;

                if (_backgroundBitmap != null)
                {
                    RetouchTool.RenderBitmap(true);
                }
                else
                {
                    SwitchToMatchCamera();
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

        /// <summary>
        /// The camera is cloned, so later camera moves do not alter the saved view. Rendered,
        /// retouched and mask images are included only while the retouch tool is attached, else
        /// null.
        /// </summary>
        public override ProjectView GetCurrentPhotoView(string name)
        {
            return PhotoView.CreateSimpleView(name, ((PerspectiveCamera) GraphicsControl.Camera).Clone(),
                                  _backgroundBitmap, (RetouchTool.IsAttached) ? RetouchTool.RenderedBitmap : null,
                                  (RetouchTool.IsAttached) ? RetouchTool.RetouchedBitmap : null,
                                  (RetouchTool.IsAttached) ? RetouchTool.PictureEraser.Mask : null, _photoPath, RetouchTool.RenderBitmap);
        }

        /// <summary>
        /// A complex view only gets its image applied, has the user tool cleared and returns false.
        /// A simple view restores camera and base state, then enables the step buttons only if it
        /// carries a background path.
        /// </summary>
        public override bool RestorePhotoView(PhotoView photoView)
        {
            if (photoView.IsComplex)
            {
                if (RetouchTool.IsAttached)
                {
                    SwitchToMatchCamera();
                }
                ApplyImageFromPhotoView(photoView);

                //Prevent error with running Complex photo matching with inactive tool
                GraphicsControl.UserTool = null;
                return false;
            }
            PerspectiveCamera cameraClone = photoView.Camera as PerspectiveCamera;
            if (cameraClone != null)
            {
                // A clone, so edits in the control leave the stored view unchanged.
                GraphicsControl.Camera = cameraClone.Clone();
            }
            base.RestorePhotoView(photoView);
            EnableButtons(!String.IsNullOrEmpty(photoView.BackgroundFullPath));
            GraphicsControl.Invalidate();

            return true;
        }

        public override void SwitchToMatchCamera()
        {
            // The base switch runs first, then a fresh matching tool is installed.
            base.SwitchToMatchCamera();
            EnableTool(true);
        }

        public override void SwitchToRetouch()
        {
            // The tool is removed before the base switches to retouching.
            EnableTool(false);
            base.SwitchToRetouch();
        }

        /// <summary>
        /// Order matters: leave retouching first, then reset the camera, drop the tool and clear
        /// the photo, which also disables the step buttons.
        /// </summary>
        public override void ResetAll()
        {
            if (RetouchTool.IsAttached)
            {
                SwitchToModel();
            }
            ResetCamera();
            EnableTool(false);
            SetPhoto(null);
        }

        #endregion

        #region Events

        private void btnClearPhoto_Click(object sender, EventArgs e)
        {
            SetPhoto(null);
        }

        private void btnCancel2_Click(object sender, EventArgs e)
        {
            EnableTool(false);
        }

        private void btnCancel3_Click(object sender, EventArgs e)
        {
            // Re-enabling builds a new tool from the current bounding box rather than reusing the
            // old one.
            EnableTool(true);
        }

        private void btnComplexDefinition_Click(object sender, EventArgs e)
        {
            _context.TransitToComplexPhase();
        }

        private void btnChangePosition_Click(object sender, EventArgs e)
        {
            SwitchToMatchCamera();
        }

        private void btnFinalize_Click(object sender, EventArgs e)
        {
            EnableTool(false);
            CallOnFinalize();
        }

        private void btnLoadBackground_Click(object sender, EventArgs e)
        {
            // Matching mode is set up before the photo is loaded.
            SwitchToMatchCamera();
            LoadBackground();
        }

        private void fovBar_Scroll(object sender, EventArgs e)
        {
            UpdateFieldOfViewFromTackbar();
        }

        #endregion

        #region Events from others

        private void Camera_Calibrated()
        {
            // A new calibration makes any rendered image stale.
            RetouchTool.NeedToRender = true;
        }

        #endregion

        #region Methods

        private void EnableButtons(bool enabled)
        {
            btnChangePosition.Enabled = enabled;
            btnFinalize.Enabled = enabled;
            btnCancel2.Enabled = enabled;
            btnCancel3.Enabled = enabled;
        }

        /// <summary>
        /// Enabling always constructs a new tool, even when one already exists. Disabling with no
        /// tool only greys out the trackbar. The trackbar's enabled state follows the flag in both
        /// cases.
        /// </summary>
        private void EnableTool(bool enable)
        {
            if (enable)
            {
                Vect3F center, p1, p2, p3;
                FindVertices(out center, out p1, out p2, out p3);
                _tool = new SimpleP3PCameraMatchingTool(_context.Scene, center, p1, p2, p3, 8f);
                _tool.OnCameraCalibrated += Camera_Calibrated;
                GraphicsControl.CameraTool = _tool;
            }
            else
            {
                if (_tool != null)
                {
                    GraphicsControl.CameraTool = new DefaultCameraTool(null);
                    RetouchTool.NeedToRender = true;
                    _tool = null;
                }
            }

            fovBar.Enabled = enable;
        }

        /// <summary>
        /// Picks the box corner at (min.x, max.y, min.z) and the three corners that differ from it
        /// in y, x and z. Example: min (0,0,0), max (2,3,4) gives center (0,3,0), p1 (0,0,0), p2
        /// (2,3,0) and p3 (0,3,4). The box passes through the double-precision AABB3 and back.
        /// </summary>
        private void FindVertices(out Vect3F center, out Vect3F p1, out Vect3F p2, out Vect3F p3)
        {
            AABB3F bb = _context.BuildingBlockWorldBoundingBox;
            AABB3 aabb = new AABB3((Vect3) bb.Min, (Vect3) bb.Max);
            Vect3F min = (Vect3F) aabb.Min;
            Vect3F max = (Vect3F) aabb.Max;
            center = new Vect3F(min.x, max.y, min.z);
            p1 = new Vect3F(min.x, min.y, min.z);
            p2 = new Vect3F(max.x, max.y, min.z);
            p3 = new Vect3F(min.x, max.y, max.z);
        }

        /// <summary>
        /// Public entry point, also reached from OnPhaseLeft. It stores a retouched view if needed
        /// before the matching tool is removed.
        /// </summary>
        public void OnPanelLeft()
        {
            CreateViewWithRetouchedImageIfNeeded();
            EnableTool(false);
        }

        /// <summary>
        /// The trackbar holds degrees from 30 to 70. Its default 40 becomes about 0.698 radians for
        /// FovY. Then the active tool, if any, re-matches and the visualization refreshes.
        /// </summary>
        private void UpdateFieldOfViewFromTackbar()
        {
            float fov = MathX.Deg2Rad(fovBar.Value);

            ((PerspectiveCamera) GraphicsControl.Camera).FovY = fov;

            if (_tool != null)
            {
                _tool.Match(true);
            }

            _context.UpdateVisualization();
        }

        #endregion

        #region Designer

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnChangePosition = new DevComponents.DotNetBar.ButtonX();
            this.btnComplexDefinition = new DevComponents.DotNetBar.ButtonX();
            this.ruler1 = new System.Windows.Forms.Panel();
            this.tbImage = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.label2 = new System.Windows.Forms.Label();
            this.btnClearPhoto = new DevComponents.DotNetBar.ButtonX();
            this.btnLoadBackground = new DevComponents.DotNetBar.ButtonX();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnCancel2 = new DevComponents.DotNetBar.ButtonX();
            this.btnCancel3 = new DevComponents.DotNetBar.ButtonX();
            this.btnFinalize = new DevComponents.DotNetBar.ButtonX();
            this.label7 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.fovBar = new System.Windows.Forms.TrackBar();
            this.label4 = new System.Windows.Forms.Label();
            this.bgPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fovBar)).BeginInit();
            this.SuspendLayout();
            // 
            // bgPanel
            // 
            this.bgPanel.Controls.Add(this.label4);
            this.bgPanel.Controls.Add(this.fovBar);
            this.bgPanel.Controls.Add(this.btnCancel3);
            this.bgPanel.Controls.Add(this.btnFinalize);
            this.bgPanel.Controls.Add(this.label7);
            this.bgPanel.Controls.Add(this.tbImage);
            this.bgPanel.Controls.Add(this.label2);
            this.bgPanel.Controls.Add(this.btnCancel2);
            this.bgPanel.Controls.Add(this.btnClearPhoto);
            this.bgPanel.Controls.Add(this.btnLoadBackground);
            this.bgPanel.Controls.Add(this.label3);
            this.bgPanel.Controls.Add(this.label1);
            this.bgPanel.Controls.Add(this.panel2);
            this.bgPanel.Controls.Add(this.panel1);
            this.bgPanel.Controls.Add(this.ruler1);
            this.bgPanel.Controls.Add(this.btnComplexDefinition);
            this.bgPanel.Controls.Add(this.btnChangePosition);
            this.bgPanel.Size = new System.Drawing.Size(248, 237);
            this.bgPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.bgPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.bgPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.bgPanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.bgPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.bgPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.bgPanel.Style.GradientAngle = 90;
            // 
            // btnChangePosition
            // 
            this.btnChangePosition.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnChangePosition.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnChangePosition.Enabled = false;
            this.btnChangePosition.Location = new System.Drawing.Point(57, 75);
            this.btnChangePosition.Name = "btnChangePosition";
            this.btnChangePosition.Size = new System.Drawing.Size(131, 23);
            this.btnChangePosition.TabIndex = 0;
            this.btnChangePosition.Text = "  Change position";
            this.btnChangePosition.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnChangePosition.Click += new System.EventHandler(this.btnChangePosition_Click);
            // 
            // btnComplexDefinition
            // 
            this.btnComplexDefinition.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnComplexDefinition.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnComplexDefinition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnComplexDefinition.Location = new System.Drawing.Point(7, 205);
            this.btnComplexDefinition.Name = "btnComplexDefinition";
            this.btnComplexDefinition.Size = new System.Drawing.Size(220, 24);
            this.btnComplexDefinition.TabIndex = 2;
            this.btnComplexDefinition.Text = "  Complex Definition";
            this.btnComplexDefinition.Click += new System.EventHandler(this.btnComplexDefinition_Click);
            // 
            // ruler1
            // 
            this.ruler1.BackColor = System.Drawing.Color.Gray;
            this.ruler1.ForeColor = System.Drawing.Color.Gray;
            this.ruler1.Location = new System.Drawing.Point(0, 68);
            this.ruler1.Name = "ruler1";
            this.ruler1.Size = new System.Drawing.Size(226, 3);
            this.ruler1.TabIndex = 6;
            // 
            // tbImage
            // 
            this.tbImage.Border.Class = "TextBoxBorder";
            this.tbImage.Enabled = false;
            this.tbImage.Location = new System.Drawing.Point(98, 42);
            this.tbImage.Name = "tbImage";
            this.tbImage.Size = new System.Drawing.Size(128, 20);
            this.tbImage.TabIndex = 11;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(56, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(39, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Image:";
            // 
            // btnClearPhoto
            // 
            this.btnClearPhoto.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClearPhoto.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnClearPhoto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClearPhoto.Location = new System.Drawing.Point(200, 15);
            this.btnClearPhoto.Name = "btnClearPhoto";
            this.btnClearPhoto.Size = new System.Drawing.Size(26, 18);
            this.btnClearPhoto.TabIndex = 9;
            this.btnClearPhoto.Text = "X";
            this.btnClearPhoto.Click += new System.EventHandler(this.btnClearPhoto_Click);
            // 
            // btnLoadBackground
            // 
            this.btnLoadBackground.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnLoadBackground.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnLoadBackground.Location = new System.Drawing.Point(57, 12);
            this.btnLoadBackground.Name = "btnLoadBackground";
            this.btnLoadBackground.Size = new System.Drawing.Size(131, 23);
            this.btnLoadBackground.TabIndex = 8;
            this.btnLoadBackground.Text = "  Select photo";
            this.btnLoadBackground.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnLoadBackground.Click += new System.EventHandler(this.btnLoadBackground_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Step 1:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(3, 78);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Step 2:";
            // 
            // btnCancel2
            // 
            this.btnCancel2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel2.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnCancel2.Enabled = false;
            this.btnCancel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel2.Location = new System.Drawing.Point(200, 77);
            this.btnCancel2.Name = "btnCancel2";
            this.btnCancel2.Size = new System.Drawing.Size(26, 18);
            this.btnCancel2.TabIndex = 9;
            this.btnCancel2.Text = "X";
            this.btnCancel2.Click += new System.EventHandler(this.btnCancel2_Click);
            // 
            // btnCancel3
            // 
            this.btnCancel3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel3.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnCancel3.Enabled = false;
            this.btnCancel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel3.Location = new System.Drawing.Point(200, 122);
            this.btnCancel3.Name = "btnCancel3";
            this.btnCancel3.Size = new System.Drawing.Size(26, 18);
            this.btnCancel3.TabIndex = 14;
            this.btnCancel3.Text = "X";
            this.btnCancel3.Click += new System.EventHandler(this.btnCancel3_Click);
            // 
            // btnFinalize
            // 
            this.btnFinalize.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnFinalize.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.btnFinalize.Enabled = false;
            this.btnFinalize.Location = new System.Drawing.Point(56, 118);
            this.btnFinalize.Name = "btnFinalize";
            this.btnFinalize.Size = new System.Drawing.Size(131, 23);
            this.btnFinalize.TabIndex = 13;
            this.btnFinalize.Text = "  Finalize";
            this.btnFinalize.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
            this.btnFinalize.Click += new System.EventHandler(this.btnFinalize_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(3, 122);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 13);
            this.label7.TabIndex = 12;
            this.label7.Text = "Step 3:";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Gray;
            this.panel1.ForeColor = System.Drawing.Color.Gray;
            this.panel1.Location = new System.Drawing.Point(1, 107);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(226, 3);
            this.panel1.TabIndex = 6;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gray;
            this.panel2.ForeColor = System.Drawing.Color.Gray;
            this.panel2.Location = new System.Drawing.Point(1, 147);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(226, 3);
            this.panel2.TabIndex = 6;
            // 
            // fovBar
            // 
            this.fovBar.AutoSize = false;
            this.fovBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(175)))), ((int)(((byte)(210)))), ((int)(((byte)(255)))));
            this.fovBar.Enabled = false;
            this.fovBar.Location = new System.Drawing.Point(6, 179);
            this.fovBar.Maximum = 70;
            this.fovBar.Minimum = 30;
            this.fovBar.Name = "fovBar";
            this.fovBar.Size = new System.Drawing.Size(216, 20);
            this.fovBar.TabIndex = 15;
            this.fovBar.Value = 40;
            this.fovBar.Scroll += new System.EventHandler(this.fovBar_Scroll);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 157);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 13);
            this.label4.TabIndex = 16;
            this.label4.Text = "Field of view:";
            // 
            // SimplePhotoMatchPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SimplePhotoMatchPanel";
            this.Size = new System.Drawing.Size(248, 237);
            this.bgPanel.ResumeLayout(false);
            this.bgPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fovBar)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        #region WinControls

        private IContainer components;
        private DevComponents.DotNetBar.ButtonX btnComplexDefinition;
        private DevComponents.DotNetBar.ButtonX btnChangePosition;
        private Panel ruler1;
        private DevComponents.DotNetBar.ButtonX btnLoadBackground;
        private DevComponents.DotNetBar.ButtonX btnClearPhoto;
        private DevComponents.DotNetBar.Controls.TextBoxX tbImage;
        private Label label2;
        private DevComponents.DotNetBar.ButtonX btnCancel2;
        private DevComponents.DotNetBar.ButtonX btnCancel3;
        private DevComponents.DotNetBar.ButtonX btnFinalize;
        private Label label7;
        private Label label1;
        private Label label3;
        private Panel panel1;
        private Panel panel2;
        /// <summary>
        /// Range 30 to 70 degrees with default 40, set in InitializeComponent; EnableTool enables
        /// it only while matching is on.
        /// </summary>
        private TrackBar fovBar;
        private Label label4;

        #endregion
    }
}
