/*
 * Graphics attached to nodes: built from native drawing handles, shown in a Windows Forms control,
 * and cloneable.
 */
using System;
using System.Windows.Forms;

namespace HMerge.Base
{
    public interface IGraphicsData
    {
        void CreateGraphics(IntPtr hDrwgPtr);
        void CreateGraphicsView(IntPtr hDrwgPtr, IntPtr hCsys);
        UserControl GetControl();
        IGraphicsData Clone();
    }
    /// <summary>
    /// Factory that produces new graphics data objects.
    /// </summary>
    public interface IGraphicsDataCreator
    {
        IGraphicsData NewGraphicsData();
    }
}
