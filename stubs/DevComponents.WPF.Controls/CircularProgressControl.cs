// Replacement for DevComponents WPF Controls, written from its callers (part 043; not the maker's
// code): the busy indicator.
using System.Windows.Controls;

namespace DevComponents.WPF.Controls
{
    /// <summary>Shows that work goes on: an indeterminate progress bar.</summary>
    public class CircularProgressControl : ProgressBar
    {
        public CircularProgressControl()
        {
            IsIndeterminate = true;
            Width = 60;
            Height = 12;
        }
    }
}
