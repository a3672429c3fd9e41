/*
 * A FrameworkElement that holds machine data in two dependency properties, so that XAML can fill
 * them by binding. Validation rules are not dependency objects and cannot bind on their own. The
 * rules read these properties when they validate.
 */
namespace Presentation.WPF.Machine
{
    using System.Collections.Generic;

    using Kernel.dotnet;
    using Kernel.dotnet.Machine;

    public class Wrapper : System.Windows.FrameworkElement
    {
        /// <summary>
        /// Defaults to null; MachineNameCustomValidationRule checks for null before it reads or
        /// updates the map.
        /// </summary>
        public static readonly System.Windows.DependencyProperty AllMachineNamesProperty =
            System.Windows.DependencyProperty.Register(
            "AllMachineNames", 
            typeof(System.Collections.Generic.Dictionary<string,string>),
            typeof(Wrapper), new System.Windows.FrameworkPropertyMetadata(null));

        public System.Collections.Generic.Dictionary<string, string> AllMachineNames
        {
            get { return (System.Collections.Generic.Dictionary<string, string>)GetValue(AllMachineNamesProperty); }
            set { SetValue(AllMachineNamesProperty, value); }
        }

        /// <summary>
        /// Defaults to null; the path and file-name rules read it without a null check, so it must
        /// be bound before they run.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CurrentMachineProperty =
            System.Windows.DependencyProperty.Register(
            "CurrentMachine",
            typeof(Kernel.dotnet.Machine.HN_MachineRankingItem),
            typeof(Wrapper), new System.Windows.FrameworkPropertyMetadata(null));

        public HN_MachineRankingItem CurrentMachine
        {
            get { return (Kernel.dotnet.Machine.HN_MachineRankingItem)GetValue(CurrentMachineProperty); }
            set { SetValue(CurrentMachineProperty, value); }
        }
    }
}
