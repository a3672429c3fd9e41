/*
 * A fixed-size dialog shows a tree of checkbox nodes with OK and Cancel buttons, and owns an
 * unmanaged pointer, typeClass. Each root node's Tag holds an HN_TypeClass whose num sets that
 * node's check state through UpdateChecked. Disposal releases the managed components first and the
 * unmanaged pointer after them.
 */
namespace Velranex
{
    using StaticConstructionFrameworkHelper;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.ConstrainedExecution;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Windows.Forms;

    public partial class Dlg_WF_TypeRefClass : Form
    {
        /// <summary>
        /// Unmanaged object owned by the dialog; ReleaseTypeClass passes it to Module1.jbj and then
        /// Module1.delete when it is not null.
        /// </summary>
        protected unsafe std.zz* typeClass;
        protected VELRANEX_pt_type m_eObjectType;
        private Panel velranexPanelV21;
        private Button bt_OK;
        private Button bt_Cancel;
        private TreeView tv_list;
        private Panel panel_btn;
        private System.ComponentModel.Container components = null;

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // An explicit dispose releases the managed components and then the pointer, while
            // finalization releases only the pointer, since other managed objects may already be
            // gone. The finally blocks make base.Dispose run even if a release step throws.
            if (disposing)
            {
                try
                {
                    this.DisposeManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.ReleaseTypeClass();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        private void Dlg_WF_TypeRefClass_Load(object sender, EventArgs e)
        {
        }

        private unsafe void ReleaseTypeClass()
        {
            std.zz* typeClass = this.typeClass;
            {
                // A null pointer skips both calls.
                if (typeClass != null)
                {
                    global::Module1.jbj(typeClass);
                    global::Module1.delete(typeClass, (ulong)0x18L);
                }
            }
        }

        private void DisposeManaged()
        {
            IContainer components = this.components;
            if (components != null)
            {
                components.Dispose();
            }
            this.ReleaseTypeClass();
        }

        private void InitializeComponent()
        {
            this.velranexPanelV21 = new Panel();
            this.panel_btn = new Panel();
            this.bt_OK = new Button();
            this.bt_Cancel = new Button();
            this.tv_list = new TreeView();
            this.velranexPanelV21.SuspendLayout();
            this.panel_btn.SuspendLayout();
            base.SuspendLayout();
            this.velranexPanelV21.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.velranexPanelV21.Controls.Add(this.panel_btn);
            this.velranexPanelV21.Controls.Add(this.tv_list);
            this.velranexPanelV21.Dock = DockStyle.Fill;
            this.velranexPanelV21.Location = new Point(0, 0);
            this.velranexPanelV21.Name = "velranexPanelV21";
            this.velranexPanelV21.Size = new Size(0x10b, 310);
            this.velranexPanelV21.TabIndex = 0;
            this.panel_btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.panel_btn.BackColor = SystemColors.Control;
            this.panel_btn.Controls.Add(this.bt_OK);
            this.panel_btn.Controls.Add(this.bt_Cancel);
            this.panel_btn.Location = new Point(0, 0x11c);
            this.panel_btn.Name = "panel_btn";
            this.panel_btn.Size = new Size(0x10b, 0x23);
            this.panel_btn.TabIndex = 3;
            this.bt_OK.AccessibleRole = AccessibleRole.PushButton;
            this.bt_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bt_OK.BackColor = Color.Transparent;
            this.bt_OK.DialogResult = DialogResult.OK;
            this.bt_OK.Location = new Point(0x6c, 3);
            this.bt_OK.MinimumSize = new Size(0, 20);
            this.bt_OK.Name = "bt_OK";
            this.bt_OK.Size = new Size(0x4b, 0x17);
            this.bt_OK.TabIndex = 1;
            this.bt_OK.Text = "OK";
            this.bt_OK.UseVisualStyleBackColor = false;
            this.bt_Cancel.AccessibleRole = AccessibleRole.PushButton;
            this.bt_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bt_Cancel.BackColor = Color.Transparent;
            this.bt_Cancel.DialogResult = DialogResult.Cancel;
            this.bt_Cancel.Location = new Point(0xbd, 3);
            this.bt_Cancel.MinimumSize = new Size(0, 20);
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.Size = new Size(0x4b, 0x17);
            this.bt_Cancel.TabIndex = 0;
            this.bt_Cancel.Text = "Cancel";
            this.bt_Cancel.UseVisualStyleBackColor = false;
            this.tv_list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tv_list.CheckBoxes = true;
            this.tv_list.Location = new Point(12, 12);
            this.tv_list.Name = "tv_list";
            this.tv_list.ShowRootLines = false;
            this.tv_list.Size = new Size(0xf3, 0x10a);
            this.tv_list.TabIndex = 2;
            base.AcceptButton = this.bt_OK;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            base.CancelButton = this.bt_Cancel;
            base.ClientSize = new Size(0x10b, 310);
            base.Controls.Add(this.velranexPanelV21);
            this.ForeColor = SystemColors.WindowText;
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "Dlg_WF_TypeRefClass";
            base.ShowIcon = false;
            this.Text = "TypeRef Class";
            base.Load += new EventHandler(this.Dlg_WF_TypeRefClass_Load);
            this.velranexPanelV21.ResumeLayout(false);
            this.panel_btn.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        protected void UpdateChecked()
        {
            for (int i = 0; i < this.tv_list.Nodes.Count; i++)
            {
                // Only root nodes are visited. The cast expects every root Tag to be an
                // HN_TypeClass, so any other Tag object throws InvalidCastException.
                HN_TypeClass tag = (HN_TypeClass)this.tv_list.Nodes[i].Tag;
                this.tv_list.Nodes[i].Checked = this.isTypeClass(tag.num);
            }
        }

        public VELRANEX_pt_type ObjectType
        {
            get => this.m_eObjectType;
            set => this.SetObjectType(value);
        }

        public bool IsReady
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // For example, an empty tree gives false and a single root node gives true.
                return (this.tv_list.Nodes.Count > 0);
            }
        }

        /// <summary>
        /// Node payload pairing a number, tested by isTypeClass, with its text.
        /// </summary>
        protected class HN_TypeClass
        {
            public int num;
            public string text;

            public HN_TypeClass(int n, string t)
            {
                this.num = n;
                this.text = t;
            }
        }
    }
}
