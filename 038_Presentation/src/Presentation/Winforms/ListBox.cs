/*
 * Shows a bindable collection as a vertical stack of item controls in a scrolling flow panel,
 * under a header with a check-all box and an add button. Setting Objects builds one control per
 * object through Factory, in the same order as the objects. It then follows the collection's
 * Added, Removed and Cleared events, applying each change at the same index. Selection lives in
 * selectedItems and is mirrored on each item's Selected flag. Two 10 ms timers poll the pointer:
 * one releases the hovered item, the other hides the checkboxes.
 */
using Kernel.dotnet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Presentation.Winforms
{
    public class ListBox : UserControl
    {
        private ListBoxItem mousedItem;
        /// <summary>
        /// Guard: false while checkbox state is being written, so the CheckedChanged this raises on
        /// cb_all does not push the value back to every item.
        /// </summary>
        private bool enableCheckVisibility = true;
        /// <summary>
        /// Selected items in selection order, each also flagged Selected; SelectItem keeps it free
        /// of duplicates.
        /// </summary>
        private List<ListBoxItem> selectedItems = new List<ListBoxItem>();
        /// <summary>
        /// Summed height of the items with margins, capped at the panel height; the hover timer
        /// treats points below it as outside. Example: three items 30 high with margins 3 and 3
        /// give 108.
        /// </summary>
        private int mouseZoneHeight;

        #region InterfaceProperties

        private IBindable objects { get; set; }
        public ListBoxItemFactory Factory { get; set; }
        public ContextMenuStrip ItemContextMenuStrip { get; set; }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<ListBoxItem> SelectedItem { get { return selectedItems; } }

        public bool AddButtonVisible
        {
            get { return bt_add.Visible; }
            set { bt_add.Visible = value; }
        }

        #endregion

        #region InterfaceMethods
        /// <summary>
        /// Factory is only used when item controls are built, so replace it before assigning
        /// Objects.
        /// </summary>
        public ListBox()
        {
            this.Factory = new ListBoxItemFactory<ListBoxItemDefault>();
            this.MultiSelection = false;
            this.CheckBoxVisible = true;

            InitializeComponent();
        }

        public ListBoxItem MousedItem
        {
            get { return mousedItem; }
            // A new hovered item hides the old one's actions, shows its own and starts t_timer,
            // which resets this to null once the pointer leaves the item area.
            set
            {
                if (mousedItem != value)
                {
                    if (mousedItem != null)
                        mousedItem.ShowActions = false;
                    mousedItem = value;
                    if (mousedItem != null)
                    {
                        mousedItem.ShowActions = true;
                        t_timer.Enabled = true;
                    }
                }
            }
        }

        public bool MultiSelection { get; set; }

        public bool CheckBoxVisible { get; set; }

        public IBindable Objects
        {
            get { return objects; }
            set
            {

                // Checked before the swap: assigning the same collection skips the rebuild, and
                // the handlers removed below are added back at the end, so none is attached twice.
                bool reset = objects != value;
                if (this.objects != null)
                {
                    this.objects.Added -= OnItemListAdded;
                    this.objects.Removed -= OnItemListRemoved;
                    this.objects.Cleared -= OnItemListCleared;
                }

                this.objects = value;

                if (reset)
                {
                    flp_main.SuspendLayout();
                    flp_main.Controls.Clear();
                    int i = 0;
                    if (this.objects != null)
                    foreach (Object o in this.Objects)
                    {
                        ListBoxItem item = Factory.NewInstance();
                        Control control = item as Control;
                        control.Width = flp_main.Width - (SystemInformation.VerticalScrollBarWidth + control.Margin.Left + control.Margin.Right);
                        flp_main.Controls.Add(control);
                        // Control position equals object position; SelectItem, FocusOnItem and
                        // GetListBoxItem rely on this.
                        flp_main.Controls.SetChildIndex(control, i);
                        item.OnInitItem(o);
                        UpdateChildrenWidth();
                        UpdateCheckVisibility(false);
                        i++;
                    }
                    flp_main.ResumeLayout(true);

                    //mise a jour de la taille controles
                    mouseZoneHeight = 0;
                    foreach (Control control in flp_main.Controls)
                    {
                        mouseZoneHeight += control.Height + control.Margin.Bottom + control.Margin.Top;
                    }
                    mouseZoneHeight = Math.Min(mouseZoneHeight, flp_main.Height);
                }

                // Subscribing only after the rebuild means change events arrive once controls
                // match the collection.
                if (this.objects != null)
                {
                    this.objects.Added += OnItemListAdded;
                    this.objects.Removed += OnItemListRemoved;
                    this.objects.Cleared += OnItemListCleared;
                }

            }
        }

        public void OnItemInitialized(ListBoxItem item)
        {
            if (ItemInitialized != null)
                ItemInitialized.Invoke(item, null);
        }

        #endregion

        #region EventHandler

        /// <summary>
        /// Maps a list change onto the controls: an add builds a control at NewIndex, a reset
        /// clears them all, and moves or in-place changes leave them as they are.
        /// </summary>
        private void OnListChanged(Object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case System.ComponentModel.ListChangedType.ItemAdded:
                    flp_main.SuspendLayout();
                    ListBoxItem item = Factory.NewInstance();
                    Control control = item as Control;
                    control.Width = flp_main.Width - (SystemInformation.VerticalScrollBarWidth + control.Margin.Left + control.Margin.Right);
                    flp_main.Controls.Add(control);
                    flp_main.Controls.SetChildIndex(control, e.NewIndex);
                    item.OnInitItem(this.Objects[e.NewIndex]);
                    UpdateChildrenWidth();
                    UpdateCheckVisibility(false);
                    flp_main.ResumeLayout(true);
                    break;
                case System.ComponentModel.ListChangedType.ItemDeleted:
                    ListBoxItem deletedItem = objects[e.NewIndex] as ListBoxItem;
                    if (deletedItem != null && selectedItems.Contains(deletedItem))
                    {
                        selectedItems.Remove(deletedItem);
                    }
                    flp_main.Controls.RemoveAt(e.NewIndex);
                    UpdateCheckVisibility(false);
                    break;
                case System.ComponentModel.ListChangedType.Reset:
                    flp_main.Controls.Clear();
                    UpdateCheckVisibility(false);
                    break;
                case System.ComponentModel.ListChangedType.ItemMoved:
                    break;
                case System.ComponentModel.ListChangedType.ItemChanged:
                    break;
            }

            //mise a jour de la taille controles
            mouseZoneHeight = 0;
            foreach (Control c in flp_main.Controls)
            {
                mouseZoneHeight += c.Height + c.Margin.Bottom + c.Margin.Top;
            }
            mouseZoneHeight = Math.Min(mouseZoneHeight, flp_main.Height);
        }

        /// <summary>
        /// Inserts the new control at e.Index, so later controls shift down one place as the
        /// objects do.
        /// </summary>
        private void OnItemListAdded(object sender, ArrayAddedEventArgs e)
        {
            flp_main.SuspendLayout();
            ListBoxItem item = Factory.NewInstance();
            Control control = item as Control;
            control.Width = flp_main.Width - (SystemInformation.VerticalScrollBarWidth + control.Margin.Left + control.Margin.Right);
            flp_main.Controls.Add(control);
            flp_main.Controls.SetChildIndex(control, e.Index);
            item.OnInitItem(this.Objects[e.Index]);
            UpdateChildrenWidth();
            UpdateCheckVisibility(false);
            flp_main.ResumeLayout(true);

            //mise a jour de la taille controles
            mouseZoneHeight = 0;
            foreach (Control c in flp_main.Controls)
            {
                mouseZoneHeight += c.Height + c.Margin.Bottom + c.Margin.Top;
            }
            mouseZoneHeight = Math.Min(mouseZoneHeight, flp_main.Height);
        }

        /// <summary>
        /// The control leaves selectedItems before it is removed, so the selection never holds a
        /// control no longer shown.
        /// </summary>
        private void OnItemListRemoved(object sender, ArrayRemovedEventArgs e)
        {
            ListBoxItem deletedItem = flp_main.Controls[e.Index] as ListBoxItem;
            if (deletedItem != null && selectedItems.Contains(deletedItem))
            {
                selectedItems.Remove(deletedItem);
            }

            flp_main.Controls.RemoveAt(e.Index);
            UpdateCheckVisibility(false);

            //mise a jour de la taille controles
            mouseZoneHeight = 0;
            foreach (Control c in flp_main.Controls)
            {
                mouseZoneHeight += c.Height + c.Margin.Bottom + c.Margin.Top;
            }
            mouseZoneHeight = Math.Min(mouseZoneHeight, flp_main.Height);
        }

        /// <summary>
        /// With no controls left, mouseZoneHeight becomes 0 and a running hover timer releases the
        /// hovered item on its next tick.
        /// </summary>
        private void OnItemListCleared(object sender, EventArgs e)
        {
            flp_main.Controls.Clear();
            UpdateCheckVisibility(false);

            //mise a jour de la taille controles
            mouseZoneHeight = 0;
            foreach (Control c in flp_main.Controls)
            {
                mouseZoneHeight += c.Height + c.Margin.Bottom + c.Margin.Top;
            }
            mouseZoneHeight = Math.Min(mouseZoneHeight, flp_main.Height);
        }

        private void bt_add_Click(object sender, EventArgs e)
        {
            if (AddItemClick != null)
                AddItemClick.Invoke(this, null);
        }

        /// <summary>
        /// Points beside, above or below the stacked items count as outside: items 108 high in a
        /// 251-high panel mean a pointer at y 120 clears the hovered item. The timer then stops
        /// itself.
        /// </summary>
        private void t_timer_Tick(object sender, EventArgs e)
        {
            Point p = flp_main.PointToClient(Control.MousePosition);
            if (p.X < 0 || p.X >= flp_main.Width || p.Y < 0 || p.Y >= mouseZoneHeight)
            {

               MousedItem = null;
               t_timer.Enabled = false;
            }
        }

        /// <summary>
        /// Widths depend on panel size and on overflow, so both they and the item-area height are
        /// recomputed on each resize.
        /// </summary>
        private void flp_main_Resize(object sender, EventArgs e)
        {
            flp_main.SuspendLayout();
            UpdateChildrenWidth();
            //mise a jour de la taille controles
            mouseZoneHeight = 0;
            foreach (Control control in flp_main.Controls)
            {
                mouseZoneHeight += control.Height + control.Margin.Bottom + control.Margin.Top;
            }
            mouseZoneHeight = Math.Min(mouseZoneHeight, flp_main.Height);
            flp_main.ResumeLayout(true);
            flp_main.PerformLayout();
        }

        /// <summary>
        /// Subtracts the scrollbar width only when the items overflow. Example: panel 226 wide, 251
        /// high, scrollbar 17: items totalling 300 high get width 209, items totalling 200 get 226.
        /// </summary>
        private void UpdateChildrenWidth()
        {
            int h = 0;

            //compute total height
            foreach (Control control in flp_main.Controls)
            {
                h += control.Height + control.Margin.Bottom + control.Margin.Top;
            }

            //set child width depending scrol bar visible
            int w;
            int scrollFlag = 0;
            if (h > flp_main.Height)
            {
                scrollFlag = 1;
            }
            w = flp_main.Width - scrollFlag * SystemInformation.VerticalScrollBarWidth;
            foreach (Control control in flp_main.Controls)
            {
                control.Width = w;
            }
            // fill to forbid child appearing under scrollbar
            flp_main.Padding = new System.Windows.Forms.Padding(0, 0, SystemInformation.VerticalScrollBarWidth, 0);
        }

        /// <summary>
        /// Each item validates itself before the control paints.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            foreach (ListBoxItem item in flp_main.Controls)
            {
                if (item != null)
                    item.ValidateItem();
            }
            base.OnPaint(e);
        }

        public void InalidateItems()
        {
            foreach (ListBoxItem item in flp_main.Controls)
            {
                if (item != null)
                    item.InvalidateItem();
            }
        }

        public ListBoxItem GetListBoxItem(int index)
        {
            return flp_main.Controls[index] as ListBoxItem;
        }

        /// <summary>
        /// Builds a new list on each read, so callers may change the selection while walking it.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ListBoxItem> ListBoxItems
        {
            get
            {
                List<ListBoxItem> retval = new List<ListBoxItem>();
                foreach (ListBoxItem item in flp_main.Controls)
                {
                    retval.Add(item);
                }

                return retval;
            }
        }

        /// <summary>
        /// o must be in Objects, as its index picks the control; this always replaces the
        /// selection.
        /// </summary>
        public void SelectItem(object o, bool select)
        {
            if (o != null)
            {
                ListBoxItem item = flp_main.Controls[objects.IndexOf(o)] as ListBoxItem;
                if (item != null)
                     SelectItem(item, select, false);
            }
        }

        /// <summary>
        /// With MultiSelection and concat only this item changes, and the list is touched only when
        /// its flag flips. Otherwise the whole selection is cleared first. Example: with A
        /// selected, SelectItem(B, true, true) gives [A, B] in multi mode; SelectItem(B, true)
        /// gives [B].
        /// </summary>
        public void SelectItem(ListBoxItem item, bool select, bool concat = false)
        {
            if (MultiSelection && concat)
            {
                if (item.Selected != select)
                {
                    item.Selected = select;
                    if (select)
                        selectedItems.Add(item);
                    else
                        selectedItems.Remove(item);
                }
            }
            else
            {
                foreach (ListBoxItem it in selectedItems)
                {
                    it.Selected = false;
                }
                selectedItems.Clear();

                item.Selected = select;
                if (select)
                    selectedItems.Add(item);
            }
        }

        /// <summary>
        /// Scrolls only when the vertical scrollbar shows; otherwise every item is already in view.
        /// </summary>
        public void FocusOnItem(Object Selected)
        {
            if (Selected != null && flp_main.VerticalScroll.Visible)
            {
                ListBoxItem item = flp_main.Controls[objects.IndexOf(Selected)] as ListBoxItem;
                flp_main.ScrollControlIntoView((Control)item);
            }
        }

        /// <summary>
        /// Item checkboxes show when any item is checked or visible is true; cb_all also needs
        /// CheckBoxVisible. Example: one of two items checked shows checkboxes with cb_all
        /// unchecked. With no items isAllChecked stays true.
        /// </summary>
        public void UpdateCheckVisibility(bool visible)
        {
            if (enableCheckVisibility)
            {
                bool isAnyCheck = false;
                bool isAllChecked = true;
                foreach (ListBoxItem item in flp_main.Controls)
                {
                    isAnyCheck |= item.Checked;
                    isAllChecked &= item.Checked;
                }
                bool old_val = enableCheckVisibility;
                enableCheckVisibility = false;
                foreach (ListBoxItem item in flp_main.Controls)
                {
                    item.AllowCheckBoxVisible = CheckBoxVisible;
                    item.CheckBoxVisible = (isAnyCheck | visible);
                }
                cb_all.Visible = (isAnyCheck | visible) & CheckBoxVisible;

                cb_all.Checked = isAllChecked;
                enableCheckVisibility = old_val;
            }
        }

        /// <summary>
        /// Walks a copy from last to first; the first call already empties the selection, and each
        /// call unflags its item.
        /// </summary>
        public void DeselectAll()
        {
            List<ListBoxItem> l = ListBoxItems;
            for (int i = l.Count - 1; i >= 0; i--)
            {
                ListBoxItem item = l[i];
                this.SelectItem(item, false, false);
            }
        }

        #endregion

        #region events

        /// <summary>
        /// Acts only on user changes to cb_all: writes its state to every item with the guard off,
        /// then refreshes visibility once.
        /// </summary>
        private void cb_all_CheckedChanged(object sender, EventArgs e)
        {
            if (enableCheckVisibility)
            {
                bool old_val = enableCheckVisibility;
                enableCheckVisibility = false;
                foreach (ListBoxItem item in flp_main.Controls)
                {
                    item.Checked = cb_all.Checked;
                }
                enableCheckVisibility = old_val;
                UpdateCheckVisibility(false);
            }

        }

        #endregion

        public event EventHandler ItemInitialized;

        public event EventHandler AddItemClick;

        /// <summary>
        /// Wired to the header's MouseMove: shows all checkboxes and starts a poll that hides them
        /// once the pointer leaves the header.
        /// </summary>
        private void ListBox_MouseMove(object sender, MouseEventArgs e)
        {
            UpdateCheckVisibility(true);
            t_allCheckBoxVisibility.Enabled = true;
        }

        private void t_allCheckBoxVisibility_Tick(object sender, EventArgs e)
        {
            Point p = p_header.PointToClient(Control.MousePosition);
            if (p.X < 0 || p.X >= p_header.Width || p.Y < 0 || p.Y >= p_header.Height)
            {
                UpdateCheckVisibility(false);
                t_allCheckBoxVisibility.Enabled = false;
            }
        }

        private void flp_main_MouseEnter(object sender, EventArgs e)
        {
            this.Focus();
        }

        /// <summary>
        /// A right click on the panel itself clears the selection.
        /// </summary>
        private void flp_main_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                DeselectAll();
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Owns both timers, so Dispose frees them with it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.FlowLayoutPanel flp_main;
        private System.Windows.Forms.Button bt_add;
        private System.Windows.Forms.CheckBox cb_all;
        private System.Windows.Forms.Timer t_timer;
        private System.Windows.Forms.Timer t_allCheckBoxVisibility;
        private System.Windows.Forms.Panel p_header;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The header docks at top holding cb_all and bt_add; flp_main fills the rest, stacking
        /// items top-down without wrapping and scrolling on overflow. Both timers start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.flp_main = new System.Windows.Forms.FlowLayoutPanel();
            this.bt_add = new System.Windows.Forms.Button();
            this.cb_all = new System.Windows.Forms.CheckBox();
            this.t_timer = new System.Windows.Forms.Timer(this.components);
            this.t_allCheckBoxVisibility = new System.Windows.Forms.Timer(this.components);
            this.p_header = new System.Windows.Forms.Panel();
            this.p_header.SuspendLayout();
            this.SuspendLayout();

            this.flp_main.AutoScroll = true;
            this.flp_main.AutoSize = true;
            this.flp_main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flp_main.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flp_main.Location = new System.Drawing.Point(0, 41);
            this.flp_main.Name = "flp_main";
            this.flp_main.Size = new System.Drawing.Size(226, 251);
            this.flp_main.TabIndex = 0;
            this.flp_main.WrapContents = false;
            this.flp_main.MouseDown += new System.Windows.Forms.MouseEventHandler(this.flp_main_MouseDown);
            this.flp_main.MouseEnter += new System.EventHandler(this.flp_main_MouseEnter);
            this.flp_main.Resize += new System.EventHandler(this.flp_main_Resize);

            this.bt_add.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bt_add.FlatAppearance.BorderSize = 0;
            this.bt_add.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_add.Image = global::Presentation.Winforms.Properties.Resources.Plus_32;
            this.bt_add.Location = new System.Drawing.Point(191, 3);
            this.bt_add.Name = "bt_add";
            this.bt_add.Size = new System.Drawing.Size(32, 32);
            this.bt_add.TabIndex = 1;
            this.bt_add.UseVisualStyleBackColor = true;
            this.bt_add.Click += new System.EventHandler(this.bt_add_Click);

            this.cb_all.AutoSize = true;
            this.cb_all.Location = new System.Drawing.Point(14, 21);
            this.cb_all.Name = "cb_all";
            this.cb_all.Size = new System.Drawing.Size(15, 14);
            this.cb_all.TabIndex = 2;
            this.cb_all.UseVisualStyleBackColor = true;
            this.cb_all.CheckedChanged += new System.EventHandler(this.cb_all_CheckedChanged);

            this.t_timer.Interval = 10;
            this.t_timer.Tick += new System.EventHandler(this.t_timer_Tick);

            this.t_allCheckBoxVisibility.Interval = 10;
            this.t_allCheckBoxVisibility.Tick += new System.EventHandler(this.t_allCheckBoxVisibility_Tick);

            this.p_header.BackColor = System.Drawing.Color.Transparent;
            this.p_header.Controls.Add(this.cb_all);
            this.p_header.Controls.Add(this.bt_add);
            this.p_header.Dock = System.Windows.Forms.DockStyle.Top;
            this.p_header.Location = new System.Drawing.Point(0, 0);
            this.p_header.Name = "p_header";
            this.p_header.Size = new System.Drawing.Size(226, 41);
            this.p_header.TabIndex = 3;
            this.p_header.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ListBox_MouseMove);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.flp_main);
            this.Controls.Add(this.p_header);
            this.Name = "ListBox";
            this.Size = new System.Drawing.Size(226, 292);
            this.p_header.ResumeLayout(false);
            this.p_header.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }


    /// <summary>
    /// Creates a fresh T through its parameterless constructor on each call.
    /// </summary>
    public class ListBoxItemFactory<T> : ListBoxItemFactory where T : ListBoxItem, new()
    {
        public ListBoxItem NewInstance()
        {
            return new T();
        }
    }
}
