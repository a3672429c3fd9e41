/*
 * Edits one role's permissions in a tabbed user control. The constructor translates the captions,
 * and Initialize wraps the HRole in an HPermissionViewModel and fills the menu, data type, dialog,
 * system variable, context menu and toolbar controls from that view model's collections, with
 * name, notes and prefix state bound directly. Check-box handlers write each control's state into
 * the view model stored in its Tag, and PropertyChanged handlers on those view models push state
 * back into the trees and lists, so both sides stay in step. Data type permissions show one data
 * type at a time: changing the combo raises selectedDataTypeChanged, and InitializeDataTypes
 * redraws that tab for a given HDataTypePermission. From the dialog list's context menu the code
 * opens the chosen dialog beside an HDialogPermissionView, or a modal variables editor, and keeps
 * the open windows paired in fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


using HTranslateControl;
using Presentation.Winforms.Translation;

using HPermissionManagement.Base;
using HPermissionManagement.EditDialogPermissions;

namespace HPermissionManagement.EditPermission
{
    public partial class HPermissionView : UserControl
    {
        /// <summary>
        /// The role passed to the last Initialize call; the view model is built from the same
        /// object.
        /// </summary>
        public HRole role;
        
        /// <summary>
        /// Window showing the dialog whose fields are being edited, either the dialog itself or an
        /// EmptyForm hosting it; null when no such window is open.
        /// </summary>
        private Form form;
        /// <summary>
        /// Activator used for MFC dialogs in editFieldsToolStripMenuItem_Click;
        /// dialogPermissions_FormClosed clears and closes it together with the other windows.
        /// </summary>
        private HIActivator dialog;
        /// <summary>
        /// Companion window listing field permissions for the open dialog; it is opened and closed
        /// as a pair with form or dialog.
        /// </summary>
        private HDialogPermissionView dialogPermissionView;
        /// <summary>
        /// Set while UpdateDataTypeAccess runs, because that method changes Checked on tree nodes
        /// and each change raises AfterCheck again.
        /// </summary>
        private bool _blockEvent;
   
        public HPermissionView()
        {
            // Must run before Translate, which reads the designer texts of the controls as its
            // input.
            InitializeComponent();
            Translate();
        }
        public bool EnableForm {
            private get { return true; }
            set { } }

        /// <summary>
        /// Replaces the captions with translated ones. Begin and End bracket every lookup under the
        /// one id. TranslateComponent takes the control and a numeric index, and TranslateMessage
        /// takes the id, an index and the current designer text.
        /// </summary>
        private void Translate()
        {
            string translateId = "WU_R_PV";
            Translation translateInterface = Presentation.Winforms.Translation.Translation.amadeusTranslationInterface;

            translateInterface.Begin(translateId);

            velranexGroupBoxV21.Text = translateInterface.TranslateComponent(velranexGroupBoxV21, 0);
            velranexLabel1.Text = translateInterface.TranslateComponent(velranexLabel1, 1);
            velranexLabel2.Text = translateInterface.TranslateComponent(velranexLabel2, 2);
            velranexGroupBoxV22.Text =translateInterface.TranslateComponent(velranexGroupBoxV22, 5);
            tabItem1.Text = translateInterface.TranslateMessage(translateId, 6, tabItem1.Text);
            tabItem2.Text = translateInterface.TranslateMessage(translateId, 7, tabItem2.Text);
            tabItem3.Text = translateInterface.TranslateMessage(translateId, 8, tabItem3.Text);
            tabItem4.Text = translateInterface.TranslateMessage(translateId, 9, tabItem4.Text);
            tabItem5.Text = translateInterface.TranslateMessage(translateId, 10, tabItem5.Text);
            tabItem6.Text = translateInterface.TranslateMessage(translateId, 11, tabItem6.Text);
            tabItem7.Text = translateInterface.TranslateMessage(translateId, 12, tabItem7.Text);
            labelX1.Text = translateInterface.TranslateMessage(translateId, 13, labelX1.Text);
            lLimitAccessToGroup.Text = translateInterface.TranslateMessage(translateId, 14, lLimitAccessToGroup.Text);
            columnHeader2.Text = translateInterface.TranslateMessage(translateId, 15, columnHeader2.Text);
            columnHeader3.Text = translateInterface.TranslateMessage(translateId, 16, columnHeader3.Text);
            columnHeader4.Text = translateInterface.TranslateMessage(translateId, 17, columnHeader4.Text);
            summaryView.Text = translateInterface.TranslateMessage(translateId, 18, summaryView.Text);
            labelX2.Text = translateInterface.TranslateMessage(translateId, 19, labelX2.Text);
            labelX3.Text = translateInterface.TranslateMessage(translateId, 20, labelX3.Text);
            labelX5.Text = translateInterface.TranslateMessage(translateId, 21, labelX5.Text);
            variablesNames.HeaderText = translateInterface.TranslateMessage(translateId, 22, variablesNames.HeaderText);
            EditableVariables.HeaderText = translateInterface.TranslateMessage(translateId, 25, EditableVariables.HeaderText);
            VisibleVariables.HeaderText = translateInterface.TranslateMessage(translateId, 26, VisibleVariables.HeaderText);
            translateInterface.End();
        }

        /// <summary>
        /// Valid only after Initialize, which creates ViewModel; before that the ViewModel access
        /// throws NullReferenceException. The result reflects every edit already written into the
        /// view model by the handlers below.
        /// </summary>
        public HPermission GetEditedPermission()
        {
            return ViewModel.Permission;
        }

        /// <summary>
        /// Created fresh by each Initialize call; every handler below reads or writes the role's
        /// state through it.
        /// </summary>
        private HPermissionViewModel ViewModel { get; set; }

        private void OnKeyChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("OnKeyChanged");
        }

        private void OnDescriptionChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("OnDescriptionChanged");
        }
        /// <summary>
        /// Fills every tab for one role. dataType feeds the combo, dataTypeIndex picks its starting
        /// entry, and dataTypePerm is the permission first shown on the data types tab. Handlers
        /// are subscribed to each child view model's PropertyChanged so later model changes reach
        /// the controls.
        /// </summary>
        public void Initialize(HRole role, List<HDataType> dataType, int dataTypeIndex, HDataTypePermission dataTypePerm)
        {
            ViewModel = new HPermissionViewModel(role);
            this.role = role;

            // The code part of the key is shown but not editable here; only the prefix box follows
            // IsEditable through the binding below.
            codeTextBox.Enabled = false;
            idPrefix.DataBindings.Add(new System.Windows.Forms.Binding("Enabled", ViewModel, "IsEditable"));
            // The language button is disabled for keys that start with 'K'. An empty key makes
            // Substring throw here.
            btnLanguage.Enabled = ViewModel.Key.Substring(0, 1)[0] != 'K';
            // The key is split at its first '/': for "R/Admin", ix is 1, the prefix box gets "R"
            // and the code box gets "Admin". A key without '/' gives ix = -1, so the code box gets
            // the whole key and Substring(0, -1) throws ArgumentOutOfRangeException.
            int ix = ViewModel.Key.IndexOf('/');
            codeTextBox.Text = ViewModel.Key.Substring(ix + 1);
            idPrefix.Text = ViewModel.Key.Substring(0, ix);

            // Two-way binding, so edits in the name box update ViewModel.Name without an explicit
            // handler.
            nameTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", ViewModel, "Name"));

            // Assigning the data source can select the first entry and so raise
            // SelectedIndexChanged, which forwards to selectedDataTypeChanged.
            DataTypesBox.DataSource = dataType;
            DataTypesBox.DisplayMember = "Name";

            menuItemPermissionsTreeView.Nodes.Clear();

            foreach (HMenuItemPermissionViewModel menuItemPermission in ViewModel.MenuItemPermissions)
            {
                // A parent is drawn in bold when any of its descendants is unchecked, marking that
                // a restriction exists below it.
                System.Drawing.Font font = new System.Drawing.Font(menuItemPermissionsTreeView.Font, menuItemPermission.IsAnyChildrenDeselected ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular);
                TreeNode node = new TreeNode
                {
                    Text = menuItemPermission.Name,
                    Checked = menuItemPermission.IsChecked,
                    Tag = menuItemPermission,
                    NodeFont = font,
                };

                menuItemPermissionsTreeView.Nodes.Add(node);
                // Reassigning the same text makes the tree view re-measure the node, so the bold
                // NodeFont is not clipped to the regular-font width.
                node.Text += "";
                // Stored so menuItemPermission_PropertyChanged can find and restyle this node when
                // the model's children change.
                menuItemPermission.RelateTreedNode = node;
                menuItemPermission.PropertyChanged += menuItemPermission_PropertyChanged;
            }

            // Child nodes are built breadth first: each dequeued node adds one tree node per child
            // view model and enqueues it, so the loop ends once every leaf has been processed.
            Queue<TreeNode> roots = new Queue<TreeNode>();
            foreach (TreeNode item in menuItemPermissionsTreeView.Nodes)
            {
                roots.Enqueue(item);
            }

            while (roots.Count > 0)
            {
                var item = roots.Dequeue();
                foreach (HMenuItemPermissionViewModel menuItemPermission in (item.Tag as HMenuItemPermissionViewModel).Children)
                {
                    System.Drawing.Font font = new System.Drawing.Font(menuItemPermissionsTreeView.Font, menuItemPermission.IsAnyChildrenDeselected ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular);
                    TreeNode node = new TreeNode
                    {
                        Text = menuItemPermission.Name,
                        Checked = menuItemPermission.IsChecked,
                        Tag = menuItemPermission,
                        NodeFont = font
                    };

                    menuItemPermission.RelateTreedNode = node;
                    item.Nodes.Add(node);
                    roots.Enqueue(node);
                    menuItemPermission.PropertyChanged += menuItemPermission_PropertyChanged;
                }

                // Only branches with a deselected child are expanded, so the restricted entries
                // are visible on opening.
                if ((item.Tag as HMenuItemPermissionViewModel).IsAnyChildrenDeselected)
                {
                    item.Expand();
                }
            }
            // The data type controls are emptied before the selection changes, so any handler
            // triggered by SelectedIndex starts from empty lists; InitializeDataTypes then refills
            // them for dataTypePerm.
            dataTypePermissionsListView.Nodes.Clear();
            AccessDataTypeListView.Items.Clear();
            AccessDataTypeListView.Groups.Clear();
            DataTypesBox.SelectedIndex = dataTypeIndex;
            InitializeDataTypes(dataTypePerm);

            dialogPermissionsListView.Items.Clear();

            foreach (var dialogPermission in ViewModel.DialogPermissions)
            {

                // A dialog starts checked only if it already carries a restriction, and checked
                // dialogs are drawn in bold.
                var item = new ListViewItem
                {
                    Text = dialogPermission.Name,
                    Checked = dialogPermission.IsContainsAnyRestriction(),
                    Tag = dialogPermission
                };

                dialogPermissionsListView.Items.Add(item);
                if (item.Checked)
                {
                    item.Font = new Font(item.Font, FontStyle.Bold);
                }
                else
                {
                    item.Font = new Font(item.Font, FontStyle.Regular);
                }
                // Later changes in a dialog view model refresh check state and bold style of every
                // list item through dialogPermission_PropertyChanged.
                dialogPermission.PropertyChanged += dialogPermission_PropertyChanged;
            }

            // Clearing raises RowsRemoved, which calls RebuildSystemVariablePermissions; with an
            // empty model list that rebuild changes nothing.
            if (ViewModel.SystemVariablePermissions.Count == 0)
            {
                variablesGridView.Rows.Clear();
            }

            foreach (var systemVariablePermission in ViewModel.SystemVariablePermissions)
            {
                // Each row holds name, allow edit and allow view, in the column order that
                // OnSystemVariableChanged and RebuildSystemVariablePermissions read back by index
                // 0, 1 and 2.
                variablesGridView.Rows.Add(new object[] {
                    systemVariablePermission.Name,
                    systemVariablePermission.Editable,
                    systemVariablePermission.Visible});
            }

            // The context menu tree is built the same breadth-first way as the menu tree, without
            // bold styling and without storing the node in the view model.
            contextMenuItemPermissionTreeView.Nodes.Clear();
            foreach (HContextMenuItemPermissionViewModel contextMenuItemPermission in ViewModel.ContextMenuPermissions)
            {
                contextMenuItemPermissionTreeView.Nodes.Add(new TreeNode
                {
                    Text = contextMenuItemPermission.Name,
                    Checked = contextMenuItemPermission.IsChecked,
                    Tag = contextMenuItemPermission
                });

                contextMenuItemPermission.PropertyChanged += contextMenuItemPermission_PropertyChanged;
            }

            roots = new Queue<TreeNode>();
            foreach (TreeNode item in contextMenuItemPermissionTreeView.Nodes)
            {
                roots.Enqueue(item);
            }

            while (roots.Count > 0)
            {
                var item = roots.Dequeue();
                foreach (HContextMenuItemPermissionViewModel contextMenuItemPermission in (item.Tag as HContextMenuItemPermissionViewModel).Children)
                {
                    TreeNode node = new TreeNode
                    {
                        Text = contextMenuItemPermission.Name,
                        Checked = contextMenuItemPermission.IsChecked,
                        Tag = contextMenuItemPermission,
                    };

                    item.Nodes.Add(node);
                    roots.Enqueue(node);
                    contextMenuItemPermission.PropertyChanged += contextMenuItemPermission_PropertyChanged;
                }
            }

            toolbarListView.Items.Clear();
            foreach (HToolbarPermissionViewModel toolbarPermission in ViewModel.ToolbarPermissions)
            {
                // Toolbar entries show the key rather than a name. Any ItemChecked raised while
                // filling is ignored by toolbarItemCheck until LockEvent is cleared.
                ListViewItem item = new ListViewItem();
                item.Text = toolbarPermission.Key;
                item.Checked = toolbarPermission.IsChecked;
                item.Tag = toolbarPermission;
                toolbarListView.Items.Add(item);
            }

            // Two-way binding; notes typed on the last tab go straight into ViewModel.Notes.
            notesTextBox.DataBindings.Add(new System.Windows.Forms.Binding("Text", ViewModel, "Notes"));
        }

        /// <summary>
        /// Runs for any property change of any menu item view model. Only "CheckChildrenSelected"
        /// restyles the sender's own node; every change then re-reads IsChecked into all nodes,
        /// since one model change can alter the check state of parents or children.
        /// </summary>
        private void menuItemPermission_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CheckChildrenSelected" && sender.GetType().Equals(typeof(HMenuItemPermissionViewModel)))
            {
                HMenuItemPermissionViewModel menuItemPerm = (HMenuItemPermissionViewModel)sender;
                TreeNode node = menuItemPerm.RelateTreedNode;
                if (node != null)
                {
                    Font font = null;
                    if (menuItemPerm.IsAnyChildrenDeselected)
                    {
                        font = new Font(menuItemPermissionsTreeView.Font, FontStyle.Bold);
                    }
                    else
                    {
                        font = new Font(menuItemPermissionsTreeView.Font, FontStyle.Regular);
                    }
                    node.NodeFont = font;
                    // Same re-measure step as in Initialize, so the node width matches the new
                    // font.
                    node.Text = node.Text + "";
                }
            }

            // Breadth-first walk over the whole tree: children are enqueued before the node's own
            // Checked is set. Setting Checked can raise AfterCheck, which writes the value back
            // into the same view model.
            Queue<TreeNode> roots = new Queue<TreeNode>();
            foreach (TreeNode item in menuItemPermissionsTreeView.Nodes)
            {
                roots.Enqueue(item);
            }

            while (roots.Count > 0)
            {
                var item = roots.Dequeue();
                foreach (TreeNode node in item.Nodes)
                {
                    roots.Enqueue(node);
                }
                item.Checked = (item.Tag as HMenuItemPermissionViewModel).IsChecked;
            }
        }

        private void dataTypePermission_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }


        /// <summary>
        /// Refreshes every item, not just the sender. Check state comes from IsChecked, while bold
        /// depends only on whether the dialog has any control or variable permission; for example,
        /// a dialog with no control permissions and two variable permissions is drawn bold.
        /// </summary>
        private void dialogPermission_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            foreach (ListViewItem item in dialogPermissionsListView.Items)
            {
                if (item != null)
                {
                    item.Checked = (item.Tag as HDialogPermissionViewModel).IsChecked;
                    var hasRestrictions = false;
                    var digViewModel = (HDialogPermissionViewModel)item.Tag;
                    if (digViewModel.DialogPermission.ControlsPermission.Count > 0)
                        hasRestrictions = true;
                    if (digViewModel.DialogPermission.VariablesPermission.Count > 0)
                        hasRestrictions = true;
                    if (hasRestrictions)
                    {
                        item.Font = new Font(item.Font, FontStyle.Bold);
                    }
                    else
                    {
                        item.Font = new Font(item.Font, FontStyle.Regular);
                    }
                }
            }
        }

        private void CollectRestrictionsToModel()
        {
            if (ViewModel.Permission == null)
            {
                return;
            }

            ViewModel.SystemVariablePermissions.Clear();
            foreach (DataGridViewRow row in variablesGridView.Rows)
            {
                string name = Convert.ToString(row.Cells[0].Value);

                if (!String.IsNullOrEmpty(name))
                {
                    HVariablePermissionViewModel sysVariablePermissionViewModel = new HVariablePermissionViewModel(
                        null,
                        new HVariablePermission(
                            Convert.ToString(row.Cells[0].Value),
                            -1,
                            Convert.ToBoolean(row.Cells[1].Value),
                            Convert.ToBoolean(row.Cells[2].Value)));
                    ViewModel.SystemVariablePermissions.Add(sysVariablePermissionViewModel);
                }
            }
        }

        #region Event handlers

        /// <summary>
        /// Copies the user's tick into the view model; the model's PropertyChanged then brings
        /// related nodes in line through menuItemPermission_PropertyChanged.
        /// </summary>
        private void menuItemPermissionsTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            (e.Node.Tag as HMenuItemPermissionViewModel).IsChecked = e.Node.Checked;
        }

        #endregion
        // Event from Access DataTypes
        private void dataTypePermissionsListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            (e.Item.Tag as IHDataTypeViewModel).IsChecked = e.Item.Checked;
        }

        /// <summary>
        /// Writing IsChecked can raise PropertyChanged on the view model, which re-reads all items
        /// in dialogPermission_PropertyChanged.
        /// </summary>
        private void dialogPermissionsListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            (e.Item.Tag as HDialogPermissionViewModel).IsChecked = e.Item.Checked;
        }

        /// <summary>
        /// Only a single selection counts; with none or several items selected, the context menu
        /// actions find a null SelectedDialogPermission and do nothing.
        /// </summary>
        private void dialogPermissionsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            var items = dialogPermissionsListView.SelectedItems;
            if (items.Count == 1)
            {
                ViewModel.SelectedDialogPermission = items[0].Tag as HDialogPermissionViewModel;
            }
            else
            {
                ViewModel.SelectedDialogPermission = null;
            }
        }

        private void editDialogPermissionsButton_Click(object sender, EventArgs e)
        {
            if (ViewModel.SelectedDialogPermission != null)
            {
                if (form != null && dialogPermissionView != null)
                {
                    form.Activate();
                    dialogPermissionView.Activate();
                    return;
                }

                if (form != null)
                {
                    form.Close();
                }

                if (dialogPermissionView != null)
                {
                    dialogPermissionView.Close();
                }

                Type type = Type.GetType(ViewModel.SelectedDialogPermission.DialogPermission.Key);
                object dialog = null;
                if (ViewModel.SelectedDialogPermission.ControlType == PermControlType.Form)
                {
                    dialog = Activator.CreateInstance(type);
                    form = (Form)dialog;
                } else if (ViewModel.SelectedDialogPermission.ControlType == PermControlType.UserControl)
                {
                    dialog = Activator.CreateInstance(type);
                    EmptyForm fw = new EmptyForm();
                    fw.SetControl((UserControl)dialog);
                    form = fw;
                } else if (ViewModel.SelectedDialogPermission.ControlType == PermControlType.MFC)
                {
                    dialog = Activator.CreateInstance(type, ViewModel.SelectedDialogPermission.Name);
                    var emp = new EmptyForm();
                    ((UserControl)dialog).Name = ViewModel.SelectedDialogPermission.Name;
                    emp.SetControl((UserControl)dialog);
                    form = emp;
                }
                else
                {
                    throw new NotImplementedException("Cannot create object for type: " + type + ". Only supported type are: Form and UserControl.");
                }

                dialogPermissionView = new HDialogPermissionView();
                dialogPermissionView.Initialize(form, ViewModel);

                form.StartPosition = FormStartPosition.CenterScreen;
                form.FormClosed += dialogPermissions_FormClosed;
                form.Show(this);

                dialogPermissionView.StartPosition = FormStartPosition.Manual;
                dialogPermissionView.SetDesktopLocation(0, 0);
                dialogPermissionView.FormClosed += dialogPermissions_FormClosed;
                dialogPermissionView.Show(this);
            }
        }

        /// <summary>
        /// Shared by the dialog window, the activator and the permission view, so that closing any
        /// one closes the others. The sender's field is cleared first, so it is not closed a second
        /// time. Closing a window that is still open raises its closed event, which re-enters this
        /// handler and clears that window's field.
        /// </summary>
        private void dialogPermissions_FormClosed(object sender, FormClosedEventArgs e)
        {
            // check if it's dialog that's closed
            if (sender == form)
            {
                form = null;
            }

            // check if it's dialog permissions view that's closed
            if (sender == dialogPermissionView)
            {
                dialogPermissionView = null;
            }

            if (sender == dialog)
            {
                dialog = null;
            }

            // close dialog, if it's still opened
            if (form != null)
            {
                form.Close();
            }

            if (dialog != null)
            {
                dialog.Close();
            }

            // close dialog permission view, if it's still opened
            if (dialogPermissionView != null)
            {
                dialogPermissionView.Close();
            }
        }

        /// <summary>
        /// Raised with the key of the data type chosen in the combo; the view itself does not
        /// redraw the data types tab in response.
        /// </summary>
        public event ChangeDataTypeHandler selectedDataTypeChanged;

        /// <summary>
        /// SelectedItem is cast to HDataType, so the combo must be bound to HDataType objects, as
        /// Initialize does.
        /// </summary>
        private void OnSelectedIndexChange(object sender, EventArgs e)
        {
            if (selectedDataTypeChanged != null)
                selectedDataTypeChanged(this, (DataTypesBox.SelectedItem as HDataType).Key);
        }
        /// <summary>
        /// Redraws the data types tab for one data type. The permission is first merged into the
        /// view model, and then its view model is looked up by DataTypeId. If no match is found,
        /// the method returns and leaves the current lists as they are.
        /// </summary>
        public void InitializeDataTypes(HDataTypePermission dataTypePermission)
        {
            ViewModel.AddOrUpdateDataTypePermission(dataTypePermission);

            HDataTypePermissionViewModel dataTypePermissionViewModel = ViewModel.DataTypePermissions.FirstOrDefault(item => item.DataTypePermission.DataTypeId == dataTypePermission.DataTypeId);

            if (dataTypePermissionViewModel == null)
                return;

            dataTypePermissionsListView.Nodes.Clear();
            AccessDataTypeListView.Items.Clear();
            AccessDataTypeListView.Groups.Clear();

            // The first two rows are always "Allow view" at index 0 and "Allow edit" at index 1;
            // AccessDataTypeListView_ItemChecked depends on these positions.
            AccessDataTypeListView.Items.Add(new ListViewItem
            {
                Group = null,
                Text = "Allow view",
                Checked = dataTypePermissionViewModel.DataTypeBlockView.IsChecked,
                Tag = dataTypePermissionViewModel.DataTypeBlockView
            }
             );
            AccessDataTypeListView.Items.Add(new ListViewItem
            {
                Group = null,
                Text = "Allow edit",
                Checked = dataTypePermissionViewModel.DataTypeBlockEdit.IsChecked,
                Tag = dataTypePermissionViewModel.DataTypeBlockEdit
            }
         );

            // Only PT_ALLOW_DATATYPE entries go to the flat list. Group entries go to the tree
            // built below.
            foreach (HDataTypePermissionAccessViewModel list in dataTypePermissionViewModel.DataTypesPermissionsAccess)
            {
                if (list.DataTypePermAccess.Type == DATATYPE_PERM_TYPE.PT_ALLOW_DATATYPE)
                {
                    ListViewItem item = new ListViewItem
                    {
                        Group = null,
                        Text = list.DataTypePermAccess.Name,
                        Checked = list.IsChecked,
                        Tag = list
                    };

                    if (list.DataTypePermAccess.Type == DATATYPE_PERM_TYPE.PT_ALLOW_DATATYPE)
                        AccessDataTypeListView.Items.Add(item);
                }
            }

            dataTypePermissionsListView.Nodes.Clear();

            FillDataTypePermissionListView(dataTypePermissionsListView.Nodes, dataTypePermissionViewModel.DataTypesPermissionsAccess);

            // The whole group tree is expanded, so nested checks are visible without clicking.
            dataTypePermissionsListView.ExpandAll();
        }

        /// <summary>
        /// Adds one tree node per PT_ALLOW_GROUP entry and recurses into its children. Entries of
        /// other types are skipped together with their children. A group with an empty name is
        /// shown by its key.
        /// </summary>
        private void FillDataTypePermissionListView(TreeNodeCollection dstNodes, List<HDataTypePermissionAccessViewModel> dataTypesPermViewModel)
        {
            foreach (HDataTypePermissionAccessViewModel d in dataTypesPermViewModel)
            {
                if (d.DataTypePermAccess.Type == DATATYPE_PERM_TYPE.PT_ALLOW_GROUP)
                {
                    TreeNode node = new TreeNode
                    {
                        Text = string.IsNullOrEmpty(d.DataTypePermAccess.Name) ? d.DataTypePermAccess.Key : d.DataTypePermAccess.Name,
                        Checked = d.IsChecked,
                        Tag = d
                    };
                    dstNodes.Add(node);
                    FillDataTypePermissionListView(node.Nodes, d.Children);
                }
            }
        }

        /// <summary>
        /// Opens the selected dialog for field editing, beside an HDialogPermissionView. If both
        /// windows are already open, they are brought to the front instead. A single leftover
        /// window is closed before new ones are created.
        /// </summary>
        private void editFieldsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ViewModel != null && ViewModel.SelectedDialogPermission != null)
            {
                if (form != null && dialogPermissionView != null)
                {
                    form.Activate();
                    dialogPermissionView.Activate();
                    return;
                }

                if (form != null)
                {
                    form.Close();
                }

                if (dialogPermissionView != null)
                {
                    dialogPermissionView.Close();
                }
                // Type.GetType returns null when the key does not name a loadable type, and the
                // Activator call for the Form or UserControl case then throws
                // ArgumentNullException.
                Type type = Type.GetType(ViewModel.SelectedDialogPermission.DialogPermission.Key);
                object dialog = null;
                if (ViewModel.SelectedDialogPermission.ControlType == PermControlType.MFC)
                {
                    // MFC dialogs are reached through an activator class loaded by
                    // assembly-qualified name. The dialog key must parse as an integer, or
                    // Convert.ToInt32 throws FormatException.
                    type = Type.GetType("Velranex.H_DlgActivator, Velranex, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null");
                    // In this branch form stays null, so a later click finds only
                    // dialogPermissionView, closes it and opens a new pair.
                    this.dialog = (HIActivator)Activator.CreateInstance(type);
                    this.dialog.SelectDialog(Convert.ToInt32(ViewModel.SelectedDialogPermission.DialogPermission.Key));
                    this.dialog.DialogClosed += dialogPermissions_FormClosed;
                    this.dialog.Show(this);
                    dialogPermissionView = new HDialogPermissionView();
                    dialogPermissionView.Initialize(this.dialog, ViewModel);

                }
                else
                {
                    if (ViewModel.SelectedDialogPermission.ControlType == PermControlType.Form)
                    {
                        dialog = Activator.CreateInstance(type);
                        form = (Form)dialog;
                    } else if (ViewModel.SelectedDialogPermission.ControlType == PermControlType.UserControl)
                    {
                        dialog = Activator.CreateInstance(type);
                        EmptyForm fw = new EmptyForm();
                        fw.SetControl((UserControl)dialog);
                        form = fw;
                    }
                    else
                    {
                        // Any control type other than Form or UserControl ends here before any
                        // window is opened.
                        throw new NotImplementedException("Cannot create object for type: " + type + ". Only supported type are: Form and UserControl.");
                    }

                    dialogPermissionView = new HDialogPermissionView();
                    dialogPermissionView.Initialize(form, ViewModel);

                    form.StartPosition = FormStartPosition.CenterScreen;
                    form.FormClosed += dialogPermissions_FormClosed;
                    form.Show(this);
                }
                // The permission view is pinned to the top-left screen corner while the dialog is
                // centred, so the two windows do not start on top of each other.
                dialogPermissionView.StartPosition = FormStartPosition.Manual;
                dialogPermissionView.SetDesktopLocation(0, 0);
                dialogPermissionView.FormClosed += dialogPermissions_FormClosed;
                dialogPermissionView.Show(this);
            }
        }

        /// <summary>
        /// Shows the modal variables editor for the selected dialog, keyed by the dialog's name.
        /// Any open field-editing pair is reused or closed first, as in
        /// editFieldsToolStripMenuItem_Click.
        /// </summary>
        private void editVariablesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ViewModel != null && ViewModel.SelectedDialogPermission != null)
            {
                if (form != null && dialogPermissionView != null)
                {
                    form.Activate();
                    dialogPermissionView.Activate();
                    return;
                }

                if (form != null)
                {
                    form.Close();
                }

                if (dialogPermissionView != null)
                {
                    dialogPermissionView.Close();
                }

                string key = ViewModel.SelectedDialogPermission.DialogPermission.Name;
                HVariablesView variablesView = new HVariablesView(ViewModel.SelectedDialogPermission, key);
                // On OK the dialog is checked exactly when it now has at least one variable
                // permission; on cancel IsChecked is left unchanged.
                if (variablesView.ShowDialog() == DialogResult.OK)
                {
                    //selected dialog need to be readed again to get the correct status
                    if (ViewModel.SelectedDialogPermission.DialogPermission.VariablesPermission.Count > 0)
                        ViewModel.SelectedDialogPermission.IsChecked = true;
                    else
                        ViewModel.SelectedDialogPermission.IsChecked = false;
                }
            }


        }

        /// <summary>
        /// Keeps "Allow edit" dependent on "Allow view". Checking edit at index 1 also checks view
        /// at index 0, and unchecking view also unchecks edit. For example, with both unchecked,
        /// ticking edit leaves both checked; unticking view then leaves both unchecked.
        /// </summary>
        private void AccessDataTypeListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {

            (e.Item.Tag as IHDataTypeViewModel).IsChecked = e.Item.Checked;

            /* If Item 1 is checked also chek the first item*/

            if (e.Item.Index == 1 && e.Item.Checked == true)
            {
                (this.AccessDataTypeListView.Items[0].Tag as IHDataTypeViewModel).IsChecked = e.Item.Checked;
                // This assignment raises ItemChecked again for item 0, but as a checked index 0 it
                // matches neither rule, so the recursion stops.
                this.AccessDataTypeListView.Items[0].Checked = e.Item.Checked;
            }
            // check if the first items is unchecked alsu chek the second
            if (e.Item.Index == 0 && e.Item.Checked == false && this.AccessDataTypeListView.Items.Count > 1 && this.AccessDataTypeListView.Items[1] != null)
            {
                (this.AccessDataTypeListView.Items[1].Tag as IHDataTypeViewModel).IsChecked = e.Item.Checked;
                // The nested ItemChecked for item 1 is unchecked, so it too matches neither rule.
                this.AccessDataTypeListView.Items[1].Checked = e.Item.Checked;
            }

        }

        /// <summary>
        /// Shows "Edit variables" only for dialogs whose view model has IsVariables set; the item
        /// is removed or re-added each time the menu opens.
        /// </summary>
        private void EditDialogPermissionMenu_Opening(object sender, CancelEventArgs e)
        {
            // Specific "Variables" (design) stuff
            if (ViewModel != null && ViewModel.SelectedDialogPermission != null)
            {
                if (!ViewModel.SelectedDialogPermission.IsVariables)
                    EditDialogPermissionMenu.Items.Remove(editVariablesToolStripMenuItem);
                else
                    EditDialogPermissionMenu.Items.Add(editVariablesToolStripMenuItem);
            }
        }

        /// <summary>
        /// A check-box cell keeps its new value uncommitted until the cell is left; committing on
        /// click makes CellValueChanged fire at once.
        /// </summary>
        private void OnSystemVariableCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            variablesGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Keeps "Allow edit" implying "Allow view" for each row. Empty check cells count as true.
        /// Checking edit sets both to true, and unchecking view sets both to false. Row (edit
        /// false, view false) with edit ticked becomes (true, true).
        /// </summary>
        private void OnSystemVariableChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            if (e.ColumnIndex > 0)
            {
                if (variablesGridView.Rows[e.RowIndex].Cells[1].Value == null)
                    variablesGridView.Rows[e.RowIndex].Cells[1].Value = true;
                if (variablesGridView.Rows[e.RowIndex].Cells[2].Value == null)
                    variablesGridView.Rows[e.RowIndex].Cells[2].Value = true;
                var v_edit = (Boolean)variablesGridView.Rows[e.RowIndex].Cells[1].Value;
                var v_view = (Boolean)variablesGridView.Rows[e.RowIndex].Cells[2].Value;
                if ((e.ColumnIndex == 1) && (v_edit == true)) // Edit
                {
                    variablesGridView.Rows[e.RowIndex].Cells[1].Value = v_edit;
                    variablesGridView.Rows[e.RowIndex].Cells[2].Value = v_edit;    // Same as Edit
                }
                if ((e.ColumnIndex == 2) && (v_view == false)) // View
                {
                    variablesGridView.Rows[e.RowIndex].Cells[1].Value = v_view;    // Same as View
                    variablesGridView.Rows[e.RowIndex].Cells[2].Value = v_view;
                }
            }


            // Name cells of new rows are set to an empty string by OnAddVariable, so rows without
            // a name skip the rebuild.
            if (variablesGridView.Rows[e.RowIndex].Cells[0].Value.ToString() != String.Empty)
            {
                // The model list follows the named grid rows in order, so it is rebuilt from the
                // grid.
                RebuildSystemVariablePermissions();
            }
        }

        /// <summary>
        /// The last row gets an empty name and both permissions allowed when its name cell is still
        /// null, so later handlers never read a null name or check value.
        /// </summary>
        private void OnAddVariable(object sender, DataGridViewRowsAddedEventArgs e)
        {
            int lastrow = variablesGridView.Rows.GetLastRow(DataGridViewElementStates.None);
            if (variablesGridView.Rows[lastrow].Cells[0].Value == null)
            {
                variablesGridView.Rows[lastrow].Cells[0].Value = string.Empty;
                variablesGridView.Rows[lastrow].Cells[1].Value = true;
                variablesGridView.Rows[lastrow].Cells[2].Value = true;
            }
        }

        /// <summary>
        /// Rebuilds the model from the remaining grid rows, so the deleted row's entry is gone.
        /// </summary>
        private void OnDeleteVariable(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            RebuildSystemVariablePermissions();
        }

        /// <summary>
        /// The model list is rebuilt in grid order from every row with a non-empty name. Check
        /// cells are read through Convert.ToBoolean, so a null cell counts as false.
        /// </summary>
        private void RebuildSystemVariablePermissions()
        {
            ViewModel.SystemVariablePermissions.Clear();
            foreach (DataGridViewRow row in variablesGridView.Rows)
            {
                string name = Convert.ToString(row.Cells[0].Value);
                if (!String.IsNullOrEmpty(name))
                    ViewModel.SystemVariablePermissions.Add(new HVariablePermissionViewModel(null,
                        new HVariablePermission(name, -1, Convert.ToBoolean(row.Cells[1].Value), Convert.ToBoolean(row.Cells[2].Value))));
            }
        }

        /// <summary>
        /// Re-reads IsChecked into every node of the context menu tree, breadth first, because one
        /// model change can affect other entries.
        /// </summary>
        private void contextMenuItemPermission_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Queue<TreeNode> roots = new Queue<TreeNode>();
            foreach (TreeNode item in contextMenuItemPermissionTreeView.Nodes)
            {
                roots.Enqueue(item);
            }

            while (roots.Count > 0)
            {
                var item = roots.Dequeue();
                foreach (TreeNode node in item.Nodes)
                {
                    roots.Enqueue(node);
                }

                item.Checked = (item.Tag as HContextMenuItemPermissionViewModel).IsChecked;
            }
        }

        /// <summary>
        /// The model's PropertyChanged then re-syncs the whole tree through
        /// contextMenuItemPermission_PropertyChanged.
        /// </summary>
        private void contextMenuItemPermissionTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            (e.Node.Tag as HContextMenuItemPermissionViewModel).IsChecked = e.Node.Checked;
        }

        /// <summary>
        /// Writes the tick into the view model only while LockEvent is false.
        /// </summary>
        private void toolbarItemCheck(object sender, ItemCheckedEventArgs e)
        {
            if (!LockEvent == true)
                ((HToolbarPermissionViewModel)e.Item.Tag).IsChecked = e.Item.Checked;
        }

        /// <summary>
        /// LockEvent starts true and is cleared the first time the list's visibility changes, so
        /// only ticks made after the list is shown reach the models.
        /// </summary>
        private void toolbarListView_VisibleChanged(object sender, EventArgs e)
        {
            
            LockEvent = false;
        }

        private void AccessDataTypeListView_Enter(object sender, EventArgs e)
        {
        }

        private void AccessDataTypeListView_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Starts true so that toolbar check events raised while Initialize fills the list are
        /// ignored; see toolbarListView_VisibleChanged.
        /// </summary>
        private bool LockEvent = true;


        private void btnLanguage_Click(object sender, EventArgs e)
        {
            ViewModel.EditName();
        }
        /// <summary>
        /// Update the DataTypes permissions
        /// </summary>
        /// <param name="nodeCollection"></param>
        private void UpdateDataTypeAccess(TreeNodeCollection nodeCollection)
        {
            
            // Walks every node at every depth. When a node's Checked differs from its model, the
            // state is copied to its direct children and, if checked, up through its ancestors;
            // the node's state is then stored in its model. The recursion then reaches those
            // children, finds they differ from their models and pushes the change one level
            // further. Unchecking group A over B over C therefore unchecks B and then C.
            foreach (TreeNode dataTypePermissionsTreenode in nodeCollection)
            {
                if (dataTypePermissionsTreenode.Tag != null)
                {

                    if (((HDataTypePermissionAccessViewModel)dataTypePermissionsTreenode.Tag) != null)
                    {
                        HDataTypePermissionAccessViewModel tmpTag = (HDataTypePermissionAccessViewModel)dataTypePermissionsTreenode.Tag;
                        if (tmpTag.IsChecked != dataTypePermissionsTreenode.Checked)
                        {
                            // parent and all children have to be the same
                            PropageteStateToChildren(dataTypePermissionsTreenode);
                            if (dataTypePermissionsTreenode.Checked == true)
                                PropageteStateToParent(dataTypePermissionsTreenode);

                        }
                        tmpTag.IsChecked = dataTypePermissionsTreenode.Checked;
                    }

                }
                UpdateDataTypeAccess(dataTypePermissionsTreenode.Nodes);
            }
        }
        /// <summary>
        /// propagetStateToChildren
        /// </summary>
        /// <param name="node"></param>
        private void PropageteStateToChildren(TreeNode node)
        {
            // Only direct children are set here; deeper levels are reached by the recursive walk
            // in UpdateDataTypeAccess.
            bool state = node.Checked;
            foreach (TreeNode n in node.Nodes)
                n.Checked = state;
        }
        /// <summary>
        /// Propagetes the changes from leaf to parent
        /// </summary>
        /// <param name="node"></param>
        private void PropageteStateToParent(TreeNode node)
        {
            // Only a checked state climbs upward: a checked child needs its parent checked, while
            // unchecking a child leaves the parent as it is.
            bool state = node.Checked;
            if (state == false)
                return;
            if (((HDataTypePermissionAccessViewModel)node.Tag) != null)
            {
                HDataTypePermissionAccessViewModel tmpTag = (HDataTypePermissionAccessViewModel)node.Tag;
                tmpTag.IsChecked = node.Checked; 
            }
            if (node.Parent == null)
                return;
          

            // Checking leaf C under B under A sets C's model, checks B, then recurses on B to
            // check A, and stops at the root, which has no parent.
            node.Checked = state;
            node.Parent.Checked = state;
            PropageteStateToParent(node.Parent);
        }
        // Event from DataType Permission
        private void dataTypePermissionsListView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // The node changes made by UpdateDataTypeAccess raise AfterCheck again; the flag makes
            // those nested calls return at once, so only the user's tick starts a walk.
            if (_blockEvent) return;

            _blockEvent = true;
            UpdateDataTypeAccess(dataTypePermissionsListView.Nodes);
            _blockEvent = false;
        }
    }
}
