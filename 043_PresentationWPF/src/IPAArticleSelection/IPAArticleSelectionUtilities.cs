/*
 * Declares a single delegate type for callbacks that map a WPF input element to a position.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using DevComponents.WPF.Controls;
using Kernel;
using Kernel.Enumerations;
using Presentation.WPF.Buildings;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Threading;
using Data.Structural.Building.Sts;
using Kernel.Structural.Building.Sts.Nodes;

namespace Presentation.WPF.IPAArticleSelection {
    /// <summary>
    /// Point here is System.Windows.Point, so matching methods return WPF double-precision
    /// coordinates.
    /// </summary>
    public delegate Point GetDragDropPosition(IInputElement theElement);

}
