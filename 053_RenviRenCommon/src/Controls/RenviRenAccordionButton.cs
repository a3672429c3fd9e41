/*
 * Wraps a DotNetBar ButtonX so it can serve as an IPhaseAccordionButton. It carries a workflow
 * Phase and maps Selected onto the button's Checked state. The interface's Click event and its
 * Enabled, size and position members go straight to the base control. AsControl returns the same
 * instance to callers that only hold the interface. The components container is created in
 * InitializeComponent and released in Dispose.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Welnevan.AppFwExt.Workflow;
using Welnevan.UIControls;

namespace RenviRen.Common.Controls
{
    public class RenviRenAccordionButton : ButtonX, IPhaseAccordionButton
    {
        /// <summary>
        /// Set by the owner and null until assigned; nothing in this class reads it.
        /// </summary>
        private Phase _phase = null;

        private IContainer components;

        public Phase Phase
        {
            get
            {
                return _phase;
            }

            set
            {
                _phase = value;
            }
        }

        /// <summary>
        /// Selected and Checked are one state, so a change through either is seen through the
        /// other.
        /// </summary>
        public bool Selected
        {
            get { return Checked; }
            set { Checked = value; }
        }

        public RenviRenAccordionButton()
        {
            InitializeComponent();
        }

        public RenviRenAccordionButton(IContainer container)
        {
            // Adding the button to the container lets the container dispose it with its other
            // components.
            container.Add(this);
            InitializeComponent();
        }

        // This convertion method is required for cses where the interface IPhaseAccordionButton is used.
        public Control AsControl()
        {
            return this;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        #region Explicit Interface Members

        event EventHandler IPhaseAccordionButton.Click
        {
            add { Click += value; }
            remove { Click -= value; }
        }

        bool IPhaseAccordionButton.Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        int IPhaseAccordionButton.Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }

        int IPhaseAccordionButton.Width
        {
            get { return base.Width; }
            set { base.Width = value; }
        }

        System.Drawing.Point IPhaseAccordionButton.Location
        {
            get { return base.Location; }
            set { base.Location = value; }
        }

        #endregion Explicit Interface Members
    }
}
