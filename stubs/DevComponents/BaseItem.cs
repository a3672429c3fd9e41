// Replacement for DevComponents DotNetBar, written from its callers (not the maker's code): the item
// model. An item holds its text, image, state and sub-items and raises Click; the bar that hosts it
// shows it through Windows Forms ToolStrip items (see ItemViews).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>A control that shows items: it rebuilds its view when its items change.</summary>
    internal interface IItemHost
    {
        void ItemsChanged();
        Control HostControl { get; }
    }

    [ToolboxItem(false), DesignTimeVisible(false)]
    public class BaseItem : Component
    {
        private string _text = "";
        private bool _enabled = true;
        private bool _visible = true;
        private string _tooltip = "";
        private Size _size;
        internal readonly List<ToolStripItem> Views = new List<ToolStripItem>();

        public BaseItem()
        {
            SubItems = new SubItemsCollection(this);
        }

        public string Name { get; set; } = "";
        public object Tag { get; set; }
        public bool BeginGroup { get; set; }
        public SubItemsCollection SubItems { get; }

        /// <summary>The item whose SubItems hold this one; null at the top of a bar.</summary>
        internal BaseItem Parent { get; set; }

        /// <summary>The collection that holds this item.</summary>
        internal SubItemsCollection Owner { get; set; }

        /// <summary>The control that shows this item (the bar at the top of its parent chain).</summary>
        internal object ContainerControl
        {
            get
            {
                var host = FindHost();
                return host == null ? null : host.HostControl;
            }
        }

        public virtual string Text
        {
            get { return _text; }
            set
            {
                value = value ?? "";
                if (_text == value) return;
                _text = value;
                var hosted = HostedControl;
                if (hosted != null && hosted.Text != _text) hosted.Text = _text;
                UpdateViews();
                OnTextChanged(EventArgs.Empty);
            }
        }

        public virtual bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                UpdateViews();
            }
        }

        public virtual bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value) return;
                _visible = value;
                UpdateViews();
            }
        }

        public string Tooltip
        {
            get { return _tooltip; }
            set { _tooltip = value ?? ""; UpdateViews(); }
        }

        /// <summary>The shown size: the size of the first view once laid out, else the size set.</summary>
        public Size Size
        {
            get
            {
                foreach (var v in Views)
                    if (v.Owner != null) return v.Size;
                return _size;
            }
            set { _size = value; UpdateViews(); }
        }


        /// <summary>Where the item is shown, in the coordinates of the control that shows it.</summary>
        public virtual Rectangle DisplayRectangle
        {
            get
            {
                foreach (var v in Views)
                    if (v.Owner != null) return v.Bounds;
                return new Rectangle(Point.Empty, _size);
            }
        }

        public event EventHandler Click;
        public event EventHandler TextChanged;

        /// <summary>Raises Click as a click on the item would.</summary>
        public virtual void RaiseClick()
        {
            OnClick(EventArgs.Empty);
        }

        protected virtual void OnClick(EventArgs e)
        {
            Click?.Invoke(this, e);
        }

        protected virtual void OnTextChanged(EventArgs e)
        {
            TextChanged?.Invoke(this, e);
        }

        /// <summary>True when the control showing the item must be called through Invoke.</summary>
        public bool InvokeRequired
        {
            get
            {
                var c = ContainerControl as Control;
                return c != null && c.IsHandleCreated && c.InvokeRequired;
            }
        }

        /// <summary>Runs the method on the thread of the control that shows the item.</summary>
        public object Invoke(Delegate method)
        {
            var c = ContainerControl as Control;
            if (c != null && c.IsHandleCreated && c.InvokeRequired) return c.Invoke(method);
            return method.DynamicInvoke();
        }

        internal IItemHost FindHost()
        {
            BaseItem item = this;
            while (item.Parent != null) item = item.Parent;
            return item.Owner == null ? null : item.Owner.Host;
        }

        /// <summary>Updates the shown views after a change of state.</summary>
        protected internal void UpdateViews()
        {
            foreach (var v in Views.ToArray()) UpdateView(v);
        }

        /// <summary>Tells the host that the item's structure changed, so it shows it anew.</summary>
        protected internal void StructureChanged()
        {
            if (ItemViews.Suspended > 0) return;
            FindHost()?.ItemsChanged();
        }

        /// <summary>Creates the ToolStrip item that shows this item; null when it shows nothing.</summary>
        internal virtual ToolStripItem CreateView(bool inMenu)
        {
            if (HostedControl != null) return new ToolStripControlHost(HostedControl);
            var v = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            v.Click += (s, e) => OnViewClick();
            return v;
        }

        /// <summary>The control an item shows in place of a button (a text or combo box); null for others.</summary>
        internal virtual Control HostedControl
        {
            get { return null; }
        }

        internal virtual void UpdateView(ToolStripItem v)
        {
            v.Text = Text;
            v.Enabled = Enabled;
            v.Visible = Visible;
            v.ToolTipText = Tooltip;
            v.Name = Name;
            if (v is ToolStripControlHost && _size.Width > 0) v.Width = _size.Width;
        }

        internal virtual void OnViewClick()
        {
            RaiseClick();
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Text) ? Name : Text;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var v in Views) v.Dispose();
                Views.Clear();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>The sub-items of an item, or the items of a bar.</summary>
    public class SubItemsCollection : CollectionBase
    {
        private readonly BaseItem _owner;

        public SubItemsCollection(BaseItem owner)
        {
            _owner = owner;
        }

        internal SubItemsCollection(IItemHost host)
        {
            Host = host;
        }

        internal IItemHost Host { get; }

        public BaseItem this[int index]
        {
            get { return (BaseItem)List[index]; }
            set { List[index] = value; }
        }

        public BaseItem this[string name]
        {
            get
            {
                int i = IndexOf(name);
                return i < 0 ? null : this[i];
            }
        }

        public int Add(BaseItem item)
        {
            return List.Add(item);
        }

        public void AddRange(BaseItem[] items)
        {
            ItemViews.Suspended++;
            try
            {
                foreach (var item in items) List.Add(item);
            }
            finally
            {
                ItemViews.Suspended--;
            }
            Changed();
        }

        public void Insert(int index, BaseItem item)
        {
            List.Insert(index, item);
        }

        public void Remove(BaseItem item)
        {
            if (List.Contains(item)) List.Remove(item);
        }

        public void Remove(string name)
        {
            int i = IndexOf(name);
            if (i >= 0) RemoveAt(i);
        }

        public void Remove(int index)
        {
            RemoveAt(index);
        }

        public bool Contains(BaseItem item)
        {
            return List.Contains(item);
        }

        public bool Contains(string name)
        {
            return IndexOf(name) >= 0;
        }

        public int IndexOf(BaseItem item)
        {
            return List.IndexOf(item);
        }

        public int IndexOf(string name)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].Name == name) return i;
            return -1;
        }

        protected override void OnValidate(object value)
        {
            if (!(value is BaseItem)) throw new ArgumentException("Only items can be added.", nameof(value));
        }

        protected override void OnInsertComplete(int index, object value)
        {
            Attach((BaseItem)value);
            Changed();
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            var old = (BaseItem)oldValue;
            if (!InnerList.Contains(old)) Detach(old);
            Attach((BaseItem)newValue);
            Changed();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            Detach((BaseItem)value);
            Changed();
        }

        protected override void OnClear()
        {
            foreach (BaseItem item in InnerList) Detach(item);
        }

        protected override void OnClearComplete()
        {
            Changed();
        }

        private void Attach(BaseItem item)
        {
            if (item.Owner != null && item.Owner != this) item.Owner.InnerList.Remove(item);
            item.Owner = this;
            item.Parent = _owner;
        }

        private void Detach(BaseItem item)
        {
            if (item.Owner != this) return;
            item.Owner = null;
            item.Parent = null;
        }

        private void Changed()
        {
            if (ItemViews.Suspended > 0) return;
            if (Host != null) Host.ItemsChanged();
            else _owner?.StructureChanged();
        }
    }

    public class PopupOpenEventArgs : EventArgs
    {
    }

    public class CheckBoxChangeEventArgs : EventArgs
    {
    }

    public delegate void CheckBoxChangeEventHandler(object sender, CheckBoxChangeEventArgs e);

    public class DotNetBarManager : Component
    {
        public delegate void PopupOpenEventHandler(object sender, PopupOpenEventArgs e);
    }
}
