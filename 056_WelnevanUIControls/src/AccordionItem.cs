using System.Windows.Forms;

namespace Welnevan.UIControls
{
    /// <summary>
    /// One pane of an Accordion: the header button that opens it and the control it shows.
    /// </summary>
    public class AccordionItem
    {
        public RadioButton Header { get; }
        public Control Content { get; }

        public AccordionItem(RadioButton pHeader, Control pContent)
        {
            Header = pHeader;
            Content = pContent;
        }
    }
}
