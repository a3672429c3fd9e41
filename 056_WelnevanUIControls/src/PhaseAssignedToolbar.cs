/*
 * A user control that binds to one workflow phase at a time. Assign subscribes to the phase's
 * Entered and Left events and then calls OnAssigned, so derived classes already see the phase
 * there. Only transitions not flagged internal reach the virtual OnPhaseEnter and OnPhaseLeave
 * hooks. Reset unsubscribes and clears the phase, allowing a later Assign.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Welnevan.AppFwExt.Workflow;

namespace Welnevan.UIControls {
    public partial class PhaseAssignedToolbar : UserControl {
        public bool IsAssigned { get { return mPhase != null; } }

        private Phase mPhase = null;

        public PhaseAssignedToolbar() {
            InitializeComponent();
        }

        public Phase Phase { get { return mPhase; } }

        public void Assign(Phase pPhase) {
            // A second Assign throws rather than replacing the phase, so Reset must run first.
            if (this.IsAssigned) throw new Exception("This PhaseAssignedToolbar instance already has an assigned phase!");
            mPhase = pPhase;
            mPhase.Entered += mPhase_Enter;
            mPhase.Left += mPhase_Leave;
            OnAssigned();
        }

        /// <summary>
        /// Removes all references to the assigned phase. This is usually only 
        /// neccessary when removing from a content host manually.
        /// </summary>
        public virtual void Reset() {
            // Calling Reset on an unassigned toolbar does nothing, so repeated calls are harmless.
            if (!IsAssigned) return;
            mPhase.Entered -= mPhase_Enter;
            mPhase.Left -= mPhase_Leave;
            mPhase = null;
        }

        private void mPhase_Enter(LocalTransitionContext pTransitionContext) {
            if (!pTransitionContext.IsInternalTransition) OnPhaseEnter(pTransitionContext);
        }
        private void mPhase_Leave(LocalTransitionContext pTransitionContext) {
            if (!pTransitionContext.IsInternalTransition) OnPhaseLeave(pTransitionContext);
        }
        protected virtual void OnPhaseEnter(TransitionContext pTransitionContext) {
        }
        protected virtual void OnPhaseLeave(TransitionContext pTransitionContext) {
        }
        protected virtual void OnAssigned() {
        }
    }
}
