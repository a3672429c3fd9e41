using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Shows a drawing of the kernel, in the coordinate system of its 3-D view when one is set;
/// the kernel paints it into the control.
/// </summary>
public class Dlg_WU_DrawView : UserControl
{
    private unsafe H_Drawing* m_pDrawing;
    private unsafe H_CsysOn3D* m_pCsys;

    public Dlg_WU_DrawView()
    {
        DoubleBuffered = true;
        BackColor = Color.White;
        Dock = DockStyle.Fill;
    }

    public unsafe void SetDrawing(H_Drawing* drawing)
    {
        m_pDrawing = drawing;
    }

    /// <summary>Lets the kernel bring the drawing up to date before it is shown.</summary>
    public unsafe void UpdateDrawing(H_Drawing* drawing)
    {
        global::Module1.Drawing_Update(drawing);
        Invalidate();
    }

    public unsafe void InitCsys(H_CsysOn3D* csys)
    {
        m_pCsys = csys;
        Invalidate();
    }

    protected override unsafe void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        if (m_pDrawing == null)
        {
            return;
        }
        IntPtr hdc = e.Graphics.GetHdc();
        try
        {
            global::Module1.Drawing_Paint(m_pDrawing, m_pCsys, hdc, ClientSize.Width, ClientSize.Height);
        }
        finally
        {
            e.Graphics.ReleaseHdc(hdc);
        }
    }
}
