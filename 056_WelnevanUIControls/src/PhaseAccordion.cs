/*
 * Presents each phase of a PhaseGroup as a stacked button, with the selected phase's panel filling
 * the gap beneath its button. Buttons up to and including the selected one stack from the top, and
 * the rest stack from the bottom edge. Content is built only once both PhaseGroup and Panels are
 * set, whichever is set last, and their counts must match. Clicking a button for another phase
 * raises TransitRequested and executes a SequentialTransitCommand on CommandStack. The selection
 * moves only when the group's Transited event arrives. Each phase's EnabledChanged is mirrored
 * onto its button, and these subscriptions are removed before the group or the items are replaced.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Welnevan;
using Welnevan.AppFwExt;
using Welnevan.AppFwExt.Workflow;
using Welnevan.Commands;

namespace Welnevan.UIControls {
    /// <summary>
    /// <para>Describes a user interface element that manages phases in a process. Use it together with a workflow, which holds a logic state machine.</para>
    /// </summary>
    public class PhaseAccordion : UserControl {
        #region Fields
        /// <summary>
        /// The group whose phases drive the buttons; null until the PhaseGroup property is first
        /// assigned.
        /// </summary>
        protected PhaseGroup _phaseGroup;
        
        /// <summary>
        /// This stores the panels that are assigned to the phases of the phase group.
        /// </summary>
        private List<PhasePanel> _temoraryPanels;
        /// <summary>
        /// This member holds the accordion items.
        /// </summary>
        protected List<PhaseAccordionItem> _items = new List<PhaseAccordionItem>();

        /// <summary>Value of <see cref="BorderStyle">border style</see> dependent value of width of the accordion control.</summary>
        protected int _borderDecrementValue;
        /// <summary>A value describing the space between accordion buttons in pixels.</summary>
        protected int _buttonOffset;
        /// <summary>A value describing the space between panels in pixels.</summary>
        protected int _panelOffset;

        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Properties
        /// <summary>
        /// Must be set before any button is clicked, otherwise Button_Click throws.
        /// </summary>
        public CommandStack CommandStack { get; set; }

        public PhaseGroup PhaseGroup {
            get {
                return this._phaseGroup;
            }
            set {
                // This must be captured before the assignment; it decides between building content
                // from scratch and reusing existing items for the new group.
                Boolean lFirstTime = (this._phaseGroup == null);
                // Detaches from the old group and old phases before the reference is replaced, so
                // stale groups no longer move the selection.
                RemoveHandlers();
                this._phaseGroup = value;
                if (lFirstTime && value != null) {
                    CreateAccordionContent();
                } else {
                    // Reuses the existing buttons and panels and reassigns phases by position, so
                    // the new group is expected to have no more phases than there are items.
                    ResetAndChangeAccordionContent();
                }
            }
        }

        /// <summary>
        /// Get/set panels used by accordion
        /// </summary>
        public List<PhasePanel> Panels {
            get {
                // A fresh list is built from the items on every call, so changing the returned
                // list does not alter the accordion.
                List<PhasePanel> lPanels = new List<PhasePanel>();
                foreach(PhaseAccordionItem lItem in this._items) {
                    lPanels.Add(lItem.Panel);
                }
                return lPanels;
            }
            set {
                this._temoraryPanels = value;
                // A null value is stored but leaves the current content in place; a non-null list
                // rebuilds everything, and does so only if a group is already set.
                if(this._temoraryPanels != null) {
                    RemoveAccordionContent();
                    CreateAccordionContent();
                }
            }
        }

        /// <summary>
        /// If any button are selected, it returns the found index, if not returns -1.
        /// <para>Only the actually selected button is highlighted and has its content visible.</para>
        /// </summary>
        protected int SelectedIndex {
            get {
                // Returns the first item whose button is Selected, or -1 when no content exists
                // yet.
                for(int lItemIndex = 0; lItemIndex < this._items.Count; lItemIndex++) {
                    if(this._items[lItemIndex].Button.Selected) {
                        return lItemIndex;
                    }
                }
                return -1;
            }
        }

        /// <summary>
        /// Space between buttons.
        /// </summary>
        public int ButtonOffset {
            get {
                return this._buttonOffset;
            }
            set {
                this._buttonOffset = value;
                // Relayouts at once; when nothing is selected, SelectItem(-1) returns without
                // moving anything.
                SelectItem(this.SelectedIndex);
            }
        }
        /// <summary>
        /// Space between a button and below placed panel. 
        /// </summary>
        public int PanelOffset {
            get {
                return this._panelOffset;
            }
            set {
                this._panelOffset = value;
                SelectItem(this.SelectedIndex);
            }
        }
        public override bool AutoSize {
            // Always reports false and keeps the base at false, because SelectItem lays items out
            // against the control's fixed Height.
            get {
                return false;
            }
            set {
                base.AutoSize = false;
            }
        }
        #endregion

        #region Constructor

        public PhaseAccordion() {
            this.InitializeComponent();
            // Must follow InitializeComponent so that the inset matches the initial BorderStyle
            // before any layout happens.
            SetBorderDecrementValue();
        }

        #endregion

        #region Events

        private void PhaseAccordion_Resize(object sender, EventArgs e) {
            ResizeItems();
            SelectItem(SelectedIndex);
        }

        private void PhaseAccordion_StyleChanged(object sender, EventArgs e) {
            // The border inset must be updated before widths and positions are recomputed from it.
            SetBorderDecrementValue();
            ResizeItems();
            SelectItem(SelectedIndex);
        }

        private void SetBorderDecrementValue() {
            // The value covers both edges, e.g. Width 200 with FixedSingle gives items 198 wide;
            // any other style keeps the previous value.
            switch(this.BorderStyle) {
                case BorderStyle.None:
                    this._borderDecrementValue = 0;
                    break;
                case BorderStyle.FixedSingle:
                    this._borderDecrementValue = 2;
                    break;
                case BorderStyle.Fixed3D:
                    this._borderDecrementValue = 4;
                    break;
                default:
                    break;
            }
        }

        private void ResizeItems() {
            foreach (PhaseAccordionItem lItem in this._items) {
                lItem.Button.Width = this.Width - this._borderDecrementValue;
                lItem.Panel.Width = this.Width - this._borderDecrementValue;
            }
        }

        private void Button_Click(object sender, EventArgs e){

            // The check runs before anything else, so a missing stack fails even when the current
            // phase is clicked.
            if (this.CommandStack == null) {
                throw new Exception("PhaseAccordion: CommandStack is not set!");
            }

            IPhaseAccordionButton lSelected = (IPhaseAccordionButton) sender;
            // Clicking the current phase does nothing; the highlight is not moved here but by
            // HandlePhaseTransit when the group reports a transition.
            if (this.PhaseGroup.CurrentPhase != lSelected.Phase) {
                if(this.TransitRequested != null) {
                    this.TransitRequested(lSelected.Phase);
                }
                SequentialTransitCommand lCommand = new SequentialTransitCommand(lSelected.Phase, false);
                CommandStack.Execute(lCommand);
            }
        }

        #endregion

        #region Methods

        private void SetHandlers() {
            if (this._phaseGroup != null) {
                this._phaseGroup.Transited += new GlobalTransitionDelegate(HandlePhaseTransit);
            }
            foreach(PhaseAccordionItem lItem in this._items) {
                lItem.Panel.Phase.EnabledChanged += new PhaseStatusChangedDelegate(Phase_EnabledChanged);
            }
        }

        private void RemoveHandlers(){
            if (this._phaseGroup != null) {
                // Removal works with a new delegate instance because delegates compare equal by
                // target and method.
                this._phaseGroup.Transited -= new GlobalTransitionDelegate(HandlePhaseTransit);
            }
            foreach (PhaseAccordionItem lItem in this._items) {
                lItem.Panel.Phase.EnabledChanged -= new PhaseStatusChangedDelegate(Phase_EnabledChanged);
            }
        }

        /// <summary>
        /// Copies the phase's IsEnabled onto every button whose panel holds that phase.
        /// </summary>
        void Phase_EnabledChanged(Phase pPhase) {
            foreach (PhaseAccordionItem lItem in this._items) {
                if(lItem.Panel.Phase == pPhase) {
                    lItem.Button.Enabled = pPhase.IsEnabled;
                }
            }
        }

        private void CreateAccordionContent() {
            if (this._phaseGroup != null && this._temoraryPanels != null) {
                // A mismatch throws before any control is added, so no partial content is left
                // behind.
                if (this._phaseGroup.PhaseCount != this._temoraryPanels.Count) {
                    throw new Exception("The number of phases and panels are different.");
                }

                Int32 lCounter = 0;
                IPhaseAccordionButton lButton;
                foreach (Phase lPhase in this._phaseGroup.Phases) {
                    lButton = CreateButton(lPhase);
                    lButton.Enabled = lPhase.IsEnabled;
                    lButton.Click += new EventHandler(Button_Click);

                    // The panel takes its phase before it is added, and the counter advances only
                    // after its panel goes into Controls.
                    this._temoraryPanels[lCounter].Assign(lPhase);
                    // The accordion places each panel between the buttons itself: a docked panel
                    // would cover the buttons below it.
                    this._temoraryPanels[lCounter].Dock = DockStyle.None;
                    this._items.Add(new PhaseAccordionItem(lButton, this._temoraryPanels[lCounter]));

                    Controls.Add(lButton.AsControl());
                    Controls.Add(this._temoraryPanels[lCounter++]);
                }
                // New content takes the accordion's width at once, not at its next resize.
                ResizeItems();
                // Content opens with the first phase selected, regardless of the group's current
                // phase.
                SelectItem(0);
                // Subscriptions are made last so they cover the items just added.
                SetHandlers();
            }
        }

        private void RemoveAccordionContent() {
            // Must run before _items is cleared, since RemoveHandlers walks _items to find the
            // phases.
            RemoveHandlers();
            if (this._items.Count > 0) {
                foreach (PhaseAccordionItem item in this._items) {
                    this.Controls.Remove(item.Button.AsControl());
                    // Panels are detached from Controls but not disposed, so the caller still owns
                    // them.
                    this.Controls.Remove(item.Panel);
                }
                this._items.Clear();
            }
        }

        private void ResetAndChangeAccordionContent() {
            RemoveHandlers();
            foreach (PhasePanel lPanel in this.Panels) {
                // Each panel is reset before it receives a phase from the new group.
                lPanel.Reset();
            }
            this.ChangeAccordionContent();
            SetHandlers();
        }

        private void ChangeAccordionContent() {
            if (this._phaseGroup != null && this._temoraryPanels != null) {
                Int32 lCounter = 0;
                foreach (Phase lPhase in this._phaseGroup.Phases) {
                    this._temoraryPanels[lCounter].Assign(lPhase);
                    // Updates only the button's Phase; its text and enabled state stay as they
                    // were first created.
                    this._items[lCounter++].Button.Phase = lPhase;
                }
            }
        }

        /// <summary>
        /// Creates a button dependent on phase and returns it.
        /// </summary>
        /// <param name="phase">A phase used by the button.</param>
        /// <returns>Accordion's choice button.</returns>
        protected virtual IPhaseAccordionButton CreateButton(Phase phase) {
            // Subclasses may override this to supply another IPhaseAccordionButton; the base
            // version labels the button with phase.ToString().
            IPhaseAccordionButton lButton = new PhaseAccordionButton();
            lButton.Phase = phase;
            lButton.Text = phase.ToString();

            return lButton;
        }

        protected virtual void HandlePhaseTransit(GlobalTransitionContext context) {
            // Throws ArgumentException if the target phase has no button in this accordion.
            SelectItem(context.To);
        }

        /// <summary>
        /// Selects an item with a specified index and deselects otherwise. When an item is selected its panel becomes visible.
        /// </summary>
        /// <param name="index">Index of selected item.</param>
        protected void SelectItem(int index) {
            // A negative index, such as SelectedIndex with no selection, leaves the layout
            // untouched.
            if (index < 0) return;
            
            using (new SuspendDrawingRegion(this)){
                foreach (PhaseAccordionItem lItem in _items) {
                    lItem.Button.Selected = false;
                    lItem.Panel.Hide();
                }

                Int32 lCounter = 0;
                // Example with three 25px buttons, ButtonOffset 2, PanelOffset 3, Height 200,
                // FixedSingle and index 1: button 0 sits at y 0 and button 1 at y 27.
                for (int i = 0; i <= index; i++) {
                    this._items[i].Button.Location = new Point(0, lCounter);
                    lCounter += _items[i].Button.Height + _buttonOffset;
                }

                // Continuing the example, the bottom edge is 198, so button 2 sits at y 173.
                lCounter = this.Height - this._borderDecrementValue;
                for (int i = _items.Count - 1; i > index; i--) {
                    this._items[i].Button.Location = new Point(0, lCounter - _items[i].Button.Height);
                    lCounter -= _items[i].Button.Height + _buttonOffset;
                }

                // For the last item the panel extends to the inner bottom edge; otherwise it stops
                // at the next button's top, 173 in the example.
                Int32 lBottom = (index == _items.Count - 1) ? this.Size.Height - _borderDecrementValue : this._items[index + 1].Button.Bounds.Top;

                this._items[index].Button.Selected = true;
                this._items[index].Panel.Location = new Point(0, this._items[index].Button.Bounds.Bottom + this._panelOffset);
                // In the example the panel starts at 52 + 3 = 55 and is 173 - 52 - 3 = 118 high;
                // its width stays as ResizeItems set it.
                this._items[index].Panel.Size = new Size(this._items[index].Panel.Size.Width, lBottom - this._items[index].Button.Bounds.Bottom - this._panelOffset);
                this._items[index].Panel.Show();
                // Passing true repaints the child buttons and panels as well as the accordion.
                this.Invalidate(true);
            }
        }

        public void SelectItem(Phase phase) {
            for (Int32 lIndex = 0; lIndex < this._items.Count; lIndex++) {
                // Searches by comparing each button's Phase with ==, and stops at the first match.
                if (this._items[lIndex].Button.Phase == phase) {
                    SelectItem(lIndex);
                    return;
                }
            }
            throw new ArgumentException(String.Format("Invalid phase ({0}).", phase));
        }
        #endregion

        #region Embedded Classes

        /// <summary>
        /// Represents an item in accordion pane, holds buttons and panels.
        /// </summary>
        protected class PhaseAccordionItem {
            #region Fields

            /// <summary>
            /// Pairs one button with the panel shown beneath it; the list index is the phase's
            /// position in the group.
            /// </summary>
            private IPhaseAccordionButton _button;
            private PhasePanel _panel;

            #endregion

            #region Properties

            public IPhaseAccordionButton Button {
                get {
                    return this._button;
                }
                set {
                    this._button = value;
                }
            }

            public PhasePanel Panel {
                get {
                    return this._panel;
                }
                set {
                    this._panel = value;
                }
            }

            #endregion

            #region Constructor

            public PhaseAccordionItem(IPhaseAccordionButton button, PhasePanel content) {
                this._button = button;
                this._panel = content;
            }

            #endregion
        }
 
        #endregion

        #region Delegates
        public delegate void TransitRequestHandler(Phase target);
        /// <summary>
        /// Raised before the transit command executes, while CurrentPhase is still the old phase.
        /// </summary>
        public event TransitRequestHandler TransitRequested;
        #endregion

        #region Designer Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        /// <summary>
        /// Wires the Resize and StyleChanged handlers that keep widths, the border inset and
        /// positions current.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // PhaseAccordion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Accordion";
            this.Resize += new System.EventHandler(this.PhaseAccordion_Resize);
            this.StyleChanged += new System.EventHandler(this.PhaseAccordion_StyleChanged);
            this.ResumeLayout(false);

        }
    }
}
