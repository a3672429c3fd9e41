using System;
using System.Drawing;
using System.Windows.Forms;
using Welnevan.AppFwExt.Workflow;

namespace Welnevan.UIControls
{
    /// <summary>
    /// The header button of a PhaseAccordion item, whatever control draws it.
    /// </summary>
    public interface IPhaseAccordionButton
    {
        Phase Phase { get; set; }
        bool Selected { get; set; }
        string Text { get; set; }
        bool Enabled { get; set; }
        int Height { get; set; }
        int Width { get; set; }
        Point Location { get; set; }
        Rectangle Bounds { get; }
        event EventHandler Click;
        Control AsControl();
    }
}
