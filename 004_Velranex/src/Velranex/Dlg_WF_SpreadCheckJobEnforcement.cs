/*
 * A fixed-size dialog that shows a job's prices, enforcement and discount figures in disabled
 * numeric boxes, so the user can read them but not edit them. InitializeComponent builds the
 * controls and hooks the Load handler. Translate then replaces the control texts using the
 * "SPREADENFO" translation set. The small reset button clears the job's spreading and enforcement.
 * Closing with Ok returns DialogResult.Yes.
 */
namespace Velranex;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EvnoroComponents;

public partial class Dlg_WF_SpreadCheckJobEnforcement : Form
{
    private HN_Job m_CurrentJob;

    private HN_Manager m_Manager;

    private int m_iNbDec;

    private IContainer components;

    private ToolTip toolTip1;

    private double m_dDiscount;

    private VelranexNumericTextBox TXT_PrviousTotalPrice;

    private VelranexNumericTextBox TXT_AdjustmentAmount;

    private VelranexNumericTextBox TXT_DiscountAmount;

    private VelranexNumericTextBox TXT_TotalPrice;

    private VelranexNumericTextBox TXT_TotalEnforcement;

    private VelranexNumericTextBox TXT_TotalDiscounted;

    private VelranexNumericTextBox TXT_FinalTotalPrice;

    private Label LBL_PrviousTotalSalePrice;

    private TextBox TXT_FreeText;

    private Label LBL_DiscountPrice;

    private Label LBL_TotalSalePrice;

    private Label LBL_Enforcement;

    private Label LBL_Discount;

    private Label LBL_DiscountedPriceWT;

    private Label LBL_TotalPriceWT;

    private Button BT_Ok;

    private Panel PNL_Buttons;

    private Panel PNL_JobInfo;

    private Button BTN_Reset;

    /// <summary>
    /// Clears spreading before enforcement, then writes the enforcement property to every object.
    /// The displayed totals are not refreshed by this handler.
    /// </summary>
    private void BTN_Reset_Click(object sender, EventArgs e)
    {
        m_CurrentJob.ResetSpreading();
        m_CurrentJob.ResetEnforcement();
        m_CurrentJob.WriteEnforcementPropertyToVELRANEXObjectForAll();
    }

    /// <summary>
    /// Each call passes the control's current designer text as the fallback, so this must run after
    /// InitializeComponent has created the controls. It also needs m_Manager set, because the reset
    /// icon is read from its icon list.
    /// </summary>
    private void Translate()
    {
        using HN_Translation hN_Translation = new("SPREADENFO");
        BT_Ok.Text = hN_Translation.TransDefButton(1, BT_Ok.Text);
        LBL_PrviousTotalSalePrice.Text = hN_Translation.InitTranslateTransStatic(LBL_PrviousTotalSalePrice, 29, LBL_PrviousTotalSalePrice.Text);
        LBL_TotalSalePrice.Text = hN_Translation.InitTranslateTransStatic(LBL_TotalSalePrice, 12, LBL_TotalSalePrice.Text);
        LBL_Enforcement.Text = hN_Translation.InitTranslateTransStatic(LBL_Enforcement, 15, LBL_Enforcement.Text);
        LBL_TotalPriceWT.Text = hN_Translation.InitTranslateTransStatic(LBL_TotalPriceWT, 10, LBL_TotalPriceWT.Text);
        LBL_Discount.Text = hN_Translation.InitTranslateTransStatic(LBL_Discount, 13, LBL_Discount.Text);
        LBL_DiscountedPriceWT.Text = hN_Translation.InitTranslateTransStatic(LBL_DiscountedPriceWT, 14, LBL_DiscountedPriceWT.Text);
        LBL_DiscountPrice.Text = hN_Translation.InitTranslateTransStatic(LBL_DiscountPrice, 17, LBL_DiscountPrice.Text);
        TXT_FreeText.Text = hN_Translation.TransTextBox(TXT_FreeText, 1002, TXT_FreeText.Text);
        TXT_FreeText.WordWrap = true;
        toolTip1.SetToolTip(BTN_Reset, hN_Translation.TransStatic(1004, "__Reset enforcement and spreading values"));
        BTN_Reset.Image = m_Manager.IconList22x20[75];
        Text = hN_Translation.TransStatic(23, Text);
    }

    /// <summary>
    /// Disposing components also disposes toolTip1, which was created with that container. The
    /// unmanaged cleanup is then chained here, so the disposing path does both steps.
    /// </summary>
    private void DisposeManagedResources()
    {
        if (components != null)
        {
            components.Dispose();
        }

        DisposeUnmanagedResources();
    }

    private void DisposeUnmanagedResources()
    {
    }

    public void InitializeComponent()
    {
        components = new Container();
        ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(Dlg_WF_SpreadCheckJobEnforcement));
        PNL_Buttons = new Panel();
        BTN_Reset = new Button();
        BT_Ok = new Button();
        PNL_JobInfo = new Panel();
        LBL_PrviousTotalSalePrice = new Label();
        TXT_PrviousTotalPrice = new VelranexNumericTextBox();
        LBL_Enforcement = new Label();
        TXT_TotalEnforcement = new VelranexNumericTextBox();
        LBL_TotalSalePrice = new Label();
        TXT_TotalPrice = new VelranexNumericTextBox();
        TXT_AdjustmentAmount = new VelranexNumericTextBox();
        TXT_DiscountAmount = new VelranexNumericTextBox();
        LBL_DiscountPrice = new Label();
        LBL_Discount = new Label();
        LBL_DiscountedPriceWT = new Label();
        TXT_TotalDiscounted = new VelranexNumericTextBox();
        LBL_TotalPriceWT = new Label();
        TXT_FinalTotalPrice = new VelranexNumericTextBox();
        TXT_FreeText = new TextBox();
        toolTip1 = new ToolTip(components);
        PNL_Buttons.SuspendLayout();
        PNL_JobInfo.SuspendLayout();
        SuspendLayout();
        PNL_Buttons.BackColor = SystemColors.Control;
        PNL_Buttons.Controls.Add(BTN_Reset);
        PNL_Buttons.Controls.Add(BT_Ok);
        PNL_Buttons.Dock = DockStyle.Bottom;
        PNL_Buttons.Location = new Point(0, 221);
        PNL_Buttons.Name = "PNL_Buttons";
        PNL_Buttons.Size = new Size(787, 35);
        PNL_Buttons.TabIndex = 1;
        BTN_Reset.AccessibleRole = AccessibleRole.PushButton;
        BTN_Reset.BackColor = Color.Transparent;
        BTN_Reset.Location = new Point(9, 6);
        BTN_Reset.MaximumSize = new Size(20, 20);
        BTN_Reset.MinimumSize = new Size(20, 20);
        BTN_Reset.Name = "BTN_Reset";
        BTN_Reset.Size = new Size(20, 20);
        BTN_Reset.TabIndex = 35;
        BTN_Reset.UseVisualStyleBackColor = false;
        BTN_Reset.Click += BTN_Reset_Click;
        BT_Ok.AccessibleRole = AccessibleRole.PushButton;
        BT_Ok.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        BT_Ok.BackColor = Color.Transparent;
        BT_Ok.DialogResult = DialogResult.Yes;
        BT_Ok.Location = new Point(709, 6);
        BT_Ok.MinimumSize = new Size(0, 20);
        BT_Ok.Name = "BT_Ok";
        BT_Ok.Size = new Size(75, 23);
        BT_Ok.TabIndex = 0;
        BT_Ok.Text = "Ok";
        BT_Ok.UseVisualStyleBackColor = false;
        PNL_JobInfo.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        PNL_JobInfo.Controls.Add(LBL_PrviousTotalSalePrice);
        PNL_JobInfo.Controls.Add(TXT_PrviousTotalPrice);
        PNL_JobInfo.Controls.Add(LBL_Enforcement);
        PNL_JobInfo.Controls.Add(TXT_TotalEnforcement);
        PNL_JobInfo.Controls.Add(LBL_TotalSalePrice);
        PNL_JobInfo.Controls.Add(TXT_TotalPrice);
        PNL_JobInfo.Controls.Add(TXT_AdjustmentAmount);
        PNL_JobInfo.Controls.Add(TXT_DiscountAmount);
        PNL_JobInfo.Controls.Add(LBL_DiscountPrice);
        PNL_JobInfo.Controls.Add(LBL_Discount);
        PNL_JobInfo.Controls.Add(LBL_DiscountedPriceWT);
        PNL_JobInfo.Controls.Add(TXT_TotalDiscounted);
        PNL_JobInfo.Controls.Add(LBL_TotalPriceWT);
        PNL_JobInfo.Controls.Add(TXT_FinalTotalPrice);
        PNL_JobInfo.Controls.Add(TXT_FreeText);
        PNL_JobInfo.Dock = DockStyle.Fill;
        PNL_JobInfo.Location = new Point(0, 0);
        PNL_JobInfo.Name = "PNL_JobInfo";
        PNL_JobInfo.Size = new Size(787, 221);
        PNL_JobInfo.TabIndex = 2;
        LBL_PrviousTotalSalePrice.BackColor = SystemColors.Window;
        LBL_PrviousTotalSalePrice.ForeColor = SystemColors.WindowText;
        LBL_PrviousTotalSalePrice.Location = new Point(9, 87);
        LBL_PrviousTotalSalePrice.MinimumSize = new Size(0, 15);
        LBL_PrviousTotalSalePrice.Name = "LBL_PrviousTotalSalePrice";
        LBL_PrviousTotalSalePrice.Size = new Size(163, 15);
        LBL_PrviousTotalSalePrice.TabIndex = 40;
        LBL_PrviousTotalSalePrice.Text = "Previous calculated price:";
        TXT_PrviousTotalPrice.AlwaysPositive = false;
        TXT_PrviousTotalPrice.BackColor = SystemColors.Window;
        TXT_PrviousTotalPrice.Border.BackColor = SystemColors.Window;
        TXT_PrviousTotalPrice.Border.BorderColor = SystemColors.ButtonShadow;
        TXT_PrviousTotalPrice.Border.Class = "TextBoxBorder";
        TXT_PrviousTotalPrice.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        TXT_PrviousTotalPrice.Enabled = false;
        TXT_PrviousTotalPrice.ForeColor = SystemColors.WindowText;
        TXT_PrviousTotalPrice.Location = new Point(178, 85);
        TXT_PrviousTotalPrice.Maximum = 0.0;
        TXT_PrviousTotalPrice.Minimum = 0.0;
        TXT_PrviousTotalPrice.MinimumSize = new Size(0, 20);
        TXT_PrviousTotalPrice.Multiple = 0.0;
        TXT_PrviousTotalPrice.Name = "TXT_PrviousTotalPrice";
        TXT_PrviousTotalPrice.NumberDigit = 2;
        TXT_PrviousTotalPrice.Size = new Size(94, 20);
        TXT_PrviousTotalPrice.TabIndex = 39;
        TXT_PrviousTotalPrice.Text = "0.00";
        TXT_PrviousTotalPrice.TextAlign = HorizontalAlignment.Right;
        TXT_PrviousTotalPrice.WordWrap = false;
        LBL_Enforcement.BackColor = SystemColors.Window;
        LBL_Enforcement.ForeColor = SystemColors.WindowText;
        LBL_Enforcement.Location = new Point(282, 112);
        LBL_Enforcement.MinimumSize = new Size(0, 15);
        LBL_Enforcement.Name = "LBL_Enforcement";
        LBL_Enforcement.Size = new Size(135, 15);
        LBL_Enforcement.TabIndex = 38;
        LBL_Enforcement.Text = "Enforcement:";
        LBL_Enforcement.TextAlign = ContentAlignment.MiddleRight;
        TXT_TotalEnforcement.AlwaysPositive = false;
        TXT_TotalEnforcement.BackColor = SystemColors.Window;
        TXT_TotalEnforcement.Border.BackColor = SystemColors.Window;
        TXT_TotalEnforcement.Border.BorderColor = SystemColors.ButtonShadow;
        TXT_TotalEnforcement.Border.Class = "TextBoxBorder";
        TXT_TotalEnforcement.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        TXT_TotalEnforcement.Enabled = false;
        TXT_TotalEnforcement.ForeColor = SystemColors.WindowText;
        TXT_TotalEnforcement.Location = new Point(423, 110);
        TXT_TotalEnforcement.Maximum = 0.0;
        TXT_TotalEnforcement.Minimum = 0.0;
        TXT_TotalEnforcement.MinimumSize = new Size(0, 20);
        TXT_TotalEnforcement.Multiple = 0.0;
        TXT_TotalEnforcement.Name = "TXT_TotalEnforcement";
        TXT_TotalEnforcement.NumberDigit = 2;
        TXT_TotalEnforcement.Size = new Size(74, 20);
        TXT_TotalEnforcement.TabIndex = 37;
        TXT_TotalEnforcement.TextAlign = HorizontalAlignment.Right;
        TXT_TotalEnforcement.TextEmptyIfZero = true;
        TXT_TotalEnforcement.WordWrap = false;
        LBL_TotalSalePrice.BackColor = SystemColors.Window;
        LBL_TotalSalePrice.ForeColor = SystemColors.WindowText;
        LBL_TotalSalePrice.Location = new Point(9, 112);
        LBL_TotalSalePrice.MinimumSize = new Size(0, 15);
        LBL_TotalSalePrice.Name = "LBL_TotalSalePrice";
        LBL_TotalSalePrice.Size = new Size(163, 15);
        LBL_TotalSalePrice.TabIndex = 36;
        LBL_TotalSalePrice.Text = "Total calculated price:";
        TXT_TotalPrice.AlwaysPositive = false;
        TXT_TotalPrice.BackColor = SystemColors.Window;
        TXT_TotalPrice.Border.BackColor = SystemColors.Window;
        TXT_TotalPrice.Border.BorderColor = SystemColors.ButtonShadow;
        TXT_TotalPrice.Border.Class = "TextBoxBorder";
        TXT_TotalPrice.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        TXT_TotalPrice.Enabled = false;
        TXT_TotalPrice.ForeColor = SystemColors.WindowText;
        TXT_TotalPrice.Location = new Point(178, 110);
        TXT_TotalPrice.Maximum = 0.0;
        TXT_TotalPrice.Minimum = 0.0;
        TXT_TotalPrice.MinimumSize = new Size(0, 20);
        TXT_TotalPrice.Multiple = 0.0;
        TXT_TotalPrice.Name = "TXT_TotalPrice";
        TXT_TotalPrice.NumberDigit = 2;
        TXT_TotalPrice.Size = new Size(94, 20);
        TXT_TotalPrice.TabIndex = 35;
        TXT_TotalPrice.Text = "0.00";
        TXT_TotalPrice.TextAlign = HorizontalAlignment.Right;
        TXT_TotalPrice.WordWrap = false;
        TXT_AdjustmentAmount.AlwaysPositive = false;
        TXT_AdjustmentAmount.BackColor = SystemColors.Window;
        TXT_AdjustmentAmount.Border.BackColor = SystemColors.Window;
        TXT_AdjustmentAmount.Border.BorderColor = SystemColors.ButtonShadow;
        TXT_AdjustmentAmount.Border.Class = "TextBoxBorder";
        TXT_AdjustmentAmount.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        TXT_AdjustmentAmount.Enabled = false;
        TXT_AdjustmentAmount.ForeColor = SystemColors.WindowText;
        TXT_AdjustmentAmount.Location = new Point(685, 162);
        TXT_AdjustmentAmount.Maximum = 0.0;
        TXT_AdjustmentAmount.Minimum = 0.0;
        TXT_AdjustmentAmount.MinimumSize = new Size(0, 20);
        TXT_AdjustmentAmount.Multiple = 0.0;
        TXT_AdjustmentAmount.Name = "TXT_AdjustmentAmount";
        TXT_AdjustmentAmount.NumberDigit = 2;
        TXT_AdjustmentAmount.Size = new Size(94, 20);
        TXT_AdjustmentAmount.TabIndex = 26;
        TXT_AdjustmentAmount.TextAlign = HorizontalAlignment.Right;
        TXT_AdjustmentAmount.TextEmptyIfZero = true;
        TXT_AdjustmentAmount.WordWrap = false;
        TXT_DiscountAmount.AlwaysPositive = false;
        TXT_DiscountAmount.BackColor = SystemColors.Window;
        TXT_DiscountAmount.Border.BackColor = SystemColors.Window;
        TXT_DiscountAmount.Border.BorderColor = SystemColors.ButtonShadow;
        TXT_DiscountAmount.Border.Class = "TextBoxBorder";
        TXT_DiscountAmount.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        TXT_DiscountAmount.Enabled = false;
        TXT_DiscountAmount.ForeColor = SystemColors.WindowText;
        TXT_DiscountAmount.Location = new Point(685, 136);
        TXT_DiscountAmount.Maximum = 0.0;
        TXT_DiscountAmount.Minimum = 0.0;
        TXT_DiscountAmount.MinimumSize = new Size(0, 20);
        TXT_DiscountAmount.Multiple = 0.0;
        TXT_DiscountAmount.Name = "TXT_DiscountAmount";
        TXT_DiscountAmount.NumberDigit = 2;
        TXT_DiscountAmount.Size = new Size(94, 20);
        TXT_DiscountAmount.TabIndex = 19;
        TXT_DiscountAmount.Text = "0.00";
        TXT_DiscountAmount.TextAlign = HorizontalAlignment.Right;
        TXT_DiscountAmount.WordWrap = false;
        LBL_DiscountPrice.BackColor = SystemColors.Window;
        LBL_DiscountPrice.ForeColor = SystemColors.WindowText;
        LBL_DiscountPrice.Location = new Point(460, 164);
        LBL_DiscountPrice.MinimumSize = new Size(0, 15);
        LBL_DiscountPrice.Name = "LBL_DiscountPrice";
        LBL_DiscountPrice.RightToLeft = RightToLeft.No;
        LBL_DiscountPrice.Size = new Size(217, 15);
        LBL_DiscountPrice.TabIndex = 27;
        LBL_DiscountPrice.Text = "Adjustment @(1) %";
        LBL_DiscountPrice.TextAlign = ContentAlignment.MiddleRight;
        LBL_Discount.BackColor = SystemColors.Window;
        LBL_Discount.ForeColor = SystemColors.WindowText;
        LBL_Discount.Location = new Point(460, 138);
        LBL_Discount.MinimumSize = new Size(0, 15);
        LBL_Discount.Name = "LBL_Discount";
        LBL_Discount.RightToLeft = RightToLeft.No;
        LBL_Discount.Size = new Size(217, 18);
        LBL_Discount.TabIndex = 20;
        LBL_Discount.Text = "Discount @(1) %";
        LBL_Discount.TextAlign = ContentAlignment.MiddleRight;
        LBL_DiscountedPriceWT.BackColor = SystemColors.Window;
        LBL_DiscountedPriceWT.ForeColor = SystemColors.WindowText;
        LBL_DiscountedPriceWT.Location = new Point(460, 190);
        LBL_DiscountedPriceWT.MinimumSize = new Size(0, 15);
        LBL_DiscountedPriceWT.Name = "LBL_DiscountedPriceWT";
        LBL_DiscountedPriceWT.RightToLeft = RightToLeft.No;
        LBL_DiscountedPriceWT.Size = new Size(217, 15);
        LBL_DiscountedPriceWT.TabIndex = 34;
        LBL_DiscountedPriceWT.Text = "Total offer price excluding taxes:";
        LBL_DiscountedPriceWT.TextAlign = ContentAlignment.MiddleRight;
        TXT_TotalDiscounted.AlwaysPositive = false;
        TXT_TotalDiscounted.BackColor = SystemColors.Window;
        TXT_TotalDiscounted.Border.BackColor = SystemColors.Window;
        TXT_TotalDiscounted.Border.BorderColor = SystemColors.ButtonShadow;
        TXT_TotalDiscounted.Border.Class = "TextBoxBorder";
        TXT_TotalDiscounted.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        TXT_TotalDiscounted.Enabled = false;
        TXT_TotalDiscounted.ForeColor = SystemColors.WindowText;
        TXT_TotalDiscounted.Location = new Point(685, 188);
        TXT_TotalDiscounted.Maximum = 0.0;
        TXT_TotalDiscounted.Minimum = 0.0;
        TXT_TotalDiscounted.MinimumSize = new Size(0, 20);
        TXT_TotalDiscounted.Multiple = 0.0;
        TXT_TotalDiscounted.Name = "TXT_TotalDiscounted";
        TXT_TotalDiscounted.NumberDigit = 2;
        TXT_TotalDiscounted.Size = new Size(94, 20);
        TXT_TotalDiscounted.TabIndex = 33;
        TXT_TotalDiscounted.Text = "0.00";
        TXT_TotalDiscounted.TextAlign = HorizontalAlignment.Right;
        TXT_TotalDiscounted.WordWrap = false;
        LBL_TotalPriceWT.BackColor = SystemColors.Window;
        LBL_TotalPriceWT.ForeColor = SystemColors.WindowText;
        LBL_TotalPriceWT.Location = new Point(511, 112);
        LBL_TotalPriceWT.MinimumSize = new Size(0, 15);
        LBL_TotalPriceWT.Name = "LBL_TotalPriceWT";
        LBL_TotalPriceWT.Size = new Size(166, 15);
        LBL_TotalPriceWT.TabIndex = 32;
        LBL_TotalPriceWT.Text = "Total excluded taxes:";
        LBL_TotalPriceWT.TextAlign = ContentAlignment.MiddleRight;
        TXT_FinalTotalPrice.AlwaysPositive = false;
        TXT_FinalTotalPrice.BackColor = SystemColors.Window;
        TXT_FinalTotalPrice.Border.BackColor = SystemColors.Window;
        TXT_FinalTotalPrice.Border.BorderColor = SystemColors.ButtonShadow;
        TXT_FinalTotalPrice.Border.Class = "TextBoxBorder";
        TXT_FinalTotalPrice.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        TXT_FinalTotalPrice.Enabled = false;
        TXT_FinalTotalPrice.ForeColor = SystemColors.WindowText;
        TXT_FinalTotalPrice.Location = new Point(685, 110);
        TXT_FinalTotalPrice.Maximum = 0.0;
        TXT_FinalTotalPrice.Minimum = 0.0;
        TXT_FinalTotalPrice.MinimumSize = new Size(0, 20);
        TXT_FinalTotalPrice.Multiple = 0.0;
        TXT_FinalTotalPrice.Name = "TXT_FinalTotalPrice";
        TXT_FinalTotalPrice.NumberDigit = 2;
        TXT_FinalTotalPrice.Size = new Size(94, 20);
        TXT_FinalTotalPrice.TabIndex = 31;
        TXT_FinalTotalPrice.Text = "0.00";
        TXT_FinalTotalPrice.TextAlign = HorizontalAlignment.Right;
        TXT_FinalTotalPrice.WordWrap = false;
        TXT_FreeText.BackColor = SystemColors.Window;
        TXT_FreeText.Dock = DockStyle.Top;
        TXT_FreeText.Enabled = false;
        TXT_FreeText.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        TXT_FreeText.ForeColor = SystemColors.WindowText;
        TXT_FreeText.Location = new Point(0, 0);
        TXT_FreeText.MinimumSize = new Size(4, 20);
        TXT_FreeText.Multiline = true;
        TXT_FreeText.Name = "TXT_FreeText";
        TXT_FreeText.Size = new Size(787, 75);
        TXT_FreeText.TabIndex = 30;
        TXT_FreeText.WordWrap = false;
        AcceptButton = BT_Ok;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = SystemColors.Window;
        ClientSize = new Size(787, 256);
        Controls.Add(PNL_JobInfo);
        Controls.Add(PNL_Buttons);
        ForeColor = SystemColors.WindowText;
        FormBorderStyle = FormBorderStyle.FixedSingle;
        Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "Dlg_WF_SpreadCheckJobEnforcement";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Enforcement checking";
        base.Load += Dlg_WF_SpreadCheckJobEnforcement_Load;
        PNL_Buttons.ResumeLayout(false);
        PNL_JobInfo.ResumeLayout(false);
        PNL_JobInfo.PerformLayout();
        ResumeLayout(false);
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // The return inside try still runs the finally block, so base.Dispose is called exactly
        // once on this path.
        if (disposing)
        {
            try
            {
                DisposeManagedResources();
                return;
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        // When not disposing, the component container is left alone and only unmanaged cleanup
        // runs.
        try
        {
            DisposeUnmanagedResources();
        }
        finally
        {
            base.Dispose(disposing);
        }
    }
}
