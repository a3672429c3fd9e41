using System.Windows.Forms;

namespace Welnevan.UIControls
{
    /// <summary>
    /// The header of an Accordion pane: a radio button drawn as a button, so opening one pane
    /// releases the header of the others.
    /// </summary>
    public class AccordionButton : RadioButton
    {
        public AccordionButton()
        {
            Appearance = Appearance.Button;
        }
    }
}
