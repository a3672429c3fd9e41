/*
 * Shows a small tool window where the user sets the sun's azimuth and inclination in degrees and
 * turns shadow casting on or off, and pushes these values into the renderer of the application's
 * graphics control. Changes to any of the three controls call Apply. Apply raises Applied,
 * converts the two angles into a direction vector for the first directional light, and refreshes
 * the shadows and the view. LoadValues lets a caller fill the controls from saved values. On load,
 * the checkbox is synced to the renderer's current shadow state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Presentation.UI;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using DevComponents.DotNetBar;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.Math;

namespace RenviRen.Common.Forms
{
	public class SunSettings : Form
	{
		private ContentApplication _application;
		public static readonly double DefaultAzimuthAngle = 320;
		public static readonly double DefaultInclinationAngle = 60;

		private System.ComponentModel.IContainer components;
		private PictureBox pictureBox1;
		private DoubleInput tbAzimuth;
		private PictureBox pictureBox2;
		private DoubleInput tbInclination;
		private PanelEx panelEx1;
		private PanelEx panelEx2;
		private CheckBoxX cbShadowCasting;
		private ButtonX btnDone;

		private GraphicsControl GraphicsControl
		{
			get { return _application.GraphicsControl; }
		}

		public event Action Applied;

		public double AzimuthAngle
		{
			get { return tbAzimuth.Value; }
		}

		public double InclinationAngle
		{
			get { return tbInclination.Value; }
		}

		public bool CastShadow
		{
			get { return cbShadowCasting.Checked; }
		}

		/// <summary>
		/// The default angles are assigned before the change handlers are attached, so building the
		/// form never calls Apply.
		/// </summary>
		public SunSettings(ContentApplication application)
		{
			if (application.GraphicsControl == null)
			{
				throw new Exception("SunSettings dialog ctr: No graphics control :(");
			}
            _application = application;
			InitializeComponent();

			Load += SunSettings_Load;
			tbAzimuth.Value = DefaultAzimuthAngle;
			tbInclination.Value = DefaultInclinationAngle;
			tbAzimuth.ValueChanged += (o, s) => Apply();
			tbInclination.ValueChanged += (o, s) => Apply();
			cbShadowCasting.CheckedChanged += (o, s) => Apply();

			SetLocalizationTexts();
		}

		public void SetLocalizationTexts()
		{
			Text = FrameworkLocalization.Instance["SunSettingsTitle"];
			cbShadowCasting.Text = FrameworkLocalization.Instance["SunSettingsShadow"];
			btnDone.Text = FrameworkLocalization.Instance["SunSettingsDone"];
		}

		/// <summary>
		/// Each assignment can raise a change event that calls Apply. The final explicit Apply
		/// makes sure the renderer is updated even when no assignment raised an event.
		/// </summary>
		public void LoadValues(double azimuth, double inclination, bool castshadow)
		{
			this.tbAzimuth.Value = azimuth;
			this.tbInclination.Value = inclination;
			this.cbShadowCasting.Checked = castshadow;
			Apply();
		}

		void SunSettings_Load(object sender, EventArgs e)
		{
			if (GraphicsControl == null || GraphicsControl.Renderer == null) return;
			cbShadowCasting.Enabled = GraphicsControl.Renderer.Device.GraphicsCapabilities.CanRenderShadows;
			// The checkbox is only assigned when it differs from the renderer. The assignment
			// raises CheckedChanged and so runs Apply.
			if (cbShadowCasting.Checked != GraphicsControl.Renderer.RenderingSettings.ShadowEnabled)
			{
				cbShadowCasting.Checked = GraphicsControl.Renderer.RenderingSettings.ShadowEnabled;
			}
		}

		private void SunSettings_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				Close();
		}

		private void btnDone_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		public void Apply()
		{
			// Applied is raised before the renderer is updated, so handlers see the new control
			// values while the renderer still holds the old ones.
			if (Applied != null)
			{
				Applied.Invoke();
			}
			GraphicsControl.Renderer.RenderingSettings.ShadowEnabled = cbShadowCasting.Checked;
            double radAzimuthAngle = BaseMath.Deg2Rad(tbAzimuth.Value);
            double radInclinationAngle = BaseMath.Deg2Rad(tbInclination.Value);
			float sinAzimuth = (float)Math.Sin(radAzimuthAngle), cosAzimuth = (float)Math.Cos(radAzimuthAngle);
			float sinInclination = (float)Math.Sin(radInclinationAngle), cosInclination = (float)Math.Cos(radInclinationAngle);
			// Converts the angles to a unit vector with Z up. For example, azimuth 320 and
			// inclination 60 give about (0.383, -0.321, 0.866). The vector is then negated for the
			// light direction.
			var dirVect = new Vect3F(cosInclination * cosAzimuth, cosInclination * sinAzimuth, sinInclination);
			GraphicsControl.Renderer.RenderingSettings.DirectionalLight0.Direction = -dirVect;
            GraphicsControl.Renderer.InvalidateShadows();
            GraphicsControl.Invalidate();
			// When the device cannot render shadows, they are forced off. Unchecking a checked box
			// raises CheckedChanged, so Apply runs again.
			if (!GraphicsControl.Renderer.Device.GraphicsCapabilities.CanRenderShadows)
			{
				cbShadowCasting.Enabled = false;
				cbShadowCasting.Checked = false;
				GraphicsControl.Renderer.RenderingSettings.ShadowEnabled = false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// KeyPreview is set here so that the form's KeyDown handler sees Escape before the focused
		/// control does.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox1 = new PictureBox();
			this.tbAzimuth = new DoubleInput();
			this.pictureBox2 = new PictureBox();
			this.tbInclination = new DoubleInput();
			this.panelEx1 = new PanelEx();
			this.panelEx2 = new PanelEx();
			this.cbShadowCasting = new CheckBoxX();
			this.btnDone = new ButtonX();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbAzimuth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbInclination)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::RenviRen.Common.Properties.Resources.sun_icon_az;
			this.pictureBox1.Location = new Point(10, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(71, 71);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// tbAzimuth
			// 
			this.tbAzimuth.BackgroundStyle.Class = "DateTimeInputBackground";
			this.tbAzimuth.ButtonFreeText.Shortcut = eShortcut.F2;
			this.tbAzimuth.Increment = 1D;
			this.tbAzimuth.Location = new Point(85, 53);
			this.tbAzimuth.Name = "tbAzimuth";
			this.tbAzimuth.Size = new Size(48, 20);
			this.tbAzimuth.TabIndex = 1;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = global::RenviRen.Common.Properties.Resources.sun_icon_ang;
			this.pictureBox2.Location = new Point(19, 83);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new Size(47, 47);
			this.pictureBox2.TabIndex = 2;
			this.pictureBox2.TabStop = false;
			// 
			// tbInclination
			// 
			this.tbInclination.BackgroundStyle.Class = "DateTimeInputBackground";
			this.tbInclination.ButtonFreeText.Shortcut = eShortcut.F2;
			this.tbInclination.Increment = 1D;
			this.tbInclination.Location = new Point(85, 95);
			this.tbInclination.Name = "tbInclination";
			this.tbInclination.Size = new Size(48, 20);
			this.tbInclination.TabIndex = 3;
			// 
			// panelEx1
			// 
			this.panelEx1.CanvasColor = SystemColors.Control;
			this.panelEx1.ColorSchemeStyle = eDotNetBarStyle.Office2007;
			this.panelEx1.Location = new Point(0, 135);
			this.panelEx1.Name = "panelEx1";
			this.panelEx1.Size = new Size(152, 1);
			this.panelEx1.Style.Alignment = StringAlignment.Center;
			this.panelEx1.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
			this.panelEx1.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground2;
			this.panelEx1.Style.Border = eBorderType.SingleLine;
			this.panelEx1.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
			this.panelEx1.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
			this.panelEx1.Style.GradientAngle = 90;
			this.panelEx1.TabIndex = 4;
			this.panelEx1.Text = "panelEx1";
			// 
			// panelEx2
			// 
			this.panelEx2.CanvasColor = SystemColors.Control;
			this.panelEx2.ColorSchemeStyle = eDotNetBarStyle.Office2007;
			this.panelEx2.Location = new Point(0, 170);
			this.panelEx2.Name = "panelEx2";
			this.panelEx2.Size = new Size(152, 1);
			this.panelEx2.Style.Alignment = StringAlignment.Center;
			this.panelEx2.Style.BackColor1.ColorSchemePart = eColorSchemePart.PanelBackground;
			this.panelEx2.Style.BackColor2.ColorSchemePart = eColorSchemePart.PanelBackground2;
			this.panelEx2.Style.Border = eBorderType.SingleLine;
			this.panelEx2.Style.BorderColor.ColorSchemePart = eColorSchemePart.PanelBorder;
			this.panelEx2.Style.ForeColor.ColorSchemePart = eColorSchemePart.PanelText;
			this.panelEx2.Style.GradientAngle = 90;
			this.panelEx2.TabIndex = 5;
			this.panelEx2.Text = "panelEx2";
			// 
			// cbShadowCasting
			// 
			this.cbShadowCasting.AutoSize = true;
			this.cbShadowCasting.Location = new Point(24, 145);
			this.cbShadowCasting.Name = "cbShadowCasting";
			this.cbShadowCasting.Size = new Size(100, 15);
			this.cbShadowCasting.TabIndex = 6;
			this.cbShadowCasting.Text = "Shadow casting";
			// 
			// btnDone
			// 
			this.btnDone.AccessibleRole = AccessibleRole.PushButton;
			this.btnDone.ColorTable = eButtonColor.OrangeWithBackground;
			this.btnDone.Location = new Point(11, 180);
			this.btnDone.Name = "btnDone";
			this.btnDone.Size = new Size(130, 23);
			this.btnDone.TabIndex = 7;
			this.btnDone.Text = "Done";
			this.btnDone.Click += new EventHandler(this.btnDone_Click);
			// 
			// SunSettings
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(186, 216, 255);
			this.ClientSize = new Size(152, 211);
			this.Controls.Add(this.btnDone);
			this.Controls.Add(this.cbShadowCasting);
			this.Controls.Add(this.panelEx2);
			this.Controls.Add(this.panelEx1);
			this.Controls.Add(this.tbInclination);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.tbAzimuth);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SunSettings";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "SunSettings";
			this.KeyDown += new KeyEventHandler(this.SunSettings_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbAzimuth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbInclination)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}
}
