/*
 * Wraps a native drawing pointer in a Dlg_WU_DrawView control. The public methods turn IntPtr
 * handles into typed pointers. The private overloads then store the pointer, build a new view,
 * load the drawing (and, for the view variant, a coordinate system), request a repaint and keep
 * the view for GetControl. A Clone shares the native drawing but gets its own view control.
 */
namespace HN_Mappers;

using System;
using System.Windows.Forms;

public class HN_GraphicsData : HMerge.Base.IGraphicsData
{
	private unsafe H_Drawing* drawing;

	private UserControl GraphControl;

	public virtual unsafe void CreateGraphics(IntPtr hDrwgPtr)
	{
		H_Drawing* drawing = (H_Drawing*)hDrwgPtr.ToPointer();
		CreateGraphics(drawing);
	}

	private unsafe void CreateGraphics(H_Drawing* drawing)
	{
		this.drawing = drawing;
		Dlg_WU_DrawView dlg_WU_DrawView = new Dlg_WU_DrawView();
		dlg_WU_DrawView.SetDrawing(drawing);
		dlg_WU_DrawView.UpdateDrawing(drawing);
		dlg_WU_DrawView.Invalidate();
		GraphControl = dlg_WU_DrawView;
	}

	public virtual unsafe void CreateGraphicsView(IntPtr hDrwgPtr, IntPtr hCsys)
	{
		H_CsysOn3D* csys = (H_CsysOn3D*)hCsys.ToPointer();
		H_Drawing* drawing = (H_Drawing*)hDrwgPtr.ToPointer();
		CreateGraphicsView(drawing, csys);
	}

	private unsafe void CreateGraphicsView(H_Drawing* drawing, H_CsysOn3D* csys)
	{
		this.drawing = drawing;
		Dlg_WU_DrawView dlg_WU_DrawView = new Dlg_WU_DrawView();
		dlg_WU_DrawView.SetDrawing(drawing);
		dlg_WU_DrawView.UpdateDrawing(drawing);
		dlg_WU_DrawView.InitCsys(csys);
		dlg_WU_DrawView.Invalidate();
		GraphControl = dlg_WU_DrawView;
	}

	public unsafe HN_GraphicsData(HN_GraphicsData graphicsData)
	{
		// Only the pointer is copied, so the original and the clone refer to one native drawing.
		H_Drawing* sharedDrawing = graphicsData.drawing;
		drawing = sharedDrawing;
		CreateGraphics(sharedDrawing);
	}

	/// <summary>
	/// GraphControl stays null until a CreateGraphics method runs, so GetControl returns null
	/// before that.
	/// </summary>
	public HN_GraphicsData()
	{
	}

	public virtual HMerge.Base.IGraphicsData Clone()
	{
		return new HN_GraphicsData(this);
	}

	public virtual UserControl GetControl()
	{
		return GraphControl;
	}
}
