/*
 * Base for one step of a workflow that a phase group moves through. It offers overridable enter
 * and leave hooks plus Entered, Left and EnabledChanged events. The owning group sets PhaseGroup
 * when the phase is added, and a phase may own nested groups that are started when it is entered.
 * The enabled flag and the nested groups are serialized. The shared Idle instance stands for no
 * active phase and is the only special phase defined here.
 */
using System.Collections.Generic;
using Welnevan.DebugUtils;
using Welnevan.Serialization.Attributes;
using Welnevan.Serialization;

namespace Welnevan.AppFwExt.Workflow {
    public abstract class Phase : SerializationCallbackAdapter {
        [Child("IsEnabled")]
        private bool mIsEnabled = false;

        [Skip]
        private bool mFirstEnterAfterDeserialization = false;

        /// <summary>
        /// Kerül beállításra automatikusan, amikor a phasegroup registerálja a fázist.
        /// </summary>
        [Ref]
        public PhaseGroup PhaseGroup { get; internal set; }

        public event PhaseStatusChangedDelegate EnabledChanged;

        #region Speciális phasek

        public bool IsSpecialPhase {
            get { return _IsSpecialPhase; }
        }

        public static Phase Idle {
            get { return gIdle; }
        }

        /// <summary>
        /// There is a single static instance, so code can test for Idle by reference, as PhaseGroup
        /// does.
        /// </summary>
        private static Phase gIdle = new IdlePhase();

        #endregion

        public event LocalTransitionDelegate Entered;
        public event LocalTransitionDelegate Left;
        
        /// <summary>
        /// Mivel csak az egymásutáni algoritmus miatt szükség tudni, hogy milyen fázisok vannak egymásut
        /// ugyanebben a gráfban, de alatta a fázis hierarchiában. Ezeket hadd tároljam.
        /// </summary>
        [Child("SubPhaseGroups")]
        private List<PhaseGroup> mSubPhaseGroups = new List<PhaseGroup>();

        public Phase () { }

        public IEnumerable<PhaseGroup> SubPhaseGroups { get { return mSubPhaseGroups; } }

        public bool IsEnabled {
            get { return mIsEnabled; }

            internal set {
                // EnabledChanged fires only on an actual change; assigning the current value does
                // nothing.
                if (mIsEnabled != value) {
                    mIsEnabled = value;
                    if (EnabledChanged != null) {
                        EnabledChanged(this);
                    }
                }
            }
        }

        /// <summary>
        /// Links both ways: the group lands in this phase's list and its ParentPhase points back
        /// here.
        /// </summary>
        protected void RegisterSubPhaseGroup(PhaseGroup pSubPhasegrup) { mSubPhaseGroups.Add(pSubPhasegrup);
            pSubPhasegrup.ParentPhase = this;
        }

        protected bool FirstEnterAfterDeserialization { get { return mFirstEnterAfterDeserialization; } }

        internal virtual bool _IsSpecialPhase { get { return false; } }

        /// <summary>
        /// The enter subcommand calls these hooks: OnEntering then OnEntered on entry and on redo,
        /// and OnLeaving then OnLeft when that entry is undone.
        /// </summary>
        protected internal virtual void OnEntering(LocalTransitionContext tc)  { }

        protected internal virtual void OnEntered(LocalTransitionContext tc)   { }

        protected internal virtual void OnLeaving(LocalTransitionContext tc) { }

        protected internal virtual void OnLeft(LocalTransitionContext tc) { }

        public override string ToString() { return GetType().Name; }

        internal void InvokeEnteredEvent(LocalTransitionContext pTransitionContext) {
            if (Entered != null) {
                Entered(pTransitionContext);
            }
        }

        internal void InvokeLeftEvent(LocalTransitionContext pTransitionContext) {
            if (Left != null) {
                Left(pTransitionContext);
            }
        }

        #region Speciális fázisok

        #region IdlePhase

        private class IdlePhase : Phase {
            internal override bool _IsSpecialPhase {
                get  { return true; }
            }
        }

        #endregion

        #endregion

    }
}
