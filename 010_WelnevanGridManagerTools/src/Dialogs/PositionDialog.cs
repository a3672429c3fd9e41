/*
 * Edits a 2D position in two numeric text boxes inside the base class's popup. Each box change
 * builds a candidate from the new coordinate and the other stored one, then asks the optional
 * ValidatePosition handler. The candidate is either kept in mPosition, or the stored values are
 * written back into both boxes. mIsSetting marks those writes, so the handlers skip any change
 * events they cause.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Welnevan.UIControls;

using Welnevan.Math.LinearAlgebra;


namespace Welnevan.GridManager.Tools.Dialogs
{
  public class PositionDialog : PopupDialogBase, IPositionDialog
  {
    public delegate bool ValidatePositionDelegate(Vect2 pPosition);

    private bool mIsSetting = false;
    private Vect2 mPosition;
    private System.ComponentModel.IContainer components;
    private DelayedLimitedTextBox tbX;
    private DelayedLimitedTextBox tbY;
    private Label lblY;
    private Label lblX;

    public event ValidatePositionDelegate ValidatePosition;
    public PositionDialog()
    {
      InitializeComponent();
    }
    /// <summary>
    /// Holds the last accepted edit whether the dialog closed with OK or Cancel, so callers should
    /// check OpenPopup's result before using it.
    /// </summary>
    public Vect2 Position
    {
      get { return mPosition; }
    }

    public PositionDialog(Vect2 pMousepos, Point pParentLocation, Size pParentSize, Vect2 pPos)
      : base(pMousepos, pParentLocation, pParentSize)
    {
      // Runs after the base constructor has built btnOk, which this method moves and resizes next
      // to the two boxes.
      InitializeComponent();
      tbX.DecimalPrecision = PopupDialogBase.DefaultDecimalPrecision;
      tbY.DecimalPrecision = PopupDialogBase.DefaultDecimalPrecision;
      mPosition = pPos;
      SetNudValues();
    }
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // base.OnLoad raises Load, whose base handler has already moved the form by this point.
      Invalidate();
    }

    private void SetNudValues()
    {
      mIsSetting = true;
      tbX.DoubleValue = mPosition.x;
      tbY.DoubleValue = mPosition.y;
      mIsSetting = false;
    }

    private void tbX_ValueChanged(object sender, EventArgs e)
    {
      if (mIsSetting) return;

      var inp = (double)tbX.DoubleValue;
      var newPos = new Vect2(inp, mPosition.y);
      // With no handler attached, every value is accepted. Example: stored (2,3), X typed as 7,
      // handler rejects (7,3), and both boxes show 2 and 3 again.
      if (ValidatePosition == null || ValidatePosition(newPos))
        mPosition = newPos;
      else
        SetNudValues();
    }

    private void tbY_ValueChanged(object sender, EventArgs e)
    {
      if (mIsSetting) return;

      var inp = (double)tbY.DoubleValue;
      var newPos = new Vect2(mPosition.x, inp);
      if (ValidatePosition == null || ValidatePosition(newPos))
        mPosition = newPos;
      else
        SetNudValues();
    }

    /// <summary>
    /// Also wired to tbY, so Return or Escape in either box closes the dialog through the base
    /// OnKeyUp.
    /// </summary>
    private void tbX_KeyUp(object sender, KeyEventArgs e)
    {
      HandleKeyUp(sender, e);
    }


    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // Disposes only this class's container; base.Dispose then releases the base form's own
      // container.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.lblY = new Label();
      this.lblX = new Label();
      this.tbX = new Welnevan.UIControls.DelayedLimitedTextBox(components);
      this.tbY = new Welnevan.UIControls.DelayedLimitedTextBox(components);
      this.SuspendLayout();
      // 
      // btnOk
      // 
      this.btnOk.Location = new System.Drawing.Point(133, 7);
      this.btnOk.Size = new System.Drawing.Size(37, 45);
      this.lblY.AutoSize = true;
      this.lblY.Location = new System.Drawing.Point(12, 35);
      this.lblY.Name = "lblY";
      this.lblY.Size = new System.Drawing.Size(14, 13);
      this.lblY.TabIndex = 7;
      this.lblY.Text = "Y";
      // 
      // lblX
      // 
      this.lblX.AutoSize = true;
      this.lblX.Location = new System.Drawing.Point(12, 9);
      this.lblX.Name = "lblX";
      this.lblX.Size = new System.Drawing.Size(14, 13);
      this.lblX.TabIndex = 6;
      this.lblX.Text = "X";
      // 
      // tbX
      // 
      this.tbX.DefaultValue = 0;
      this.tbX.DoubleValue = 0;
      this.tbX.EqualityCheck = true;
      this.tbX.IntValue = 0;
      this.tbX.Location = new System.Drawing.Point(32, 7);
      this.tbX.MaxValue = 1.7976931348623157E+308D;
      this.tbX.MinValue = -1.7976931348623157E+308D;
      this.tbX.Name = "tbX";
      this.tbX.OnlyInteger = false;
      this.tbX.Size = new System.Drawing.Size(95, 20);
      this.tbX.TabIndex = 2;
      this.tbX.Timeout = 1000;
      this.tbX.ValueChanged += new System.EventHandler(this.tbX_ValueChanged);
      this.tbX.KeyUp += new KeyEventHandler(this.tbX_KeyUp);
      // 
      // tbY
      // 
      this.tbY.DefaultValue = 0;
      this.tbY.DoubleValue = 0;
      this.tbY.EqualityCheck = true;
      this.tbY.IntValue = 0;
      this.tbY.Location = new System.Drawing.Point(32, 32);
      this.tbY.MaxValue = 1.7976931348623157E+308D;
      this.tbY.MinValue = -1.7976931348623157E+308D;
      this.tbY.Name = "tbY";
      this.tbY.OnlyInteger = false;
      this.tbY.Size = new System.Drawing.Size(95, 20);
      this.tbY.TabIndex = 2;
      this.tbY.Timeout = 1000;
      this.tbY.ValueChanged += new System.EventHandler(this.tbY_ValueChanged);
      this.tbY.KeyUp += new KeyEventHandler(this.tbX_KeyUp);
      // 
      // PositionDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(176, 60);
      this.Controls.Add(this.lblY);
      this.Controls.Add(this.lblX);
      this.Controls.Add(this.tbX);
      this.Controls.Add(this.tbY);
      this.Name = "PositionDialog";
      this.Controls.SetChildIndex(this.tbY, 0);
      this.Controls.SetChildIndex(this.tbX, 0);
      this.Controls.SetChildIndex(this.btnOk, 0);
      this.Controls.SetChildIndex(this.lblX, 0);
      this.Controls.SetChildIndex(this.lblY, 0);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
