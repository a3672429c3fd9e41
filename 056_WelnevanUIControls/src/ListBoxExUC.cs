/*
 * Shows a checked list of unique strings and lets the user accept or cancel the checked ones.
 * Pressing Ok can first ask a Yes/No question. It then hands the checked items to ButtonOkClick,
 * removes them from the list, and reports an emptied list through ListEmptied. Every selection
 * change, double-click or Ok re-evaluates whether Ok is enabled. In single-selection mode, the
 * same step strips every check except the one on the highlighted row. Cancel either defers to
 * ButtonCancelClick or closes a parent Form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Welnevan.UIControls {
    public class ListBoxExUC : UserControl
    {
        /// <summary>
        /// The handler receives the checked items as they stand when Ok is accepted.
        /// </summary>
        public delegate void ButtonClicked(SelectedItemsEventArgs e);

        /// <summary>
        /// These are public delegate fields, not events: assigning with = replaces any earlier
        /// handler, while += chains handlers.
        /// </summary>
        public ButtonClicked ButtonOkClick;
        public EventHandler ButtonCancelClick;
        /// <summary>
        /// Invoked with a null sender and null args once an Ok press removes the last remaining
        /// item.
        /// </summary>
        public EventHandler ListEmptied;

        /// <summary>
        /// Starts true, matching the designer's checked Multiple box; setting the property does not
        /// update that checkbox or clear checks already made.
        /// </summary>
        private Boolean mIsMultipleSelection = true;

        /// <summary>
        /// Both start empty and are shown only when ShowConfirm is true.
        /// </summary>
        private String mConfirmCaption = "";
        private String mConfirmText = "";

        private Boolean mShowConfirm = false;

        public Boolean MultipleSelection
        {
            get
            {
                return this.mIsMultipleSelection;
            }
            set
            {
                this.mIsMultipleSelection = value;
            }
        }

        public String ConfirmCaption
        {
            get
            {
                return mConfirmCaption;
            }
            set
            {
                mConfirmCaption = value;
            }
        }

        public String ConfirmText
        {
            get
            {
                return mConfirmText;
            }
            set
            {
                mConfirmText = value;
            }
        }

        public String ButtonOkText
        {
            get
            {
                return mButtonOk.Text;
            }
            set
            {
                mButtonOk.Text = value;
            }
        }
        public String ButtonCancelText
        {
            get
            {
                return mButtonCancel.Text;
            }
            set
            {
                mButtonCancel.Text = value;
            }
        }

        /// <summary>
        /// Reflects the highlighted row, not the checked rows, and returns String.Empty rather than
        /// null when nothing is highlighted.
        /// </summary>
        public String SelectedItem
        {
            get
            {
                if (mListBox.SelectedItem == null)
                {
                    return String.Empty;
                }
                else
                {
                    return mListBox.SelectedItem.ToString();
                }
            }
        }

        public Int32 ItemCount
        {
            get
            {
                return this.mListBox.Items.Count;
            }
        }

        public Boolean ShowConfirm
        {
            get
            {
                return mShowConfirm;
            }
            set
            {
                this.mShowConfirm = value;
            }
        }


        /// <summary>
        /// Indexes all items in display order, checked or not; an index outside the list throws
        /// from the Items collection.
        /// </summary>
        public String this[int index]
        {
            get
            {
                return mListBox.Items[index].ToString();
            }
        }

        public ListBoxExUC()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// An item whose value is already present is ignored, so each string appears at most once;
        /// new items start unchecked.
        /// </summary>
        public void AddItem(String pName)
        {
            if (!this.mListBox.Items.Contains(pName))
            {
                this.mListBox.Items.Add(pName, false);
            }
        }

        private void button_Click(object sender, EventArgs e)
        {
            // Defaults to Yes so that, with ShowConfirm off, execution falls straight through to
            // the Ok processing.
            DialogResult lResult = DialogResult.Yes;
            if (mShowConfirm)
            {
                lResult = MessageBox.Show(mConfirmText, mConfirmCaption, MessageBoxButtons.YesNo);
            }

            if (lResult == DialogResult.No)
            {
                return;
            }

            // Handlers run before removal, while the checked items are still in the list.
            if (this.ButtonOkClick != null)
            {
                this.ButtonOkClick(new SelectedItemsEventArgs(this.mListBox.CheckedItems));
            }

            // The checked items are copied first, because removing from Items while enumerating
            // CheckedItems would change the collection under the running foreach.
            List<String> lCheckedItems = new List<string>();
            foreach (String lItem in this.mListBox.CheckedItems)
            {
                lCheckedItems.Add(lItem);
            }
            foreach (String lItem in lCheckedItems)
            {
                this.mListBox.Items.Remove(lItem);
            }

            if (this.mListBox.Items.Count == 0 && this.ListEmptied != null)
            {
                this.ListEmptied(null, null);
            }

            // Reuses the selection handler to recompute Ok's enabled state; since every checked
            // item was just removed, Ok ends up disabled.
            this.mListBox_SelectedIndexChanged(null, null);
        }


        private void mListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ok is enabled exactly when at least one item is checked, e.g. two checks enable it
            // and zero disable it.
            this.mButtonOk.Enabled = this.mListBox.CheckedIndices.Count != 0;

            if (!this.mIsMultipleSelection)
            {
                this.ClearChecks();
            }
        }

        private void mCheckBoxMultiple_CheckedChanged(object sender, EventArgs e)
        {
            this.mIsMultipleSelection = this.mCheckBoxMultiple.Checked;

            if (!this.mIsMultipleSelection)
            {
                this.ClearChecks();
            }
        }

        /// <summary>
        /// Keeps only the check on the highlighted row; with nothing highlighted SelectedIndex is
        /// -1, so every check is cleared.
        /// </summary>
        private void ClearChecks()
        {
            foreach (Int32 lIndex in this.mListBox.CheckedIndices)
            {
                if (lIndex != this.mListBox.SelectedIndex)
                {
                    this.mListBox.SetItemChecked(lIndex, false);
                }
            }
        }

        private void mButtonCancel_Click(object sender, EventArgs e)
        {
            // A handler, when assigned, takes over entirely; otherwise only a Form that is the
            // direct parent is closed, not one further up the container chain.
            if (this.ButtonCancelClick != null)
            {
                this.ButtonCancelClick(null, null);
            }
            else
            {
                if (this.Parent != null)
                {
                    Form lForm = this.Parent as Form;
                    if (lForm != null)
                    {
                        lForm.Close();
                    }
                }
            }
        }

        /// <summary>
        /// A double-click performs the same refresh as a selection change.
        /// </summary>
        private void mListBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.mButtonOk.Enabled = this.mListBox.CheckedIndices.Count != 0;

            if (!this.mIsMultipleSelection)
            {
                this.ClearChecks();
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button mButtonOk;
        private System.Windows.Forms.CheckedListBox mListBox;
        private System.Windows.Forms.CheckBox mCheckBoxMultiple;
        private System.Windows.Forms.Button mButtonCancel;

        /// <summary>
        /// Ok starts disabled until something is checked, and CheckOnClick lets a single click
        /// toggle a check; the Multiple box is hidden, so the mode normally changes only through
        /// MultipleSelection.
        /// </summary>
        private void InitializeComponent()
        {
            this.mButtonOk = new System.Windows.Forms.Button();
            this.mListBox = new System.Windows.Forms.CheckedListBox();
            this.mCheckBoxMultiple = new System.Windows.Forms.CheckBox();
            this.mButtonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // mButtonOk
            // 
            this.mButtonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mButtonOk.Enabled = false;
            this.mButtonOk.Location = new System.Drawing.Point(17, 219);
            this.mButtonOk.Name = "mButtonOk";
            this.mButtonOk.Size = new System.Drawing.Size(75, 25);
            this.mButtonOk.TabIndex = 1;
            this.mButtonOk.Text = "Ok";
            this.mButtonOk.UseVisualStyleBackColor = true;
            this.mButtonOk.Click += new System.EventHandler(this.button_Click);
            // 
            // mListBox
            // 
            this.mListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mListBox.BackColor = System.Drawing.SystemColors.Control;
            this.mListBox.CheckOnClick = true;
            this.mListBox.FormattingEnabled = true;
            this.mListBox.Location = new System.Drawing.Point(0, 0);
            this.mListBox.Name = "mListBox";
            this.mListBox.Size = new System.Drawing.Size(200, 214);
            this.mListBox.TabIndex = 0;
            this.mListBox.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.mListBox_MouseDoubleClick);
            this.mListBox.SelectedIndexChanged += new System.EventHandler(this.mListBox_SelectedIndexChanged);
            // 
            // mCheckBoxMultiple
            // 
            this.mCheckBoxMultiple.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mCheckBoxMultiple.AutoSize = true;
            this.mCheckBoxMultiple.Checked = true;
            this.mCheckBoxMultiple.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mCheckBoxMultiple.Location = new System.Drawing.Point(135, 227);
            this.mCheckBoxMultiple.MaximumSize = new System.Drawing.Size(150, 17);
            this.mCheckBoxMultiple.Name = "mCheckBoxMultiple";
            this.mCheckBoxMultiple.Size = new System.Drawing.Size(62, 17);
            this.mCheckBoxMultiple.TabIndex = 1;
            this.mCheckBoxMultiple.Text = "Multiple";
            this.mCheckBoxMultiple.UseVisualStyleBackColor = true;
            this.mCheckBoxMultiple.Visible = false;
            this.mCheckBoxMultiple.CheckedChanged += new System.EventHandler(this.mCheckBoxMultiple_CheckedChanged);
            // 
            // mButtonCancel
            // 
            this.mButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mButtonCancel.Location = new System.Drawing.Point(108, 219);
            this.mButtonCancel.Name = "mButtonCancel";
            this.mButtonCancel.Size = new System.Drawing.Size(75, 25);
            this.mButtonCancel.TabIndex = 2;
            this.mButtonCancel.Text = "Cancel";
            this.mButtonCancel.UseVisualStyleBackColor = true;
            this.mButtonCancel.Click += new System.EventHandler(this.mButtonCancel_Click);
            // 
            // ListBoxExUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.mButtonCancel);
            this.Controls.Add(this.mCheckBoxMultiple);
            this.Controls.Add(this.mButtonOk);
            this.Controls.Add(this.mListBox);
            this.Name = "ListBoxExUC";
            this.Size = new System.Drawing.Size(200, 250);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
