using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Kernel.dotnet;

namespace Presentation.WPF.JobOptimization
{
    /// <summary>
    /// The profiles of the ideal order length dialog: selecting some shows their settings; the
    /// ones with settings of their own are shown in blue.
    /// </summary>
    public class UC_ConfigurationProfileSelection : UserControl
    {
        private readonly ListView _list = new ListView { SelectionMode = SelectionMode.Extended };
        private Dlg_WPF_ConfigurationIdealOrderLength _owner;

        public UC_ConfigurationProfileSelection()
        {
            GridView columns = new GridView();
            columns.Columns.Add(new GridViewColumn { Header = "Article", DisplayMemberBinding = new Binding("ArticleNumber") });
            columns.Columns.Add(new GridViewColumn { Header = "Description", DisplayMemberBinding = new Binding("ArticleDescription") });
            columns.Columns.Add(new GridViewColumn { Header = "Surface finish", DisplayMemberBinding = new Binding("SurfaceFinish") });
            _list.View = columns;
            _list.SelectionChanged += OnSelectionChanged;
            Content = _list;
            PreviouslySelectedProfiles = new List<HN_LengthPartPtr>();
        }

        /// <summary>The profiles selected now.</summary>
        public List<HN_LengthPartPtr> SelectedProfiles
        {
            get { return _list.SelectedItems.OfType<HN_LengthPartPtr>().ToList(); }
        }

        /// <summary>
        /// The profiles selected before the last change of the selection: the ones the edits not
        /// applied yet belong to.
        /// </summary>
        public List<HN_LengthPartPtr> PreviouslySelectedProfiles { get; private set; }

        /// <summary>Lists the profiles of the dialog's settings.</summary>
        public void SetOwner(Dlg_WPF_ConfigurationIdealOrderLength owner)
        {
            _owner = owner;
            _list.ItemsSource = owner.Model.Profiles;
            _list.ItemContainerGenerator.StatusChanged += (s, e) => RefreshConfColors();
        }

        /// <summary>Colours the profiles that have settings of their own.</summary>
        public unsafe void RefreshConfColors()
        {
            foreach (HN_LengthPartPtr profile in _list.Items.OfType<HN_LengthPartPtr>())
            {
                ListViewItem row = _list.ItemContainerGenerator.ContainerFromItem(profile) as ListViewItem;
                if (row != null)
                    row.Foreground = profile.OptiProperties.ToPointer() != null ? Brushes.Blue : Brushes.Black;
            }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_owner != null)
            {
                _owner.Model.ProfileSelectionChanged(true);
                _owner.ProfileSelectionChanged();
            }
            PreviouslySelectedProfiles = SelectedProfiles;
        }
    }
}
