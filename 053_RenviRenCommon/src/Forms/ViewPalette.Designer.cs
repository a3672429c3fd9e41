using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using RenviRen.Common.Properties;

namespace RenviRen.Common.Forms
{
	partial class ViewPalette
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.btnShowAll = new DevComponents.DotNetBar.ButtonX();
			this.lblShowHide = new DevComponents.DotNetBar.LabelX();
			this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
			this.btnViewManager = new DevComponents.DotNetBar.ButtonX();
			this.btnSunSettings = new DevComponents.DotNetBar.ButtonX();
			this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
			this.btnViews = new DevComponents.DotNetBar.ButtonX();
			this.btnShowHideComponents = new DevComponents.DotNetBar.ButtonX();
			this.btnStoreView = new DevComponents.DotNetBar.ButtonX();
			this.btnZoomIn = new System.Windows.Forms.Button();
			this.btnFitInWindow = new System.Windows.Forms.Button();
			this.bntZoomOut = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnShowAll
			// 
			this.btnShowAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnShowAll.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnShowAll.Location = new System.Drawing.Point(6, 29);
			this.btnShowAll.Name = "btnShowAll";
			this.btnShowAll.Size = new System.Drawing.Size(162, 19);
			this.btnShowAll.TabIndex = 5;
			this.btnShowAll.Text = "Show All";
			this.btnShowAll.Click += new System.EventHandler(this.btnShowAll_Click);
			// 
			// lblShowHide
			// 
			this.lblShowHide.AutoSize = true;
			this.lblShowHide.Location = new System.Drawing.Point(8, 7);
			this.lblShowHide.Name = "lblShowHide";
			this.lblShowHide.Size = new System.Drawing.Size(124, 15);
			this.lblShowHide.TabIndex = 3;
			this.lblShowHide.Text = "Show/Hide Components:";
			// 
			// panelEx1
			// 
			this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.panelEx1.Location = new System.Drawing.Point(175, 0);
			this.panelEx1.Name = "panelEx1";
			this.panelEx1.Size = new System.Drawing.Size(1, 50);
			this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx1.Style.GradientAngle = 90;
			this.panelEx1.TabIndex = 6;
			this.panelEx1.Text = "panelEx1";
			// 
			// btnViewManager
			// 
			this.btnViewManager.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnViewManager.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnViewManager.Location = new System.Drawing.Point(183, 5);
			this.btnViewManager.Name = "btnViewManager";
			this.btnViewManager.Size = new System.Drawing.Size(107, 19);
			this.btnViewManager.TabIndex = 7;
			this.btnViewManager.Text = "Views...";
			this.btnViewManager.Click += new System.EventHandler(this.btnViewManager_Click);
			// 
			// btnSunSettings
			// 
			this.btnSunSettings.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnSunSettings.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnSunSettings.Location = new System.Drawing.Point(183, 29);
			this.btnSunSettings.Name = "btnSunSettings";
			this.btnSunSettings.Size = new System.Drawing.Size(136, 19);
			this.btnSunSettings.TabIndex = 9;
			this.btnSunSettings.Text = "Sun Settings...";
			this.btnSunSettings.Click += new System.EventHandler(this.btnSunSettings_Click);
			// 
			// panelEx2
			// 
			this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
			this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.panelEx2.Location = new System.Drawing.Point(325, 0);
			this.panelEx2.Name = "panelEx2";
			this.panelEx2.Size = new System.Drawing.Size(1, 50);
			this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
			this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx2.Style.GradientAngle = 90;
			this.panelEx2.TabIndex = 10;
			this.panelEx2.Text = "panelEx2";
			// 
			// btnViews
			// 
			this.btnViews.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnViews.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnViews.Image = Resources.popup_b_12;
			this.btnViews.ImagePosition = DevComponents.DotNetBar.eImagePosition.Right;
			this.btnViews.Location = new System.Drawing.Point(296, 4);
			this.btnViews.Name = "btnViews";
			this.btnViews.Size = new System.Drawing.Size(23, 19);
			this.btnViews.TabIndex = 8;
			this.btnViews.Click += new System.EventHandler(this.btnViews_Click);
			// 
			// btnShowHideComponents
			// 
			this.btnShowHideComponents.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnShowHideComponents.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnShowHideComponents.Image = Resources.popup_b_12;
			this.btnShowHideComponents.ImagePosition = DevComponents.DotNetBar.eImagePosition.Right;
			this.btnShowHideComponents.Location = new System.Drawing.Point(145, 5);
			this.btnShowHideComponents.Name = "btnShowHideComponents";
			this.btnShowHideComponents.Size = new System.Drawing.Size(23, 19);
			this.btnShowHideComponents.TabIndex = 4;
			this.btnShowHideComponents.Click += new System.EventHandler(this.btnShowHideComponents_Click);
			// 
			// btnStoreView
			// 
			this.btnStoreView.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnStoreView.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.btnStoreView.Location = new System.Drawing.Point(332, 29);
			this.btnStoreView.Name = "btnStoreView";
			this.btnStoreView.Size = new System.Drawing.Size(100, 19);
			this.btnStoreView.TabIndex = 11;
			this.btnStoreView.Text = "Store View";
			this.btnStoreView.Click += new System.EventHandler(this.btnStoreView_Click);
			// 
			// btnZoomIn
			// 
			this.btnZoomIn.FlatAppearance.BorderSize = 0;
			this.btnZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnZoomIn.Image = Resources.zoom_in_b_18;
			this.btnZoomIn.Location = new System.Drawing.Point(348, 4);
			this.btnZoomIn.Name = "btnZoomIn";
			this.btnZoomIn.Size = new System.Drawing.Size(20, 20);
			this.btnZoomIn.TabIndex = 12;
			this.btnZoomIn.UseVisualStyleBackColor = true;
			this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
			// 
			// btnFitInWindow
			// 
			this.btnFitInWindow.FlatAppearance.BorderSize = 0;
			this.btnFitInWindow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnFitInWindow.Image = Resources.fit_b_18;
			this.btnFitInWindow.Location = new System.Drawing.Point(400, 4);
			this.btnFitInWindow.Name = "btnFitInWindow";
			this.btnFitInWindow.Size = new System.Drawing.Size(20, 20);
			this.btnFitInWindow.TabIndex = 13;
			this.btnFitInWindow.UseVisualStyleBackColor = true;
			this.btnFitInWindow.Click += new System.EventHandler(this.btnFitInWindow_Click);
			// 
			// bntZoomOut
			// 
			this.bntZoomOut.FlatAppearance.BorderSize = 0;
			this.bntZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.bntZoomOut.Image = Resources.zoom_out_b_18;
			this.bntZoomOut.Location = new System.Drawing.Point(374, 4);
			this.bntZoomOut.Name = "bntZoomOut";
			this.bntZoomOut.Size = new System.Drawing.Size(20, 20);
			this.bntZoomOut.TabIndex = 14;
			this.bntZoomOut.UseVisualStyleBackColor = true;
			this.bntZoomOut.Click += new System.EventHandler(this.bntZoomOut_Click);
			// 
			// ViewPalette
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(191, 209, 230);
			this.ClientSize = new System.Drawing.Size(444, 50);
			this.Controls.Add(this.bntZoomOut);
			this.Controls.Add(this.btnFitInWindow);
			this.Controls.Add(this.btnZoomIn);
			this.Controls.Add(this.btnStoreView);
			this.Controls.Add(this.panelEx2);
			this.Controls.Add(this.btnSunSettings);
			this.Controls.Add(this.btnViews);
			this.Controls.Add(this.btnViewManager);
			this.Controls.Add(this.panelEx1);
			this.Controls.Add(this.btnShowAll);
			this.Controls.Add(this.btnShowHideComponents);
			this.Controls.Add(this.lblShowHide);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ViewPalette";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "ViewPalette";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ViewPalette_KeyDown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private DevComponents.DotNetBar.ButtonX btnShowAll;
		private DevComponents.DotNetBar.ButtonX btnShowHideComponents;
		private DevComponents.DotNetBar.LabelX lblShowHide;
		private DevComponents.DotNetBar.PanelEx panelEx1;
		private DevComponents.DotNetBar.ButtonX btnViewManager;
		private DevComponents.DotNetBar.ButtonX btnViews;
		private DevComponents.DotNetBar.ButtonX btnSunSettings;
		private DevComponents.DotNetBar.PanelEx panelEx2;
		private DevComponents.DotNetBar.ButtonX btnStoreView;
		private Button btnZoomIn;
		private Button btnFitInWindow;
		private Button bntZoomOut;
	}
}
