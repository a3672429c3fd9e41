using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Welnevan.UIControls
{
    using Math = System.Math;

    /// <summary>
    /// A control representing an Accordion/Tree-like visual structure
    /// </summary>
    public class Accordion : UserControl
    {
        /// <summary>
        /// Items can only be added; there is no way to remove them.
        /// </summary>
        public class AccordionItemCollection : IEnumerable
        {
            private List<AccordionItem> mItems;

            public AccordionItem this[int index]
            {
                get
                {
                    return mItems[index];
                }
            }

            public int Count
            {
                get
                {
                    return mItems.Count;
                }
            }

            public AccordionItemCollection(IEnumerable<RadioButton> pHeaders, IEnumerable<Control> pContents)
            {
                List<RadioButton> headers = new List<RadioButton>(pHeaders);
                List<Control> contents = new List<Control>(pContents);
                mItems = new List<AccordionItem>();

                // Pairs are matched by position and the shorter sequence decides the count, so
                // surplus headers or contents are dropped without error.
                for (int i = 0; i < Math.Min(headers.Count, contents.Count); i++)
                {
                    mItems.Add(new AccordionItem(headers[i], contents[i]));
                }
            }

            /// <summary>
            /// Returns the index of the spcified item in the collection. Returns -1 if not found.
            /// </summary>
            /// <param name="item">The item to look for in the collection.</param>
            public int IndexOf(AccordionItem item)
            {
                return mItems.IndexOf(item);
            }

            /// <summary>
            /// Determines if the specified item exists in the collection.
            /// </summary>
            /// <param name="item">The item to look for in the collection.</param>
            public bool Contains(AccordionItem item)
            {
                return mItems.Contains(item);
            }

            /// <summary>
            /// Adds a new item to the collection.
            /// </summary>
            /// <param name="item">The item to add to the collection.</param>
            public void Add(AccordionItem item)
            {
                mItems.Add(item);
            }

            public IEnumerator GetEnumerator()
            {
                return mItems.GetEnumerator();
            }
        }

        private AccordionItemCollection mItems;

        private int mSelectedIndex;
        private int mHeaderOffset;
        private int mContentOffset;
        private bool mFitHeader;
        private bool mFitContent;
        private int mBorderDecrementValue;

        private System.ComponentModel.IContainer components;

        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// The pairs of headers and content panes that this control contains.
        /// </summary>
        public AccordionItemCollection Items
        {
            get
            {
                return mItems;
            }
        }

        /// <summary>
        /// Index of the header pane that is currently opened.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return mSelectedIndex;
            }
            set
            {
                mSelectedIndex = value;
                // The value is not range-checked; the indexer throws if it lies outside
                // 0..Count-1. Setting Checked on a RadioButton clears the other radio buttons in
                // the same container.
                mItems[mSelectedIndex].Header.Checked = true;
                // Raised on every set, even when the index is unchanged, unlike Header_Click.
                OnSelectedIndexChanged(new EventArgs());
                RearrangePanes();
            }
        }

        /// <summary>
        /// Gets the item which is currently selected.
        /// </summary>
        public AccordionItem SelectedItem
        {
            get
            {
                // Throws when the collection is empty.
                return mItems[mSelectedIndex];
            }
        }

        /// <summary>
        /// Gets or sets the amount of vertical space between adjacent headers.
        /// </summary>
        public int HeaderOffset
        {
            get
            {
                return mHeaderOffset;
            }
            set
            {
                mHeaderOffset = value;
                RearrangePanes();
            }
        }

        /// <summary>
        /// Gets or sets the amount of vertical space between the selected header and its opened content pane.
        /// </summary>
        public int ContentOffset
        {
            get
            {
                return mContentOffset;
            }
            set
            {
                mContentOffset = value;
                RearrangePanes();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the control resizes based on its content. This won't work for the Accordion control.
        /// </summary>
        public override bool AutoSize
        {
            get
            {
                // Always false, because the layout fills the control's fixed Height and sizing to
                // content would conflict with it.
                return false;
            }
            set
            {
                base.AutoSize = false;
            }
        }

        /// <summary>
        /// Creates a new Accordion instance.
        /// </summary>
        public Accordion()
        {
            // Hooks up the Resize and StyleChanged handlers that keep widths and layout in step.
            InitializeComponent();
            AutoSize = false;
            this.mFitHeader = true;
            this.mFitContent = true;
            // Starts empty with index 0; nothing is laid out until an item is added.
            this.mItems = new AccordionItemCollection(new List<RadioButton>(), new List<Control>());
        }

        /// <summary>
        /// Creates a new Accordion instance with Header-Content pairs.
        /// </summary>
        /// <param name="pHeaders">Headers for holding the accordion content.</param>
        /// <param name="pContents">Accordion content pane related to headers.</param>
        public Accordion(IEnumerable<RadioButton> pHeaders, IEnumerable<Control> pContents)
            : this(pHeaders, pContents, false, false)
        {
        }

        /// <summary>
        /// Creates a new Accordion instance with Header-Content pairs.
        /// </summary>
        /// <param name="pHeaders">Headers for holding the accordion content.</param>
        /// <param name="pContents">Accordion content pane related to headers.</param>
        public Accordion(IEnumerable<RadioButton> pHeaders, IEnumerable<Control> pContents, bool pFitHeader, bool pFitContent)
        {
            InitializeComponent();
            this.mFitHeader = pFitHeader;
            this.mFitContent = pFitContent;
            this.mItems = new AccordionItemCollection(pHeaders, pContents);

            foreach (AccordionItem item in mItems)
            {
                AddAccordionItem(item);
            }

            // mSelectedIndex is still 0 here, so this constructor needs at least one complete
            // header-content pair.
            mItems[mSelectedIndex].Header.Checked = true;
            RearrangePanes();
        }

        #region Private Methods
        private void Accordion_Resize(object sender, EventArgs e)
        {
            // If there is something that needs to be done while resizing
            if (this.mFitHeader || this.mFitContent)
            {
                // Loop through each item
                foreach (AccordionItem item in mItems)
                {
                    // Resize header width to the control width if mFitHeader is set to true
                    if (this.mFitHeader)
                    {
                        // Keeps headers inside the border. For example, Width 200 with Fixed3D
                        // gives 196.
                        item.Header.Width = this.Width - this.mBorderDecrementValue;
                    }
                    // Resize content width to the control width if mFitContent is set to true
                    if (this.mFitContent)
                    {
                        item.Content.Width = this.Width - this.mBorderDecrementValue;
                    }
                }
            }
            // Rearrange the headers and content again
            RearrangePanes();
        }

        private void Accordion_StyleChanged(object sender, EventArgs e)
        {
            switch (BorderStyle)
            {
                case BorderStyle.None: this.mBorderDecrementValue = 0; break;
                case BorderStyle.FixedSingle: this.mBorderDecrementValue = 2; break;
                case BorderStyle.Fixed3D: this.mBorderDecrementValue = 4; break;
            }

            // If there is something that needs to be done while resizing
            if (this.mFitHeader || this.mFitContent)
            {
                // Loop through each item
                foreach (AccordionItem item in mItems)
                {
                    // Resize header width to the control width if mFitHeader is set to true
                    if (this.mFitHeader)
                    {
                        item.Header.Width = this.Width - this.mBorderDecrementValue;
                    }
                    // Resize content width to the control width if mFitContent is set to true
                    if (this.mFitContent)
                    {
                        item.Content.Width = this.Width - this.mBorderDecrementValue;
                    }
                }
                // Rearrange the headers and content again
                RearrangePanes();
            }
        }
        #endregion

        /// <summary>
        /// Adds a new control inside the Accordion
        /// </summary>
        /// <param name="control">Control to add inside the Accordion</param>
        public void AddItem(Control control)
        {
            // The content's Text becomes the header caption.
            AccordionItem item = new AccordionItem(new AccordionButton { Text = control.Text }, control);
            // The item has to be in the collection before RearrangePanes, which positions only
            // collection members.
            mItems.Add(item);
            AddAccordionItem(item);
            RearrangePanes();
        }

        /// <summary>
        /// Gets the Header-Content pair by specifying the Header
        /// </summary>
        /// <param name="pButton">The Header of the Header-Content pair which needs to be found</param>
        /// <returns>The Header-Content pair according to specified Header. NULL if not found.</returns>
        public AccordionItem GetItem(RadioButton pButton)
        {
            foreach (AccordionItem item in mItems)
            {
                if (item.Header == pButton) return item;
            }
            return null;
        }

        #region Private Methods
        /// <summary>
        /// Called to handle the <see cref="E:System.Windows.Forms.Control.Click" /> event of 
        /// the Header.
        /// </summary>
        /// <param name="sender">Related <see cref="System.Windows.Forms.Control"/>.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
        public void Header_Click(object sender, EventArgs e)
        {
            // sender must be a header registered through AddAccordionItem, because GetItem returns
            // null for anything else.
            var clickedIndex = mItems.IndexOf(GetItem((RadioButton)sender));

            // The event and relayout happen only on an actual change; clicking the open header
            // again does nothing.
            if (mSelectedIndex != clickedIndex)
            {
                mSelectedIndex = clickedIndex;
                OnSelectedIndexChanged(e);
                RearrangePanes();
            }
        }

        private void RearrangePanes()
        {
            // The indexing below needs at least one item and a SelectedIndex within 0..Count-1.
            if (mItems.Count == 0) 
                return;

            // Hide all the content panes
            foreach (AccordionItem item in mItems)
            {
                item.Content.Hide();
            }

            // Place headers from top to SelectedItem in order
            var position = 0;
            // Headers from the first up to the selected one stack downward from the top, while the
            // rest stack upward from the bottom. The gap between the two stacks is where the open
            // pane goes.
            for (int i = 0; i <= mSelectedIndex; i++)
            {
                mItems[i].Header.Location = new Point(0, position);
                position += mItems[i].Header.Height + mHeaderOffset;
            }

            // Place headers from bottom to SelectedItem in order
            position = this.Height - mBorderDecrementValue;
            for (int i = mItems.Count - 1; i > mSelectedIndex; i--)
            {
                mItems[i].Header.Location = new Point(0, position - mItems[i].Header.Height);
                position -= mItems[i].Header.Height + mHeaderOffset;
            }

            // Find out the distance between the selected header and the next header
            var paneHeight = (mSelectedIndex == mItems.Count - 1) ? this.Size.Height - this.mBorderDecrementValue : mItems[mSelectedIndex + 1].Header.Bounds.Top;

            // Move content below the selected header
            mItems[mSelectedIndex].Content.Location = new Point(0, mItems[mSelectedIndex].Header.Bounds.Bottom + mContentOffset);

            // Increase content height so that it fills the space up to the next header
            mItems[mSelectedIndex].Content.Size = new Size(mItems[mSelectedIndex].Content.Size.Width, paneHeight - mItems[mSelectedIndex].Header.Bounds.Bottom - mContentOffset);
            
            // Show content for selected header
            mItems[mSelectedIndex].Content.Show();

            // Passing true repaints the child headers and panes as well as this control.
            this.Invalidate(true);
        }

        private void AddAccordionItem(AccordionItem item)
        {
            Controls.Add(item.Header);
            Controls.Add(item.Content);
            // Each item must be registered only once, otherwise Header_Click is subscribed twice.
            item.Header.Click += Header_Click;

            // Resize the header as the control width if mFitHeader is set to true
            if (this.mFitHeader)
            {
                // Uses the full Width without the border deduction; the next Resize or
                // StyleChanged applies the deduction.
                item.Header.Width = this.Width;
            }

            // Resize the Content Pane as the control width if mFitContent is set to true
            if (this.mFitContent)
            {
                item.Content.Width = this.Width;
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Occurs when <see cref="SelectedIndex"/> is changed.
        /// </summary>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndexChanged != null) SelectedIndexChanged(this, e);
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Accordion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Accordion";
            this.Resize += new System.EventHandler(this.Accordion_Resize);
            this.StyleChanged += new System.EventHandler(this.Accordion_StyleChanged);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
