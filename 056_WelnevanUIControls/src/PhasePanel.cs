using System;
using System.Linq;
using System.Windows.Forms;
using Welnevan.AppFwExt;
using Welnevan.AppFwExt.Workflow;

namespace Welnevan.UIControls
{
    /// <summary>
    /// A panel with knowledge of an Application Framework Phase instance.
    /// Can be used as base class for implementing sets of panels (you need to design the panels of course)
    /// that need to be managed inside a (floating) content host in order to provide a "docked sets of panels" view.
    /// Derived classes can use 
    ///     OnAssigned() 
    /// as a save way to set up anything that depends on an assigned phase.
    /// </summary>
    public partial class PhasePanel : UserControl
    {
        /// <summary>
        /// The phase that is assigned to this panel
        /// </summary>
        public Phase Phase { get; private set; }
        /// <summary>
        /// True if this panel has been assigned a phase
        /// </summary>
        public bool IsAssigned { get { return Phase != null; } }

        public PhasePanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Assigns a phase to this panel
        /// </summary>
        /// <param name="phase"></param>
        /// <exception cref="System.Exception">If the Panel already has an assigned Phase</exception>
        public virtual void Assign(Phase phase)
        {
            // A panel serves at most one phase, so call Reset before assigning another. The check
            // runs before anything changes, so a throw leaves the current assignment in place.
            if (this.IsAssigned) throw new Exception("This PhasePanel instance already has an assigned phase!");
            this.Phase = phase;
            // phase must not be null, because it is stored and then dereferenced here.
            Phase.Entered += new LocalTransitionDelegate(Phase_Entered);
            Phase.Left += new LocalTransitionDelegate(Phase_Left);
            // Runs after both handlers are attached, so overrides can rely on Phase being set and
            // on getting later transitions.
            OnAssigned();
        }

        /// <summary>
        /// Removes all references to the assigned phase. This is usually only 
        /// neccessary when removing from a content host manually.
        /// </summary>
        public virtual void Reset()
        {
            // Calling Reset on an unassigned panel does nothing.
            if (!IsAssigned) return;
            // Detaching stops further callbacks and drops the phase's reference to this panel
            // through its handlers. Derived classes are not notified.
            Phase.Entered -= Phase_Entered;
            Phase.Left -= Phase_Left;
            this.Phase = null;
        }

        private void Phase_Entered(LocalTransitionContext pTransitionContext)
        {
            // Moves inside the same phase are filtered out, so only a real entry reaches the
            // override.
            if(!pTransitionContext.IsInternalTransition) OnPhaseEntered(pTransitionContext);
        }
        private void Phase_Left(LocalTransitionContext pTransitionContext)
        {
            if(!pTransitionContext.IsInternalTransition) OnPhaseLeft(pTransitionContext);
        }
        /// <summary>
        /// Allows customized actions to happen when the phase is entered - but not
        /// if an internal transition happens in that phase.
        /// </summary>
        /// <param name="pTransitionContext">Context object with Information about the transition</param>
        protected virtual void OnPhaseEntered(LocalTransitionContext pTransitionContext)
        {
        }
        /// <summary>
        /// Allows customized actions to happen when the phase is left - but not
        /// if an internal transition happens in that phase.
        /// </summary>
        /// <param name="pTransitionContext">Context object with Information about the transition</param>
        protected virtual void OnPhaseLeft(LocalTransitionContext pTransitionContext)
        {
        }
        /// <summary>
        /// Allows customized action to happen right after a phase was successfully assigned to this panel.
        /// Deriving classes can safely assume that the phase exists and configure itself here.
        /// </summary>
        protected virtual void OnAssigned()
        {

        }
    }
}
