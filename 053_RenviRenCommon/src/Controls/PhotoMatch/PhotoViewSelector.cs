/*
 * Lets the user pick, create, store and delete named photo views held in a ProjectViewCollection.
 * Init binds the combo box to the collection's BindingList. Choosing an entry makes it the
 * collection's current view, copies its name into the name box and raises OnPhotoViewChange.
 * Delete removes the view from the collection itself, while New and Store only fill in a name or
 * raise OnPhotoViewAdd and OnPhotoViewSave, leaving creation and saving to subscribers.
 * Localization must be set before Init or SetLocalizedTexts, since both read from it.
 */
using System;
using System.Windows.Forms;
using ComboBox = DevComponents.DotNetBar.Controls.ComboBoxEx;
using TextBox = DevComponents.DotNetBar.Controls.TextBoxX;
using System.ComponentModel;
using System.Linq;
using RenviRen.Common.PhotoMatch;
using PhotoView = RenviRen.Common.PhotoMatch.PhotoView;
using RenviRen.Common.ProjectViews;
using DevComponents.DotNetBar;
using Welnevan.Utils;
using Label = DevComponents.DotNetBar.LabelX;
using GroupBox = DevComponents.DotNetBar.Controls.GroupPanel;
using Button = DevComponents.DotNetBar.ButtonX;
namespace RenviRen.Common.Controls.PhotoMatch
{
    public partial class PhotoViewSelector : UserControl
    {
        private ProjectViewCollection _photoViews;
        /// <summary>
        /// While true, cbStoredViews_SelectedIndexChanged ignores selection changes. Init sets it
        /// while binding when no view should be loaded.
        /// </summary>
        private bool _storingOrRestoring;
        public bool IsInitialized { get; private set; }
        public Localization Localization { get; set; }
        public event Action<PhotoView> OnPhotoViewChange;
        public event Action OnPhotoViewAdd;
        public event Action<string> OnPhotoViewDelete;
        public event Action<string> OnPhotoViewSave;
        /// <summary>
        /// Looks the view up in the collection by the selected item's text, so it relies on each
        /// item's ToString giving its view name. Returns null when nothing is selected.
        /// </summary>
        public PhotoView SelectedView
        {
            get
            {
                if (cbStoredViews.SelectedItem == null)
                    return null;
                return (PhotoView)_photoViews[cbStoredViews.SelectedItem.ToString()];
            }
        }
        public string SelectedViewName
        {
            get
            {
                if (SelectedView == null)
                    return null;
                return SelectedView.Name;
            }
        }
        
        public PhotoViewSelector(IContainer container) : this()
        {
            container.Add(this);
        }
        
        public PhotoViewSelector()
        {
            InitializeComponent();
        }
        public void SetLocalizedTexts()
        {
            lblViews.Text = Localization["PhotoViews"];
            btnDeleteView.Text = Localization["PhotoDelete"];
            btnStoreView.Text = Localization["PhotoStore"];
            btnNewView.Text = Localization["PhotoNew"];
            lblViewName.Text = Localization["PhotoName"];
        }
        /// <summary>
        /// When loadFirstView is false, the handler is muted during binding, so no view is loaded
        /// and no OnPhotoViewChange is raised. The flag is cleared afterwards in both cases.
        /// </summary>
        public void Init(ProjectViewCollection photoViews, bool loadFirstView)
        {
            _photoViews = photoViews;
            SetViewTextBoxText();
            _storingOrRestoring = !loadFirstView;
            SetViewComboBoxDatasource(loadFirstView);
            _storingOrRestoring = false;
        }
        private void SetViewComboBoxDatasource(bool loadFirstView)
        {
            var bindingSource = new BindingSource();
            bindingSource.DataSource = _photoViews.BindingList;
            // Detaching the handler while rebinding keeps the selection changes caused by binding
            // from setting the current view or raising events. Clearing DataSource first makes the
            // new BindingSource replace the old one.
            cbStoredViews.SelectedIndexChanged -= cbStoredViews_SelectedIndexChanged;
            cbStoredViews.DataSource = null;
            cbStoredViews.DataSource = bindingSource;
            cbStoredViews.SelectedIndexChanged += cbStoredViews_SelectedIndexChanged;
            if (_photoViews.Count == 0) 
                return;
            // Without a current view, the first entry becomes current, so the name lookup below
            // has something to match.
            if (_photoViews.Current == null) 
                SetCurrentView((PhotoView) _photoViews.BindingList.First());
            var cb = _photoViews.BindingList.Where(e => e.Name == _photoViews.Current.Name).FirstOrDefault();
            if (cb == null || !loadFirstView) return;
            // Assigning the item that is already selected would not raise SelectedIndexChanged, so
            // in that case the handler is run directly to load it.
            if (((ProjectView) cbStoredViews.SelectedItem).Id != cb.Id)
                cbStoredViews.SelectedItem = cb;
            else 
                LoadSelectedItem();
        }
        private void LoadSelectedItem()
        {
            this.cbStoredViews_SelectedIndexChanged(null, null);
        }
        private void cbStoredViews_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A negative index means nothing is selected, for example when the list is empty.
            if (_storingOrRestoring || cbStoredViews.SelectedIndex < 0) return;
            SetCurrentView(SelectedView);
            UpdateViewTextBox();
            if (OnPhotoViewChange != null)
                OnPhotoViewChange(SelectedView);
        }
        private void SetCurrentView(PhotoView view)
        {
            _photoViews.SetCurrentView(view);
        }
        private void UpdateViewTextBox()
        {
            tbViewName.Text = cbStoredViews.SelectedItem != null ? cbStoredViews.SelectedItem.ToString() : "";
        }
        private void btnNewView_Click(object sender, EventArgs e)
        {
            SetViewTextBoxText();
            if (OnPhotoViewAdd != null) OnPhotoViewAdd();
        }
        private void btnDeleteView_Click(object sender, EventArgs e)
        {
            DeleteSelectedView();
        }
        private void btnStoreView_Click(object sender, EventArgs e)
        {
            SaveView();
        }
        private void SetViewTextBoxText()
        {
            // The suggested name comes from IOUtils.GetNewName, given the collection and the
            // localized PhotoView text.
            tbViewName.Text = IOUtils.GetNewName(_photoViews, Localization["PhotoView"]);
        }
        private void DeleteSelectedView()
        {
            if (cbStoredViews.Items.Count == 0)
                return;
            // The name is read before deleting because the selection moves afterwards. The name
            // box is then refreshed from whatever entry is selected next.
            var selectedName = cbStoredViews.SelectedItem.ToString();
            _photoViews.DeleteView(selectedName);
            UpdateViewTextBox();
            if (OnPhotoViewDelete != null)
                OnPhotoViewDelete(selectedName);
        }
        public void SaveView()
        {
            // The handler stays detached for the whole save, so selecting the new entry neither
            // changes the current view nor raises OnPhotoViewChange.
            cbStoredViews.SelectedIndexChanged -= cbStoredViews_SelectedIndexChanged;
            var viewName = tbViewName.Text.Trim();
            // This is checked before OnPhotoViewSave, because a subscriber that stores the view
            // would make the name already exist.
            bool newView = !_photoViews.ContainsView(viewName);
            if (OnPhotoViewSave != null)
                OnPhotoViewSave(viewName);
            // For a new name, the last combo entry is selected.
            if (newView)
                cbStoredViews.SelectedIndex = cbStoredViews.Items.Count - 1;
            cbStoredViews.SelectedIndexChanged += cbStoredViews_SelectedIndexChanged;
        }
        public void Reset()
        {
            IsInitialized = false;
        }
    }
}
