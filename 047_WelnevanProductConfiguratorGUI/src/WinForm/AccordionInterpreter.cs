/*
 * Builds a fill-docked, 3D-bordered accordion that grows as children are added.
 */
using System.Windows.Forms;
using Welnevan.UIControls;
using Accordion = Welnevan.UIControls.Accordion;

namespace Welnevan.ProductConfigurator.GUI.WinForm
{
    public class AccordionInterpreter : WinformsGuiObjectInterpreter
    {
        public override object CreateUIComponent()
        {
            return new Accordion { Dock = DockStyle.Fill, BorderStyle = BorderStyle.Fixed3D }; ;
        }
        public override void AddChildToContainer(object containerComponent, object childComponent)
        {
            Accordion accordion = (Accordion) containerComponent;
            Control child = (Control) childComponent;
            accordion.AddItem(child);

            // A taller child sets the height to the child's height, plus the frame (Height minus
            // ClientSize.Height), plus one header per item. For example, child 200, height 100,
            // client 96 and 3 items with 20 px headers give 200+4+60=264. Otherwise one header's
            // height is added. Items[0] exists because the child was just added.
            if (accordion.Height < child.PreferredSize.Height)  {
                accordion.Height = child.PreferredSize.Height + (accordion.Height - accordion.ClientSize.Height) + accordion.Items.Count * accordion.Items[0].Header.Height;
            } else {
                accordion.Height += accordion.Items[0].Header.Height;
            }

            // Width only grows, to the child's preferred width plus the frame width.
            if (accordion.Width < child.PreferredSize.Width)
            {
                accordion.Width = child.PreferredSize.Width + (accordion.Width - accordion.ClientSize.Width);
            }
        }
    }
}
