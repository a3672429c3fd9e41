/*
 * Contract for any object that can hand out a WinForms UserControl.
 */
using System.Windows.Forms;

namespace Presentation.Winforms.Interface
{
    public interface IContentControlProvider
    {
        UserControl GetControl();
    }
}
