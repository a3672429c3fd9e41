#region Using Directives


#region WPF

using Presentation.WPF;
using System.Windows.Media;
using System.Windows;

#endregion

using System;
using System.Collections.Generic;
using System.CodeDom;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.DotNetBar.SuperGrid.Style;
using HDialogs;

using HPerm;


#endregion //Using Directives


namespace Velranex
{
  public partial class Dlg_WU_PieceArticleTabsCtrl :
    UserControl,
    IDlg_WU_ManagedAncestorEdit,
    IDlg_WU_ManagedAncestor,
    IDlg_WU_SaveControlsConfiguration
  {
    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponentPart4()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_WU_PieceArticleTabsCtrl));
      this.viewFromRightToolStripMenuItem.Click += new System.EventHandler(this.toolStripLookupRight_Click);

      this.viewFromLeftToolStripMenuItem.Name = "viewFromLeftToolStripMenuItem";
      this.viewFromLeftToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
      this.viewFromLeftToolStripMenuItem.Text = "View from left";
      this.viewFromLeftToolStripMenuItem.Click += new System.EventHandler(this.toolStripLookupLeft_Click);

      this.viewFromTopToolStripMenuItem.Name = "viewFromTopToolStripMenuItem";
      this.viewFromTopToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
      this.viewFromTopToolStripMenuItem.Text = "View from top";
      this.viewFromTopToolStripMenuItem.Click += new System.EventHandler(this.toolStripLookupTop_Click);

      this.viewFromBottomToolStripMenuItem.Name = "viewFromBottomToolStripMenuItem";
      this.viewFromBottomToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
      this.viewFromBottomToolStripMenuItem.Text = "View from bottom";
      this.viewFromBottomToolStripMenuItem.Click += new System.EventHandler(this.toolStripLookupBottom_Click);

      // 
      // GBX_DXFSelection
      // 
      this.GBX_DXFSelection.BackColor = System.Drawing.Color.Transparent;
      this.GBX_DXFSelection.Controls.Add(this.GBX_DataImport);
      this.GBX_DXFSelection.Controls.Add(this.groupBoxTransformation);
      this.GBX_DXFSelection.Controls.Add(this.CBX_DxfViewSelection);
      this.GBX_DXFSelection.Dock = System.Windows.Forms.DockStyle.Fill;
      this.GBX_DXFSelection.Location = new System.Drawing.Point(0, 0);
      this.GBX_DXFSelection.Name = "GBX_DXFSelection";
      this.GBX_DXFSelection.Size = new System.Drawing.Size(292, 695);
      this.GBX_DXFSelection.TabIndex = 0;
      this.GBX_DXFSelection.TabStop = false;
      this.GBX_DXFSelection.Text = "_Dxf view selection:";
      // 
      // GBX_DataImport
      // 
      this.GBX_DataImport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.GBX_DataImport.BackColor = System.Drawing.Color.Transparent;
      this.GBX_DataImport.Controls.Add(this.buttonRemoveCurrentView);
      this.GBX_DataImport.Controls.Add(this.CBX_Dxf);
      this.GBX_DataImport.Controls.Add(this.BTN_EditLoadDxf);
      this.GBX_DataImport.Location = new System.Drawing.Point(12, 19);
      this.GBX_DataImport.Name = "GBX_DataImport";
      this.GBX_DataImport.Size = new System.Drawing.Size(271, 55);
      this.GBX_DataImport.TabIndex = 15;
      this.GBX_DataImport.TabStop = false;
      this.GBX_DataImport.Text = "_Data import";
      // 
      // buttonRemoveCurrentView
      // 
      this.buttonRemoveCurrentView.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.buttonRemoveCurrentView.BackColor = System.Drawing.Color.Transparent;
      this.buttonRemoveCurrentView.Location = new System.Drawing.Point(228, 23);
      this.buttonRemoveCurrentView.MinimumSize = new System.Drawing.Size(0, 20);
      this.buttonRemoveCurrentView.Name = "buttonRemoveCurrentView";
      this.buttonRemoveCurrentView.Size = new System.Drawing.Size(20, 20);
      this.buttonRemoveCurrentView.TabIndex = 15;
      this.buttonRemoveCurrentView.UseVisualStyleBackColor = false;
      this.buttonRemoveCurrentView.Click += new System.EventHandler(this.buttonRemoveCurrentView_Click);

      // 
      // CBX_Dxf
      // 
      this.CBX_Dxf.AutoSizeDropDown = true;
      this.CBX_Dxf.DisabledBackColor = System.Drawing.SystemColors.Window;
      this.CBX_Dxf.DisabledForeColor = System.Drawing.SystemColors.WindowText;
      this.CBX_Dxf.DisplayMember = "Text";
      this.CBX_Dxf.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.CBX_Dxf.DropDownHeight = 80;
      this.CBX_Dxf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.CBX_Dxf.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.CBX_Dxf.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
      this.CBX_Dxf.ForeColor = System.Drawing.Color.Black;
      this.CBX_Dxf.FormattingEnabled = true;
      this.CBX_Dxf.IntegralHeight = false;
      this.CBX_Dxf.IsStandalone = false;
      this.CBX_Dxf.ItemHeight = 15;
      this.CBX_Dxf.Items.AddRange(new object[] {
            "Dxf",
            "Step"});
      this.CBX_Dxf.Location = new System.Drawing.Point(9, 23);
      this.CBX_Dxf.MaxDropDownItems = 60;
      this.CBX_Dxf.Name = "CBX_Dxf";
      this.CBX_Dxf.Size = new System.Drawing.Size(187, 21);
      this.CBX_Dxf.TabIndex = 0;
      // 
      // BTN_EditLoadDxf
      // 
      this.BTN_EditLoadDxf.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.BTN_EditLoadDxf.BackColor = System.Drawing.Color.Transparent;
      this.BTN_EditLoadDxf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.BTN_EditLoadDxf.Location = new System.Drawing.Point(202, 23);
      this.BTN_EditLoadDxf.Name = "BTN_EditLoadDxf";
      this.BTN_EditLoadDxf.Size = new System.Drawing.Size(20, 20);
      this.BTN_EditLoadDxf.TabIndex = 1;
      this.BTN_EditLoadDxf.TabStop = false;
      this.BTN_EditLoadDxf.UseVisualStyleBackColor = false;
      this.BTN_EditLoadDxf.Click += new System.EventHandler(this.buttonEditLoadDxf_Click);

      // 
      // groupBoxTransformation
      // 
      this.groupBoxTransformation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBoxTransformation.Controls.Add(this.LBL_Move);
      this.groupBoxTransformation.Controls.Add(this.BTN_Translaton);
      this.groupBoxTransformation.Controls.Add(this.TXT_TranslationY);
      this.groupBoxTransformation.Controls.Add(this.TXT_TranslationX);
      this.groupBoxTransformation.Controls.Add(this.LBL_RotateAxis);
      this.groupBoxTransformation.Controls.Add(this.TXT_RotateAxis);
      this.groupBoxTransformation.Controls.Add(this.BTN_MirrorY);
      this.groupBoxTransformation.Controls.Add(this.BTN_Rotate);
      this.groupBoxTransformation.Controls.Add(this.BTN_MirrorX);
      this.groupBoxTransformation.Controls.Add(this.LBL_Mirror);
      this.groupBoxTransformation.Location = new System.Drawing.Point(12, 107);
      this.groupBoxTransformation.Name = "groupBoxTransformation";
      this.groupBoxTransformation.Size = new System.Drawing.Size(271, 98);
      this.groupBoxTransformation.TabIndex = 1;
      this.groupBoxTransformation.TabStop = false;
      this.groupBoxTransformation.Text = "Transformation";
      // 
      // LBL_Move
      // 
      this.LBL_Move.BackColor = System.Drawing.Color.Transparent;
      this.LBL_Move.ForeColor = System.Drawing.SystemColors.WindowText;
      this.LBL_Move.Location = new System.Drawing.Point(6, 23);
      this.LBL_Move.MinimumSize = new System.Drawing.Size(0, 15);
      this.LBL_Move.Name = "LBL_Move";
      this.LBL_Move.Size = new System.Drawing.Size(66, 15);
      this.LBL_Move.TabIndex = 12;
      this.LBL_Move.Text = "Move";
      // 
      // BTN_Translaton
      // 
      this.BTN_Translaton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.BTN_Translaton.BackColor = System.Drawing.Color.Transparent;
      this.BTN_Translaton.Location = new System.Drawing.Point(202, 19);
      this.BTN_Translaton.MinimumSize = new System.Drawing.Size(0, 20);
      this.BTN_Translaton.Name = "BTN_Translaton";
      this.BTN_Translaton.Size = new System.Drawing.Size(20, 20);
      this.BTN_Translaton.TabIndex = 3;
      this.BTN_Translaton.UseVisualStyleBackColor = false;
      this.BTN_Translaton.Click += new System.EventHandler(this.velranexButtonTrans_Click);
      // 
      // TXT_TranslationY
      // 
      this.TXT_TranslationY.BackColor = System.Drawing.SystemColors.Window;
      this.TXT_TranslationY.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TXT_TranslationY.Location = new System.Drawing.Point(146, 19);
      this.TXT_TranslationY.MinimumSize = new System.Drawing.Size(0, 20);
      this.TXT_TranslationY.Name = "TXT_TranslationY";
      this.TXT_TranslationY.Size = new System.Drawing.Size(50, 20);
      this.TXT_TranslationY.TabIndex = 2;
      this.TXT_TranslationY.Text = "0,0";
      this.TXT_TranslationY.WordWrap = false;
      // 
      // TXT_TranslationX
      // 
      this.TXT_TranslationX.BackColor = System.Drawing.SystemColors.Window;
      this.TXT_TranslationX.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TXT_TranslationX.Location = new System.Drawing.Point(90, 20);
      this.TXT_TranslationX.MinimumSize = new System.Drawing.Size(0, 20);
      this.TXT_TranslationX.Name = "TXT_TranslationX";
      this.TXT_TranslationX.Size = new System.Drawing.Size(50, 20);
      this.TXT_TranslationX.TabIndex = 1;
      this.TXT_TranslationX.Text = "0,0";
      this.TXT_TranslationX.WordWrap = false;
      // 
      // LBL_RotateAxis
      // 
      this.LBL_RotateAxis.BackColor = System.Drawing.Color.Transparent;
      this.LBL_RotateAxis.ForeColor = System.Drawing.SystemColors.WindowText;
      this.LBL_RotateAxis.Location = new System.Drawing.Point(6, 48);
      this.LBL_RotateAxis.MinimumSize = new System.Drawing.Size(0, 15);
      this.LBL_RotateAxis.Name = "LBL_RotateAxis";
      this.LBL_RotateAxis.Size = new System.Drawing.Size(66, 15);
      this.LBL_RotateAxis.TabIndex = 7;
      this.LBL_RotateAxis.Text = "Rotate Z";
      // 
      // TXT_RotateAxis
      // 
      this.TXT_RotateAxis.BackColor = System.Drawing.SystemColors.Window;
      this.TXT_RotateAxis.ForeColor = System.Drawing.SystemColors.WindowText;
      this.TXT_RotateAxis.Location = new System.Drawing.Point(91, 46);
      this.TXT_RotateAxis.MinimumSize = new System.Drawing.Size(0, 20);
      this.TXT_RotateAxis.Name = "TXT_RotateAxis";
      this.TXT_RotateAxis.Size = new System.Drawing.Size(50, 20);
      this.TXT_RotateAxis.TabIndex = 4;
      this.TXT_RotateAxis.Text = "0,0";
      this.TXT_RotateAxis.WordWrap = false;
      // 
      // BTN_MirrorY
      // 
      this.BTN_MirrorY.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.BTN_MirrorY.BackColor = System.Drawing.Color.Transparent;
      this.BTN_MirrorY.Location = new System.Drawing.Point(120, 72);
      this.BTN_MirrorY.MinimumSize = new System.Drawing.Size(0, 20);
      this.BTN_MirrorY.Name = "BTN_MirrorY";
      this.BTN_MirrorY.Size = new System.Drawing.Size(20, 20);
      this.BTN_MirrorY.TabIndex = 7;
      this.BTN_MirrorY.UseVisualStyleBackColor = false;
      this.BTN_MirrorY.Click += new System.EventHandler(this.velranexButtonMirrorY_Click);
      // 
      // BTN_Rotate
      // 
      this.BTN_Rotate.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.BTN_Rotate.BackColor = System.Drawing.Color.Transparent;
      this.BTN_Rotate.Location = new System.Drawing.Point(147, 46);
      this.BTN_Rotate.MinimumSize = new System.Drawing.Size(0, 20);
      this.BTN_Rotate.Name = "BTN_Rotate";
      this.BTN_Rotate.Size = new System.Drawing.Size(20, 20);
      this.BTN_Rotate.TabIndex = 5;
      this.BTN_Rotate.UseVisualStyleBackColor = false;
      this.BTN_Rotate.Click += new System.EventHandler(this.velranexButtonRotate_Click);
      // 
      // BTN_MirrorX
      // 
      this.BTN_MirrorX.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.BTN_MirrorX.BackColor = System.Drawing.Color.Transparent;
      this.BTN_MirrorX.Location = new System.Drawing.Point(90, 72);
      this.BTN_MirrorX.MinimumSize = new System.Drawing.Size(0, 20);
      this.BTN_MirrorX.Name = "BTN_MirrorX";
      this.BTN_MirrorX.Size = new System.Drawing.Size(20, 20);
      this.BTN_MirrorX.TabIndex = 6;
      this.BTN_MirrorX.UseVisualStyleBackColor = false;
      this.BTN_MirrorX.Click += new System.EventHandler(this.velranexButtonMirrorX_Click);
      // 
      // LBL_Mirror
      // 
      this.LBL_Mirror.BackColor = System.Drawing.Color.Transparent;
      this.LBL_Mirror.ForeColor = System.Drawing.SystemColors.WindowText;
      this.LBL_Mirror.Location = new System.Drawing.Point(6, 74);
      this.LBL_Mirror.MinimumSize = new System.Drawing.Size(0, 15);
      this.LBL_Mirror.Name = "LBL_Mirror";
      this.LBL_Mirror.Size = new System.Drawing.Size(140, 15);
      this.LBL_Mirror.TabIndex = 11;
      this.LBL_Mirror.Text = "Mirror:";


      // 
      // CBX_DxfViewSelection
      // 
      this.CBX_DxfViewSelection.AutoSizeDropDown = true;
      this.CBX_DxfViewSelection.DisabledBackColor = System.Drawing.SystemColors.Window;
      this.CBX_DxfViewSelection.DisabledForeColor = System.Drawing.SystemColors.WindowText;
      this.CBX_DxfViewSelection.DisplayMember = "Text";
      this.CBX_DxfViewSelection.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.CBX_DxfViewSelection.DropDownHeight = 150;
      this.CBX_DxfViewSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.CBX_DxfViewSelection.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.CBX_DxfViewSelection.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
      this.CBX_DxfViewSelection.ForeColor = System.Drawing.Color.Black;
      this.CBX_DxfViewSelection.FormattingEnabled = true;
      this.CBX_DxfViewSelection.IntegralHeight = false;
      this.CBX_DxfViewSelection.IsStandalone = false;
      this.CBX_DxfViewSelection.ItemHeight = 15;
      this.CBX_DxfViewSelection.Items.AddRange(new object[] {
            "Front view",
            "Back view",
            "Right view",
            "Left view",
            "Top view",
            "Bottom view",
            "All views"});
      this.CBX_DxfViewSelection.Location = new System.Drawing.Point(12, 80);
      this.CBX_DxfViewSelection.MaxDropDownItems = 60;
      this.CBX_DxfViewSelection.Name = "CBX_DxfViewSelection";
      this.CBX_DxfViewSelection.Size = new System.Drawing.Size(151, 21);
      this.CBX_DxfViewSelection.TabIndex = 0;
      this.CBX_DxfViewSelection.SelectedIndexChanged += new System.EventHandler(this.comboBoxDxfViewSelection_SelectedIndexChanged);

      // 
      // bindingNavigatorAddNewItem
      // 
      this.bindingNavigatorAddNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.bindingNavigatorAddNewItem.Name = "bindingNavigatorAddNewItem";
      this.bindingNavigatorAddNewItem.RightToLeftAutoMirrorImage = true;
      this.bindingNavigatorAddNewItem.Size = new System.Drawing.Size(23, 22);
      this.bindingNavigatorAddNewItem.Text = "Add new";
      this.bindingNavigatorAddNewItem.Visible = false;
      // 
      // bindingNavigatorCountItem
      // 
      this.bindingNavigatorCountItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
      this.bindingNavigatorCountItem.Size = new System.Drawing.Size(33, 22);
      this.bindingNavigatorCountItem.Text = "of {0}";
      // 
      // bindingNavigatorDeleteItem
      // 
      this.bindingNavigatorDeleteItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.bindingNavigatorDeleteItem.Name = "bindingNavigatorDeleteItem";
      this.bindingNavigatorDeleteItem.RightToLeftAutoMirrorImage = true;
      this.bindingNavigatorDeleteItem.Size = new System.Drawing.Size(23, 22);
      this.bindingNavigatorDeleteItem.Visible = false;
      // 
      // bindingNavigatorMoveFirstItem
      // 
      this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
      this.bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
      this.bindingNavigatorMoveFirstItem.Size = new System.Drawing.Size(23, 22);
      // 
      // bindingNavigatorMovePreviousItem
      // 
      this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
      this.bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
      this.bindingNavigatorMovePreviousItem.Size = new System.Drawing.Size(23, 22);
      // 
      // bindingNavigatorSeparator
      // 
      this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
      this.bindingNavigatorSeparator.Size = new System.Drawing.Size(6, 25);
      // 
      // bindingNavigatorPositionItem
      // 
      this.bindingNavigatorPositionItem.AccessibleName = "Position";
      this.bindingNavigatorPositionItem.AutoSize = false;
      this.bindingNavigatorPositionItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
      this.bindingNavigatorPositionItem.Size = new System.Drawing.Size(50, 20);
      this.bindingNavigatorPositionItem.Text = "0";
      // 
      // bindingNavigatorSeparator1
      // 
      this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
      this.bindingNavigatorSeparator1.Size = new System.Drawing.Size(6, 25);
      // 
      // bindingNavigatorMoveNextItem
      // 
      this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
      this.bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
      this.bindingNavigatorMoveNextItem.Size = new System.Drawing.Size(23, 22);
      // 
      // bindingNavigatorMoveLastItem
      // 
      this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
      this.bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
      this.bindingNavigatorMoveLastItem.Size = new System.Drawing.Size(23, 22);
      // 
      // bindingNavigatorSeparator2
      // 
      this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
      this.bindingNavigatorSeparator2.Size = new System.Drawing.Size(6, 25);
      this.bindingNavigatorSeparator2.Visible = false;
      // 
      // newToolStripButton
      // 
      this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.newToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.newToolStripButton.Name = "newToolStripButton";
      this.newToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.newToolStripButton.Text = "&New";
      this.newToolStripButton.Visible = false;
      // 
      // saveToolStripButton
      // 
      this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.saveToolStripButton.Name = "saveToolStripButton";
      this.saveToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.saveToolStripButton.Text = "&Save";
      this.saveToolStripButton.Visible = false;
      // 
      // printToolStripButton
      // 
      this.printToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.printToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.printToolStripButton.Name = "printToolStripButton";
      this.printToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.printToolStripButton.Text = "&Print";
      this.printToolStripButton.Visible = false;
      // 
      // toolStripSeparator
      // 
      this.toolStripSeparator.Name = "toolStripSeparator";
      this.toolStripSeparator.Size = new System.Drawing.Size(6, 25);
      this.toolStripSeparator.Visible = false;
      // 
      // cutToolStripButton
      // 
      this.cutToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.cutToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.cutToolStripButton.Name = "cutToolStripButton";
      this.cutToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.cutToolStripButton.Text = "C&ut";
      this.cutToolStripButton.Visible = false;
      // 
      // copyToolStripButton
      // 
      this.copyToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.copyToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.copyToolStripButton.Name = "copyToolStripButton";
      this.copyToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.copyToolStripButton.Text = "&Copy";
      this.copyToolStripButton.Visible = false;
      // 
      // pasteToolStripButton
      // 
      this.pasteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.pasteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.pasteToolStripButton.Name = "pasteToolStripButton";
      this.pasteToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.pasteToolStripButton.Text = "&Paste";
      this.pasteToolStripButton.Visible = false;
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
      this.toolStripSeparator1.Visible = false;
      // 
      // helpToolStripButton
      // 
      this.helpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.helpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.helpToolStripButton.Name = "helpToolStripButton";
      this.helpToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.helpToolStripButton.Text = "He&lp";
      this.helpToolStripButton.Visible = false;
      // 
      // Cancel
      // 
      this.Cancel.BackColor = System.Drawing.Color.Transparent;
      this.Cancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.Cancel.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.Cancel.Name = "Cancel";
      this.Cancel.Size = new System.Drawing.Size(23, 22);
      this.Cancel.Visible = false;



      // 
      // bindingSourceMaterialTableComboBoxMaterial
      // 
      this.bindingSourceMaterialTableComboBoxMaterial.DataMember = "MaterialSelectionCBOTable";
      this.bindingSourceMaterialTableComboBoxMaterial.DataSource = this.dataSet1;
      // 
      // bindingSourceTimeTableComboBoxCalcVar
      // 
      this.bindingSourceTimeTableComboBoxCalcVar.DataMember = "calcVarTimeCBO";
      this.bindingSourceTimeTableComboBoxCalcVar.DataSource = this.dataSet1;
      // 
      // paletteID
      // 
      this.paletteID.DataPropertyName = "paletteID";
      this.paletteID.HeaderText = "paletteID";
      this.paletteID.Name = "paletteID";
      this.paletteID.ReadOnly = true;
      this.paletteID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.paletteID.Visible = false;
      // 
      // panelFill
      // 
      this.panelFill.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelFill.Location = new System.Drawing.Point(0, 0);
      this.panelFill.Name = "panelFill";
      this.panelFill.Size = new System.Drawing.Size(1003, 25);
      this.panelFill.TabIndex = 0;

      // 
      // contextMenuStripPriceTable
      // 
      this.contextMenuStripPriceTable.Items.AddRange(
        new System.Windows.Forms.ToolStripItem[] { 
            this.toolStripPricePaletteAppend,
            this.toolStripPricePaletteRepeat,
            this.toolStripPricePaletteDelete,
            this.toolStripPricePackageUnitAppend,
            this.toolStripPricePackageUnitEdit,
            this.toolStripPricePackageUnitDelete
        });
      this.contextMenuStripPriceTable.Name = "contextMenuStripPreis";
      this.contextMenuStripPriceTable.Size = new System.Drawing.Size(156, 136);
      // 
      // toolStripPricePaletteAppend
      // 
      this.toolStripPricePaletteAppend.Name = "toolStripPricePaletteAppend";
      this.toolStripPricePaletteAppend.Size = new System.Drawing.Size(155, 22);
      this.toolStripPricePaletteAppend.Text = "Append palette";
      this.toolStripPricePaletteAppend.Click += new System.EventHandler(this.toolStripPricePaletteAppend_Click);
      // 
      // toolStripPricePaletteRepeat
      // 
      this.toolStripPricePaletteRepeat.Name = "toolStripPricePaletteRepeat";
      this.toolStripPricePaletteRepeat.Size = new System.Drawing.Size(155, 22);
      this.toolStripPricePaletteRepeat.Text = "Repeat palette";
      this.toolStripPricePaletteRepeat.Click += new System.EventHandler(this.toolStripPricePaletteRepeat_Click);
      // 
      // toolStripPricePaletteDelete
      // 
      this.toolStripPricePaletteDelete.Name = "toolStripPricePaletteDelete";
      this.toolStripPricePaletteDelete.Size = new System.Drawing.Size(155, 22);
      this.toolStripPricePaletteDelete.Text = "Delete palette";
      this.toolStripPricePaletteDelete.Click += new System.EventHandler(this.toolStripPricePaletteDelete_Click);
      // 
      // toolStripPricePackageUnitAppend
      // 
      this.toolStripPricePackageUnitAppend.Name = "toolStripPricePackageUnitAppend";
      this.toolStripPricePackageUnitAppend.Size = new System.Drawing.Size(155, 22);
      this.toolStripPricePackageUnitAppend.Text = "Append unit";
      this.toolStripPricePackageUnitAppend.Click += new System.EventHandler(this.toolStripPricePackageUnitAppend_Click);
      // 
      // toolStripPricePackageUnitEdit
      // 
      this.toolStripPricePackageUnitEdit.Name = "toolStripPricePackageUnitEdit";
      this.toolStripPricePackageUnitEdit.Size = new System.Drawing.Size(155, 22);
      this.toolStripPricePackageUnitEdit.Text = "Edit Unit";
      this.toolStripPricePackageUnitEdit.Click += new System.EventHandler(this.toolStripPricePackageUnitEdit_Click);
      // 
      // toolStripPricePackageUnitDelete
      // 
      this.toolStripPricePackageUnitDelete.Name = "toolStripPricePackageUnitDelete";
      this.toolStripPricePackageUnitDelete.Size = new System.Drawing.Size(155, 22);
      this.toolStripPricePackageUnitDelete.Text = "Delete unit";
      this.toolStripPricePackageUnitDelete.Click += new System.EventHandler(this.toolStripPricePackageUnitDelete_Click);




      openFileDialog.FileName = "openFileDialog1";


      this.ItemFront.Text = "Front";
      this.ItemBack.Text = "Back";
      this.ItemRight.Text = "Right";
      this.ItemLeft.Text = "Left";
      this.ItemTop.Text = "Top";
      this.ItemBottom.Text = "Bottom";

      this.tabControl2.Controls.Add(this.TBC_MainData);
      this.tabControl2.Controls.Add(this.TBC_3DRepresentation);
      this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl2.Location = new System.Drawing.Point(0, 0);
      this.tabControl2.Name = "tabControl2";
      this.tabControl2.SelectedIndex = 0;
      this.tabControl2.Size = new System.Drawing.Size(1058, 727);
      this.tabControl2.TabIndex = 5;
      this.tabControl2.SelectedIndexChanged += new System.EventHandler(this.tabControl2_SelectedIndexChanged);


      // 
      // TBC_MainData
      // 
      this.TBC_MainData.AutoScroll = true;
      this.TBC_MainData.Controls.Add(this.tableLayoutPanel12);
      this.TBC_MainData.Location = new System.Drawing.Point(4, 22);
      this.TBC_MainData.Name = "TBC_MainData";
      this.TBC_MainData.Padding = new System.Windows.Forms.Padding(3);
      this.TBC_MainData.Size = new System.Drawing.Size(1050, 701);
      this.TBC_MainData.TabIndex = 0;
      this.TBC_MainData.Text = "Main data";
      this.TBC_MainData.UseVisualStyleBackColor = true;


      //  
      // tableLayoutPanel12
      //
      this.tableLayoutPanel12.AutoSize = true;
      this.tableLayoutPanel12.ColumnCount = 1;
      this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel12.Controls.Add(this.tableLayoutPanel11, 0, 0);
      this.tableLayoutPanel12.Controls.Add(this.tableLayoutPanel13, 0, 1);
      this.tableLayoutPanel12.Location = new System.Drawing.Point(3, 3);
      this.tableLayoutPanel12.Name = "tableLayoutPanel12";
      this.tableLayoutPanel12.RowCount = 2;
      this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel12.Size = new System.Drawing.Size(1044, 695);
      this.tableLayoutPanel12.TabIndex = 63;   
            

      //
      // tableLayoutPanel11
      //
      this.tableLayoutPanel11.AutoSize = true;
      this.tableLayoutPanel11.ColumnCount = 3;
      this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel11.Controls.Add(this.tableLayoutPanel10, 1, 0);
      this.tableLayoutPanel11.Controls.Add(this.tableLayoutPanel8, 0, 0);
      this.tableLayoutPanel11.Controls.Add(this.DRW_SmalPicture, 2, 0);
      this.tableLayoutPanel11.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel11.Location = new System.Drawing.Point(3, 3);
      this.tableLayoutPanel11.Name = "tableLayoutPanel11";
      this.tableLayoutPanel11.RowCount = 1;
      this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel11.Size = new System.Drawing.Size(1038, 138);
      this.tableLayoutPanel11.TabIndex = 62;

      // 
      // tableLayoutPanel10
      // 
      this.tableLayoutPanel10.AutoSize = true;
      this.tableLayoutPanel10.ColumnCount = 1;
      this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel10.Controls.Add(this.btnCountryFlag, 0, 0);
      this.tableLayoutPanel10.Controls.Add(this.btnEditDescription, 0, 1);      
      this.tableLayoutPanel10.Controls.Add(this.btnRemoveImage, 0, 4);
      this.tableLayoutPanel10.Controls.Add(this.btnOpenImagePreview, 0, 3);
      this.tableLayoutPanel10.Controls.Add(this.btnLoadImage, 0, 2);
      this.tableLayoutPanel10.Location = new System.Drawing.Point(786, 3);
      this.tableLayoutPanel10.Name = "tableLayoutPanel10";
      this.tableLayoutPanel10.RowCount = 5;
      this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel10.Size = new System.Drawing.Size(26, 130);
      this.tableLayoutPanel10.TabIndex = 61;

      // 
      // btnRemoveImage
      // 
      this.btnRemoveImage.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.btnRemoveImage.AutoSize = true;
      this.btnRemoveImage.BackColor = System.Drawing.Color.Transparent;
      this.btnRemoveImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.btnRemoveImage.Dock = System.Windows.Forms.DockStyle.Fill;
      this.btnRemoveImage.Enabled = false;
      this.btnRemoveImage.Image = (System.Drawing.Image)(resources.GetObject("btnRemoveImage.Image"));
      this.btnRemoveImage.Location = new System.Drawing.Point(3, 107);
      this.btnRemoveImage.MaximumSize = new System.Drawing.Size(20, 20);
      this.btnRemoveImage.MinimumSize = new System.Drawing.Size(20, 20);
      this.btnRemoveImage.Name = "btnRemoveImage";
      this.btnRemoveImage.Size = new System.Drawing.Size(20, 20);
      this.btnRemoveImage.TabIndex = 1;
      this.btnRemoveImage.UseVisualStyleBackColor = false;
      this.btnRemoveImage.Click += new System.EventHandler(this.btnRemoveImage_Click);

      // 
      // btnOpenImagePreview
      // 
      this.btnOpenImagePreview.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.btnOpenImagePreview.AutoSize = true;
      this.btnOpenImagePreview.BackColor = System.Drawing.Color.Transparent;
      this.btnOpenImagePreview.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.btnOpenImagePreview.Dock = System.Windows.Forms.DockStyle.Fill;
      this.btnOpenImagePreview.Enabled = false;
      this.btnOpenImagePreview.Image = (System.Drawing.Image)(resources.GetObject("btnOpenImagePreview.Image"));
      this.btnOpenImagePreview.Location = new System.Drawing.Point(3, 81);
      this.btnOpenImagePreview.MaximumSize = new System.Drawing.Size(20, 20);
      this.btnOpenImagePreview.MinimumSize = new System.Drawing.Size(20, 20);
      this.btnOpenImagePreview.Name = "btnOpenImagePreview";
      this.btnOpenImagePreview.Size = new System.Drawing.Size(20, 20);
      this.btnOpenImagePreview.TabIndex = 1;
      this.btnOpenImagePreview.UseVisualStyleBackColor = false;
      this.btnOpenImagePreview.Click += new System.EventHandler(this.btnOpenImagePreview_Click);

      // 
      // btnLoadImage
      // 
      this.btnLoadImage.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.btnLoadImage.AutoSize = true;
      this.btnLoadImage.BackColor = System.Drawing.Color.Transparent;
      this.btnLoadImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.btnLoadImage.Dock = System.Windows.Forms.DockStyle.Fill;
      this.btnLoadImage.Image = (System.Drawing.Image)(resources.GetObject("btnLoadImage.Image"));
      this.btnLoadImage.Location = new System.Drawing.Point(3, 55);
      this.btnLoadImage.MaximumSize = new System.Drawing.Size(20, 20);
      this.btnLoadImage.MinimumSize = new System.Drawing.Size(20, 20);
      this.btnLoadImage.Name = "btnLoadImage";
      this.btnLoadImage.Size = new System.Drawing.Size(20, 20);
      this.btnLoadImage.TabIndex = 1;
      this.btnLoadImage.UseVisualStyleBackColor = false;
      this.btnLoadImage.Click += new System.EventHandler(this.btnLoadImage_Click);
      //
      // tableLayoutPanel8
      //
      this.tableLayoutPanel8.AutoSize = true;
      this.tableLayoutPanel8.ColumnCount = 2;
      this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel8.Controls.Add(this.tableLayoutPanel9, 1, 2);
      this.tableLayoutPanel8.Controls.Add(this.lblArticle, 0, 0);
      this.tableLayoutPanel8.Controls.Add(this.tableLayoutPanel7, 1, 0);
      this.tableLayoutPanel8.Controls.Add(this.LBL_Description, 0, 1);
      this.tableLayoutPanel8.Controls.Add(this.LBL_TemplateType, 0, 2);
      this.tableLayoutPanel8.Controls.Add(this.TXT_Description, 1, 1);
      this.tableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel8.Location = new System.Drawing.Point(3, 3);
      this.tableLayoutPanel8.Name = "tableLayoutPanel8";
      this.tableLayoutPanel8.RowCount = 4;
      this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel8.Size = new System.Drawing.Size(777, 132);
      this.tableLayoutPanel8.TabIndex = 60;
      //
      // tableLayoutPanel9
      //
      this.tableLayoutPanel9.AutoSize = true;
      this.tableLayoutPanel9.ColumnCount = 4;
      this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.tableLayoutPanel9.Controls.Add(this.panel2, 0, 0);
      this.tableLayoutPanel9.Controls.Add(this.buttonTemplateTypeTree, 1, 0);
      this.tableLayoutPanel9.Controls.Add(this.CKB_IsTemplate, 2, 0);
      this.tableLayoutPanel9.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel9.Location = new System.Drawing.Point(89, 52);
      this.tableLayoutPanel9.Margin = new System.Windows.Forms.Padding(0);
      this.tableLayoutPanel9.MaximumSize = new System.Drawing.Size(0, 26);
      this.tableLayoutPanel9.Name = "tableLayoutPanel9";
      this.tableLayoutPanel9.RowCount = 1;
      this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel9.Size = new System.Drawing.Size(688, 26);
      this.tableLayoutPanel9.TabIndex = 61;
      //
      // panel2
      //
      this.panel2.AutoSize = true;
      this.panel2.Controls.Add(this.textBoxTemplateType);
      this.panel2.Controls.Add(this.CBX_TemplateType);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel2.Location = new System.Drawing.Point(3, 3);
      this.panel2.MaximumSize = new System.Drawing.Size(0, 22);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(257, 22);
      this.panel2.TabIndex = 62;
      //
      // textBoxTemplateType
      //
      this.textBoxTemplateType.BackColor = System.Drawing.SystemColors.Window;
      this.textBoxTemplateType.Dock = System.Windows.Forms.DockStyle.Fill;
      this.textBoxTemplateType.ForeColor = System.Drawing.SystemColors.WindowText;
      this.textBoxTemplateType.Location = new System.Drawing.Point(0, 0);
      this.textBoxTemplateType.MinimumSize = new System.Drawing.Size(0, 20);
      this.textBoxTemplateType.Name = "textBoxTemplateType";
      this.textBoxTemplateType.Size = new System.Drawing.Size(257, 20);
      this.textBoxTemplateType.TabIndex = 58;
      this.textBoxTemplateType.WordWrap = false;
      // 
      // CBX_TemplateType
      //
      this.CBX_TemplateType.AutoSizeDropDown = true;
      this.CBX_TemplateType.DataSource = this.dataSet1;
      this.CBX_TemplateType.DisabledBackColor = System.Drawing.SystemColors.Window;
      this.CBX_TemplateType.DisabledForeColor = System.Drawing.SystemColors.WindowText;
      this.CBX_TemplateType.DisplayMember = "templateType.Description";
      this.CBX_TemplateType.Dock = System.Windows.Forms.DockStyle.Fill;
      this.CBX_TemplateType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.CBX_TemplateType.DropDownHeight = 80;
      this.CBX_TemplateType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.CBX_TemplateType.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this.CBX_TemplateType.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
      this.CBX_TemplateType.ForeColor = System.Drawing.Color.Black;
      this.CBX_TemplateType.FormattingEnabled = true;
      this.CBX_TemplateType.IntegralHeight = false;
      this.CBX_TemplateType.IsStandalone = false;
      this.CBX_TemplateType.ItemHeight = 15;
      this.CBX_TemplateType.Location = new System.Drawing.Point(0, 0);
      this.CBX_TemplateType.MaxDropDownItems = 60;
      this.CBX_TemplateType.Name = "CBX_TemplateType";
    }
    #endregion
  }
}
