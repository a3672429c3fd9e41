/*
 * Exchanges the child controls of two Windows Forms panels: Switch copies each panel's controls
 * into a list, empties both panels, then gives each panel the other's former controls in their
 * original order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

class PanelSwitch : IDisposable
{
    Panel panel1, panel2;
    public PanelSwitch(Panel panel1, Panel panel2)
    {
        this.panel1 = panel1;
        this.panel2 = panel2;
    }
    public void Switch()
    {
        //init
        List<Control> panel1Controls = new List<Control>();
        List<Control> panel2Controls = new List<Control>();
        foreach (Control c in panel1.Controls)
        {
            panel1Controls.Add(c);
        }
        foreach (Control c in panel2.Controls)
        {
            panel2Controls.Add(c);
        }
        // Both panels are cleared only after the snapshots are taken, so the loops never walk a
        // collection that is changing.
        panel1.Controls.Clear();
        panel2.Controls.Clear();

        foreach (Control c in panel2Controls)
        {
            panel1.Controls.Add(c);
        }
        foreach (Control c in panel1Controls)
        {
            panel2.Controls.Add(c);
        }
    }
    public void Dispose()
    {
        GC.SuppressFinalize(this);
    }
}
