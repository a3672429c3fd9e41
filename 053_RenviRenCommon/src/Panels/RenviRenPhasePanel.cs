/*
 * Base panel for one workflow phase: content sits in an auto-scrolling background panel, with a
 * disabled vertical scroll bar docked on the right. The constructor stores the content application
 * and, if one is given, hooks the localization methods to its language-change event. Subclasses
 * override the empty virtual hooks. Commands run through the application's command stack.
 */
using System;
using System.Windows.Forms;
using Welnevan.AppFwExt.Workflow;
using Welnevan.Commands;
using Welnevan.UIControls;
using DevComponents.DotNetBar;

namespace RenviRen.Common.Panels
{
	public partial class RenviRenPhasePanel : PhasePanel
    {
        
        #region Private Members

        protected ContentApplication _contentApp;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Protected Members

        protected bool _showVScrollBar = true;
        /// <summary>
        /// Needs a non-null content application, which the parameterless constructor does not
        /// supply.
        /// </summary>
        protected CommandStack CommandStack { get { return _contentApp.CommandStack; } }

        #endregion

        #region Public Members

        public bool ShowVScrollBar
        {
            get { return _showVScrollBar;}
            set
            {
                _showVScrollBar = value;
                // Setting false removes the bar at once. Setting true does not add it back; that
                // waits for the next resize, when ShowVerticalScrollBar runs.
                if (!_showVScrollBar)
                    Controls.Remove(vScrollBar1);
            }
        }

        #endregion

        #region Constructors

        public RenviRenPhasePanel()
            : this(null)
        {
        }

        public RenviRenPhasePanel(ContentApplication contentApp)
		{
            this.InitializeComponent();
            bgPanel.AutoScroll = true;
            vScrollBar1.Enabled = false;

            _contentApp = contentApp;
            // A null application, as from the parameterless constructor, skips both
            // language-change subscriptions, so the localization hooks never run from that event.
            if (_contentApp == null) return;

            // LocalizeControls is subscribed before LocalizeToolTips, so on a language change the
            // controls are localized before the tooltips.
            _contentApp.CurrentLanguageChanged += LocalizeControls;
            _contentApp.CurrentLanguageChanged += LocalizeToolTips;            
        }

        #endregion

        #region Public methods

        public virtual void OnCommandExecUnexec(CommandStack.StateChangeTrigger trigger, Command[] commands)
        {
        }

        #endregion

        #region Protected methods
        
        protected override void OnPhaseEntered(LocalTransitionContext pTransitionContext)
        {
            base.OnPhaseEntered(pTransitionContext);

            //Remove any Status Messages written in previous Phases:
            _contentApp.ClearStatusMessage();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Resizing can show or hide the background panel's own scroll bar, so the docked bar
            // is checked again each time.
            ShowVerticalScrollBar();
        }

        protected void ShowVerticalScrollBar()
        {
            if (!ShowVScrollBar) return;

            // When the background panel shows its own vertical scroll bar, the disabled bar is
            // taken out so only one appears. Otherwise it is added back, and the Contains check
            // stops it from being added twice.
            if (bgPanel.VerticalScroll.Visible)
            {
                Controls.Remove(vScrollBar1);
                return;
            }

            if (!Controls.Contains(vScrollBar1))
                Controls.Add(vScrollBar1);               
        }

        #endregion

        #region Abstract methods

        protected virtual void LocalizeControls()
        {
        }

        protected virtual void LocalizeToolTips()
        {
        }

        public virtual void BeforeImageExport()
        {
        }

        public virtual void AfterImageExport()
        {
        }

        /// <summary>
        /// Executes a command on the command stack
        /// </summary>
        /// <param name="command"></param>
        protected void ExecuteCommandWithWaitCursor(Command command)
        {
            // Hands the command straight to the content application's command stack.
            CommandStack.Execute(command);
        }

        #endregion

        #region Virtual methods

        /// <summary>
        /// Do any special cleanup work before invoking Quit
        /// </summary>
        public virtual void OnClosingApplication()
        {
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {            
            // Components are disposed only on an explicit Dispose; the base cleanup runs in both
            // cases.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion
        
    }
}
