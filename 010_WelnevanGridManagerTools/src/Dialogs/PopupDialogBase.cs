/*
 * Shows a small modal tool window next to the mouse, kept inside a parent rectangle, and reports
 * whether the user accepted it. The constructor stores the mouse position and the parent
 * rectangle. The Load handler turns them into a screen location clamped to that rectangle.
 * OpenPopup then blocks in ShowDialog until Return, the OK button or Escape closes the form.
 * Derived dialogs add their own controls and route those controls' KeyUp through HandleKeyUp, so
 * the same keys close them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Welnevan.Math.LinearAlgebra;

namespace Welnevan.GridManager.Tools.Dialogs
{
  public class PopupDialogBase : System.Windows.Forms.Form, IPopupDialog
  {
    protected Vect2 mMousepos;
    protected Point mParentLocation;
    protected Size mParentSize;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    protected System.Windows.Forms.Button btnOk;

    /// <summary>
    /// Shared by every dialog; PositionDialog reads it when it sets up its number boxes, so
    /// changing it affects only dialogs built afterwards.
    /// </summary>
    public static int DefaultDecimalPrecision = 3;

    /// <summary>
    /// Gap in pixels between the cursor and the dialog's top-left corner before clamping; derived
    /// dialogs can override it.
    /// </summary>
    protected virtual Point Offset
    {
      get { return new Point(5, 5); }
    }
    public PopupDialogBase()
    {
      InitializeComponent();
    }

    public PopupDialogBase(Vect2 pMousepos, Point pParentLocation, Size pParentSize, string title = null)
    {
      // Starts as Cancel, so a close that never sets OK makes OpenPopup return false.
      DialogResult = DialogResult.Cancel;
      mParentLocation = pParentLocation;
      mParentSize = pParentSize;
      mMousepos = pMousepos;
      Text = title;
      InitializeComponent();
      // Must run after InitializeComponent, which creates btnOk, and replaces the designer's fixed
      // text.
      btnOk.Text = GridManagerLocalization.Ok;
    }

    protected override void OnKeyUp(KeyEventArgs e)
    {
      base.OnKeyUp(e);
      if (e.KeyCode == Keys.Return)
      {
        DialogResult = DialogResult.OK;
        Close();
      }
      else if (e.KeyCode == Keys.Escape)
      {
        DialogResult = DialogResult.Cancel;
        Close();
      }
    }

    /// <summary>
    /// Lets a child control's KeyUp reach OnKeyUp, because the form's own KeyUp does not see keys
    /// typed into a focused control unless KeyPreview is set.
    /// </summary>
    protected void HandleKeyUp(object sender, KeyEventArgs e)
    {
      OnKeyUp(e);
    }
    private void btnOk_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
      Close();
    }

    private void PopupDialogBase_Load(object sender, EventArgs e)
    {
      if (DesignMode)
        return;

      var tStartTopLeft = new Point((int)mMousepos.x + Offset.X + mParentLocation.X, (int)mMousepos.y + Offset.Y + mParentLocation.Y);
      var tStartBottomRight = new Point(tStartTopLeft.X + Width, tStartTopLeft.Y + Height);

      var tSpace = new Point(mParentLocation.X, mParentLocation.Y);
      var tSpaceBottomRight = new Point(mParentLocation.X + mParentSize.Width, mParentLocation.Y + mParentSize.Height);


      // top left dist
      var tDiffX = tSpace.X - tStartTopLeft.X;
      tDiffX = tDiffX < 0 ? 0 : tDiffX; // not outside left border
      var tDiffY = tSpace.Y - tStartTopLeft.Y;
      tDiffY = tDiffY < 0 ? 0 : tDiffY; // not outside top border

      // lower right
      var tDiffX2 = tSpaceBottomRight.X - tStartBottomRight.X;
      tDiffX2 = tDiffX2 > 0 ? 0 : tDiffX2; // not outside right border
      var tDiffY2 = tSpaceBottomRight.Y - tStartBottomRight.Y;
      tDiffY2 = tDiffY2 > 0 ? 0 : tDiffY2; // not outside bottom border

      // The left/top correction wins over the right/bottom one, so a dialog larger than the parent
      // lines up its top-left with the parent. Example: parent at (100,100) with size 400x300,
      // mouse at (380,280), dialog 200x100. The start is (485,385) and the overflows are
      // 500-685=-185 and 400-485=-85, giving the location (300,300).
      if (tDiffX != 0)
        tStartTopLeft.X += tDiffX;
      else if (tDiffX2 != 0)
        tStartTopLeft.X += tDiffX2;

      if (tDiffY != 0)
        tStartTopLeft.Y += tDiffY;
      else if (tDiffY2 != 0)
        tStartTopLeft.Y += tDiffY2;

      Location = tStartTopLeft;
    }

    /// <summary>
    /// Blocks until the form closes, and is true only when the dialog closed with OK.
    /// </summary>
    public bool OpenPopup()
    {
      return (ShowDialog() == DialogResult.OK);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.btnOk = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // btnOk
      // 
      this.btnOk.Location = new System.Drawing.Point(12, 61);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(52, 21);
      this.btnOk.TabIndex = 0;
      this.btnOk.Text = "Ok";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      this.btnOk.KeyUp += new KeyEventHandler(this.HandleKeyUp);
      // 
      // PopupDialogBase
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(197, 85);
      this.Controls.Add(this.btnOk);
      this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
      this.Name = "PopupDialogBase";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Load += new System.EventHandler(this.PopupDialogBase_Load);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
