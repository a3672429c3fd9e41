// TX Text Control stand-in (stubs/TXTextControl): the ruler and status bars beside the editor; plain controls that
// show or hide.
using System.Windows.Forms;

namespace TXTextControl
{
    public class RulerBar : Control
    {
    }

    public class StatusBar : Control
    {
    }
}
