/*
 * Shows a small dialog where the user picks, separately for fittings and for piece accessories,
 * either price-minimized or pack-unit-optimized selection, and exposes each pick as an
 * opti_krit_stueck value through the getters. On load the texts are translated and the radio
 * buttons are set from the two fields. After that, the Price buttons' change handlers write the
 * user's choices back into the fields. Closing with any result other than OK resets both fields to
 * opti_krit_stueck_None, so callers should read the getters after the dialog has closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Velranex;

public partial class Dlg_WF_OrderPaOptimParamSelect : Form
{
    /// <summary>
    /// Nonzero while Load sets the radio buttons from the fields, so the CheckedChanged handlers
    /// skip writing those same changes back.
    /// </summary>
    private int m_bNotEventOnChk;

    private opti_krit_stueck m_PackUnitFittings;

    private opti_krit_stueck m_PackUnitPieceAccessories;


    public opti_krit_stueck GetPackUnitFittings()
    {
        return this.m_PackUnitFittings;
    }

    public opti_krit_stueck GetPackUnitAccessories()
    {
        return this.m_PackUnitPieceAccessories;
    }

    /// <summary>
    /// Returns the same field as GetPackUnitAccessories, so both getters always give the same
    /// value.
    /// </summary>
    public opti_krit_stueck GetPackUnitAddPieceArticles()
    {
        return this.m_PackUnitPieceAccessories;
    }

    private void Init()
    {
        this.m_PackUnitFittings = opti_krit_stueck.opti_krit_stueck_None;
        this.m_PackUnitPieceAccessories = opti_krit_stueck.opti_krit_stueck_None;
    }

    private void Dlg_WF_OrderPaOptimParamSelect_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Cancel, the close box or any other non-OK result discards the picks: choosing Optimized
        // PU for fittings and then cancelling leaves GetPackUnitFittings returning
        // opti_krit_stueck_None.
        if (this.DialogResult != DialogResult.OK)
        {
            this.Init();
        }
    }

    private void Dlg_WF_OrderPaOptimParamSelect_Load(object sender, EventArgs e)
    {
        using (HN_Translation hnTranslation = new HN_Translation("WF_ORDOPTI"))
        {
            this.BT_Cancel.Text = hnTranslation.TransDefButton(2, this.BT_Cancel.Text);
            this.BT_Ok.Text = hnTranslation.TransDefButton(1, this.BT_Ok.Text);
            // Replaces the Font scaling mode set in InitializeComponent.
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AcceptButton = null;
            this.Text = hnTranslation.TransStatic(0, "__Order Piece Article Optimization");
            this.GRP_FittingsPU.Text = hnTranslation.InitTranslateTransButton(GRP_FittingsPU, 1, "__PU fittings");
            this.RB_FittingsPrice.Text = hnTranslation.InitTranslateTransButton(RB_FittingsPrice, 3, "__Price minimized");
            this.RB_FittingsPU.Text = hnTranslation.InitTranslateTransButton(RB_FittingsPU, 4, "__Optimized PU");
            this.GRP_PieceAccessoriesPU.Text = hnTranslation.InitTranslateTransButton(GRP_PieceAccessoriesPU, 2, "__PU piece accessories");
            this.RB_PieceAccessoriesPrice.Text = hnTranslation.InitTranslateTransButton(RB_PieceAccessoriesPrice, 3, "__Price minimized");
            this.RB_PieceAccessoriesPU.Text = hnTranslation.InitTranslateTransButton(RB_PieceAccessoriesPU, 4, "__Optimized PU");
            hnTranslation.InitEventOnTranslationControls(Controls);
            this.m_bNotEventOnChk = 1;
            // None maps to the Price button, and any other value checks the PU button instead.
            this.RB_FittingsPrice.Checked = this.m_PackUnitFittings == opti_krit_stueck.opti_krit_stueck_None;
            this.RB_FittingsPU.Checked = !this.RB_FittingsPrice.Checked;
            this.RB_PieceAccessoriesPrice.Checked = this.m_PackUnitPieceAccessories == opti_krit_stueck.opti_krit_stueck_None;
            this.RB_PieceAccessoriesPU.Checked = !this.RB_PieceAccessoriesPrice.Checked;
            this.m_bNotEventOnChk = 0;
        }
    }

    /// <summary>
    /// Only the Price buttons have handlers. Selecting the sibling PU button unchecks Price inside
    /// the same group box, which raises this event too, so one handler covers both buttons of a
    /// pair.
    /// </summary>
    private void RB_FittingsPrice_CheckedChanged(object sender, EventArgs e)
    {
        if (this.m_bNotEventOnChk != 0)
        {
            return;
        }
        this.m_PackUnitFittings = this.RB_FittingsPrice.Checked ? opti_krit_stueck.opti_krit_stueck_None : opti_krit_stueck.opti_krit_stueck_PackUnit;
    }

    private void RB_PieceAccessoriesPrice_CheckedChanged(object sender, EventArgs e)
    {
        if (this.m_bNotEventOnChk != 0)
        {
            return;
        }
        this.m_PackUnitPieceAccessories = this.RB_PieceAccessoriesPrice.Checked ? opti_krit_stueck.opti_krit_stueck_None : opti_krit_stueck.opti_krit_stueck_PackUnit;
    }

    private void InitializeComponent()
    {
        this.PNL_General = new Panel();
        this.panel1 = new Panel();
        this.BT_Ok = new Button();
        this.BT_Cancel = new Button();
        this.GRP_PieceAccessoriesPU = new GroupBox();
        this.RB_PieceAccessoriesPU = new RadioButton();
        this.RB_PieceAccessoriesPrice = new RadioButton();
        this.GRP_FittingsPU = new GroupBox();
        this.RB_FittingsPU = new RadioButton();
        this.RB_FittingsPrice = new RadioButton();
        this.PNL_General.SuspendLayout();
        this.panel1.SuspendLayout();
        this.GRP_PieceAccessoriesPU.SuspendLayout();
        this.GRP_FittingsPU.SuspendLayout();
        this.SuspendLayout();
        this.PNL_General.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.PNL_General.BackColor = SystemColors.Window;
        this.PNL_General.Controls.Add(panel1);
        this.PNL_General.Controls.Add(GRP_PieceAccessoriesPU);
        this.PNL_General.Controls.Add(GRP_FittingsPU);
        this.PNL_General.Dock = DockStyle.Fill;
        this.PNL_General.Location = new Point(0, 0);
        this.PNL_General.Name = "PNL_General";
        this.PNL_General.Size = new Size(272, 167);
        this.PNL_General.TabIndex = 0;
        this.panel1.BackColor = SystemColors.Control;
        this.panel1.Controls.Add(BT_Ok);
        this.panel1.Controls.Add(BT_Cancel);
        this.panel1.Dock = DockStyle.Bottom;
        this.panel1.Location = new Point(0, 132);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(272, 35);
        this.panel1.TabIndex = 2;
        this.BT_Ok.AccessibleRole = AccessibleRole.PushButton;
        this.BT_Ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.BT_Ok.BackColor = Color.Transparent;
        this.BT_Ok.DialogResult = DialogResult.OK;
        this.BT_Ok.Location = new Point(113, 6);
        this.BT_Ok.Name = "BT_Ok";
        this.BT_Ok.Size = new Size(75, 23);
        this.BT_Ok.TabIndex = 0;
        this.BT_Ok.Text = "Ok";
        this.BT_Ok.UseVisualStyleBackColor = false;
        this.BT_Cancel.AccessibleRole = AccessibleRole.PushButton;
        this.BT_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.BT_Cancel.BackColor = Color.Transparent;
        this.BT_Cancel.DialogResult = DialogResult.Cancel;
        this.BT_Cancel.Location = new Point(194, 6);
        this.BT_Cancel.Name = "BT_Cancel";
        this.BT_Cancel.Size = new Size(75, 23);
        this.BT_Cancel.TabIndex = 1;
        this.BT_Cancel.Text = "Cancel";
        this.BT_Cancel.UseVisualStyleBackColor = false;
        this.GRP_PieceAccessoriesPU.BackColor = Color.Transparent;
        this.GRP_PieceAccessoriesPU.Controls.Add(RB_PieceAccessoriesPU);
        this.GRP_PieceAccessoriesPU.Controls.Add(RB_PieceAccessoriesPrice);
        this.GRP_PieceAccessoriesPU.Location = new Point(14, 69);
        this.GRP_PieceAccessoriesPU.Name = "GRP_PieceAccessoriesPU";
        this.GRP_PieceAccessoriesPU.Size = new Size(246, 51);
        this.GRP_PieceAccessoriesPU.TabIndex = 1;
        this.GRP_PieceAccessoriesPU.TabStop = false;
        this.GRP_PieceAccessoriesPU.Text = "__PU piece accessories";
        this.RB_PieceAccessoriesPU.AutoSize = true;
        this.RB_PieceAccessoriesPU.BackColor = Color.Transparent;
        this.RB_PieceAccessoriesPU.ForeColor = SystemColors.WindowText;
        this.RB_PieceAccessoriesPU.Location = new Point(139, 19);
        this.RB_PieceAccessoriesPU.MinimumSize = new Size(0, 20);
        this.RB_PieceAccessoriesPU.Name = "RB_PieceAccessoriesPU";
        this.RB_PieceAccessoriesPU.Size = new Size(101, 20);
        this.RB_PieceAccessoriesPU.TabIndex = 1;
        this.RB_PieceAccessoriesPU.Text = "__Optimized PU";
        this.RB_PieceAccessoriesPU.UseVisualStyleBackColor = false;
        this.RB_PieceAccessoriesPrice.AutoSize = true;
        this.RB_PieceAccessoriesPrice.BackColor = Color.Transparent;
        this.RB_PieceAccessoriesPrice.ForeColor = SystemColors.WindowText;
        this.RB_PieceAccessoriesPrice.Location = new Point(4, 19);
        this.RB_PieceAccessoriesPrice.MinimumSize = new Size(0, 20);
        this.RB_PieceAccessoriesPrice.Name = "RB_PieceAccessoriesPrice";
        this.RB_PieceAccessoriesPrice.Size = new Size(109, 20);
        this.RB_PieceAccessoriesPrice.TabIndex = 0;
        this.RB_PieceAccessoriesPrice.Text = "__Price minimized";
        this.RB_PieceAccessoriesPrice.UseVisualStyleBackColor = false;
        this.RB_PieceAccessoriesPrice.CheckedChanged += new EventHandler(this.RB_PieceAccessoriesPrice_CheckedChanged);
        this.GRP_FittingsPU.BackColor = Color.Transparent;
        this.GRP_FittingsPU.Controls.Add(RB_FittingsPU);
        this.GRP_FittingsPU.Controls.Add(RB_FittingsPrice);
        this.GRP_FittingsPU.Location = new Point(12, 12);
        this.GRP_FittingsPU.Name = "GRP_FittingsPU";
        this.GRP_FittingsPU.Size = new Size(248, 51);
        this.GRP_FittingsPU.TabIndex = 0;
        this.GRP_FittingsPU.TabStop = false;
        this.GRP_FittingsPU.Text = "__PU fittings";
        this.RB_FittingsPU.AutoSize = true;
        this.RB_FittingsPU.BackColor = Color.Transparent;
        this.RB_FittingsPU.ForeColor = SystemColors.WindowText;
        this.RB_FittingsPU.Location = new Point(141, 19);
        this.RB_FittingsPU.MinimumSize = new Size(0, 20);
        this.RB_FittingsPU.Name = "RB_FittingsPU";
        this.RB_FittingsPU.Size = new Size(101, 20);
        this.RB_FittingsPU.TabIndex = 1;
        this.RB_FittingsPU.Text = "__Optimized PU";
        this.RB_FittingsPU.UseVisualStyleBackColor = false;
        this.RB_FittingsPrice.AutoSize = true;
        this.RB_FittingsPrice.BackColor = Color.Transparent;
        this.RB_FittingsPrice.ForeColor = SystemColors.WindowText;
        this.RB_FittingsPrice.Location = new Point(6, 19);
        this.RB_FittingsPrice.MinimumSize = new Size(0, 20);
        this.RB_FittingsPrice.Name = "RB_FittingsPrice";
        this.RB_FittingsPrice.Size = new Size(109, 20);
        this.RB_FittingsPrice.TabIndex = 0;
        this.RB_FittingsPrice.Text = "__Price minimized";
        this.RB_FittingsPrice.UseVisualStyleBackColor = false;
        this.RB_FittingsPrice.CheckedChanged += new EventHandler(this.RB_FittingsPrice_CheckedChanged);
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = SystemColors.Window;
        this.ClientSize = new Size(272, 167);
        this.Controls.Add(PNL_General);
        this.ForeColor = SystemColors.WindowText;
        this.MaximizeBox = false;
        this.MaximumSize = new Size(288, 205);
        this.MinimizeBox = false;
        this.MinimumSize = new Size(288, 205);
        this.Name = "Dlg_WF_OrderPaOptimParamSelect";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "__Order Piece Article Optimization";
        this.FormClosing += new FormClosingEventHandler(this.Dlg_WF_OrderPaOptimParamSelect_FormClosing);
        this.Load += new EventHandler(this.Dlg_WF_OrderPaOptimParamSelect_Load);
        this.PNL_General.ResumeLayout(false);
        this.panel1.ResumeLayout(false);
        this.GRP_PieceAccessoriesPU.ResumeLayout(false);
        this.GRP_PieceAccessoriesPU.PerformLayout();
        this.GRP_FittingsPU.ResumeLayout(false);
        this.GRP_FittingsPU.PerformLayout();
        this.ResumeLayout(false);
    }

    private Container components = null;

    private Panel PNL_General;

    private GroupBox GRP_FittingsPU;

    private GroupBox GRP_PieceAccessoriesPU;

    private RadioButton RB_FittingsPrice;

    private RadioButton RB_FittingsPU;

    private RadioButton RB_PieceAccessoriesPrice;

    private RadioButton RB_PieceAccessoriesPU;

    private Button BT_Cancel;

    private Button BT_Ok;

    private Panel panel1;

    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        try
        {
            if (!disposing)
            {
                return;
            }

            this.DisposeComponents();
        }
        finally
        {
            // Runs in finally so the base form is disposed even when disposing is false or
            // disposing the component container throws.
            base.Dispose(disposing);
        }
    }

    private void DisposeComponents()
    {
        Container container = this.components;
        if (container == null)
        {
            return;
        }

        container.Dispose();
    }
}
