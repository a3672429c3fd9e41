/*
 * Holds an ordered list of phases and tracks which one is current. It moves through the states
 * Uninitialized, Initialized, Running, Suspended and, after loading, Deserialized. Initialization
 * parks the group on Idle and keeps the initial phase as the goback phase. Starting swaps the
 * goback phase in as current, while suspending and deserializing swap the current phase back out.
 * Transition subcommands call BeginTransiting and EndTransiting around leaving and entering
 * phases, and nested groups hanging off phases are initialized recursively.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Welnevan.DebugUtils;
using Welnevan.Serialization.Attributes;
using Welnevan.Serialization;

namespace Welnevan.AppFwExt.Workflow {
    public abstract class PhaseGroup : SerializationCallbackAdapter {
        #region members

        [Child("Phases")]
        private List<Phase> mPhases;

        #endregion

        /// <summary>
        /// Fázisátmenetek gráfjának élei
        /// </summary>
        public TransitionCollection Transitions { get; private set; }

        /// <summary>
        /// Az éppen aktuális fázis.
        /// Nincs beállítva addig, amíg nem hívódik meg az InitializeOnNeed() metódus.
        /// </summary>
        [Ref]
        public Phase CurrentPhase { get; private set; }

        public PhaseGroupState State { get; internal set; }

        [Ref]
        public Phase ParentPhase { get; internal set; }

        /// <summary>
        /// Akkor van beállítva, ha éppen suspended állapotban volt a PhaseGroup.
        /// Ilyenkor nincs CurrentPhase, de a Start() ezt beállítja.
        /// </summary>
        [Ref]
        internal Phase GobackPhase { get; private set; }

        /// <summary>
        /// Kezdő fázist adja meg.
        /// Alapból az első fázis, de származtatásban megváltoztatható.
        /// </summary>
        protected internal virtual Phase InitialPhase {
            // Enumerable.First throws on an empty list, so initializing a group that has no phases
            // fails here.
            get { return mPhases.First(); }
        }

        /// <summary>
        /// Igaz, ha éppen átmenetben vagyunk
        /// </summary>
        [Skip]
        public bool IsTransiting { get; private set; }

        public PhaseGroup () {
            ParentPhase = null;
            mPhases = new List<Phase>();
            Transitions = new TransitionCollection(this);
            State = PhaseGroupState.Uninitialized;
        }

        #region Events

        public event GlobalTransitionDelegate Transiting;

        public event GlobalTransitionDelegate Transited;

        #endregion

        #region Phases

        public IEnumerable<Phase> Phases { get { return mPhases; } }

        public int PhaseCount { get { return mPhases.Count; } }

        #endregion

        #region Public Interface

        public void Start() {
            InitializeOnNeed();
            new StartPhaseGroupCommand(this, false).Execute();
        }

        public void Suspend() {
            new SuspendPhaseGroupCommand(this).Execute();
        }

        #endregion

        #region Internal Interface

        internal void InitializeOnNeed() {
            // The state check makes this idempotent. It also keeps the recursion from resetting
            // groups that are already running, suspended or deserialized.
            if (State == PhaseGroupState.Uninitialized) {
                CurrentPhase = Phase.Idle;
                GobackPhase = InitialPhase;

                foreach (Phase phase in mPhases) {
                    foreach (PhaseGroup pgroup in phase.SubPhaseGroups) {
                        pgroup.InitializeOnNeed();
                    }
                }

                State = PhaseGroupState.Initialized;
            }
        }

        /// <summary>
        /// Megkeresi ennek a PhaseGroupnak a pFrom-tól pTo-ig tartó fázisait, beleértve a végpontokat is.
        /// Ha nem hátrafelé halad, akkor szabályosan egymás után. Ha hátrafelé halad, akkor a fordított sorrendüek
        /// Ez a meghívás csak az egymásutániságot írja le, tényleges hierarchiáját (tehát olyat, hogy melyek a szülő-gyerek viszonyok)
        /// nem.
        /// </summary>
        internal Phase[] GetPhasesBeetween(Phase from, Phase to) {
            int fromIndex = mPhases.IndexOf(from);
            int toIndex = mPhases.IndexOf(to);

            // The length counts both endpoints; for example, indices 1 and 3 give three slots.
            Phase[] result = new Phase[System.Math.Abs(toIndex - fromIndex) + 1];

            //azonos irányba, végállomások hozzáadásával együtt
            if (toIndex >= fromIndex) {
                for (int i = fromIndex; i <= toIndex; ++i) {
                    result[i - fromIndex] = mPhases[i];
                }
            }
            //ellenkező irányba, végpontok hozzáadásával együtt
            else {
                // Trace for from index 3 to index 1: the slots fill as result[2]=p3, result[1]=p2,
                // result[0]=p1, and Array.Reverse then yields p3, p2, p1, starting at the source.
                for (int i = fromIndex; i >= toIndex; --i) {
                    result[i - toIndex] = mPhases[i];
                }
                Array.Reverse(result);
            }

            return result;
        }

        /// <summary>
        /// Regisztrálja a fázist.
        /// </summary>
        public void AddPhase(Phase pPhase) {
            // Only an uninitialized group accepts new phases; InitializeOnNeed moves it past that
            // state.
            if (State != PhaseGroupState.Uninitialized) {
                throw new Exception("Phases can be added only before calling PhaseGroup.Start()!");
            }

            if (pPhase.PhaseGroup != null) {
                throw new ArgumentException("pPhase has been already registered in an another phasegroup!");
            }

            pPhase.PhaseGroup = this;
            mPhases.Add(pPhase);
        }

        public void LegacyDeserializerAdd(Phase pPhase) {
            // Unlike AddPhase, neither the group state nor an existing PhaseGroup is checked, and
            // the phase's nested groups are initialized here.
            pPhase.PhaseGroup = this; //csak beállítom, mert deserializálásnál nem kerül rá a fázisra a fázisgrupp

            foreach (PhaseGroup pgroup in pPhase.SubPhaseGroups) {
                pgroup.InitializeOnNeed();
            }

            mPhases.Add(pPhase);
        }

        public void LegacyDeserializerInsert(int idx, Phase pPhase) {
             pPhase.PhaseGroup = this;

            foreach (PhaseGroup pgroup in pPhase.SubPhaseGroups) {
                pgroup.InitializeOnNeed();
            }

            mPhases.Insert(idx, pPhase);
        }

        public void EnableAll() {
            foreach (var phase in mPhases) {
                phase.IsEnabled = true;
            }
        }

        public void EnableAllUntil(int index) {
            // The bound is inclusive: EnableAllUntil(2) enables indices 0, 1 and 2 and leaves the
            // rest as they are.
            for (int i = 0; i <= index; ++i) {
                mPhases[i].IsEnabled = true;
            }
        }

        public void EnableAllUntil(Phase lastEnabledPhase) {
            // A phase not in the list makes IndexOf return -1, so the loop enables nothing.
            EnableAllUntil(mPhases.IndexOf(lastEnabledPhase));
        }

        public void DisableAllFrom(int index) {
            // This bound is also inclusive: DisableAllFrom(2) disables index 2 onward and leaves
            // earlier phases untouched.
            for (int i = index; i < mPhases.Count; ++i) {
                mPhases[i].IsEnabled = false;
            }
        }

        public void DisableAllFrom(Phase firstDisabledPhase) {
            DisableAllFrom(mPhases.IndexOf(firstDisabledPhase));
        }

        /// <summary>
        /// Returning all leaf phases of a PhasGroup, so phases, that don't contain phasegroups
        /// </summary>
        public IEnumerable<Phase> CurrentLeafPhases {
            get {
                // Recurses into every nested group of the current phase. A suspended nested group
                // sits on Idle, which has no nested groups, so it contributes Idle. Union removes
                // duplicates, so Idle appears once even when several nested groups are suspended.
                if (CurrentPhase.SubPhaseGroups.Any()) {
                    IEnumerable<Phase> result = Enumerable.Empty<Phase>();

                    foreach (PhaseGroup pgroup in CurrentPhase.SubPhaseGroups) {
                        result = result.Union(pgroup.CurrentLeafPhases);
                    }

                    return result;
                }
                else {
                    return Enumerable.Repeat(CurrentPhase, 1);
                }
            }
        }

        #endregion

        protected virtual void OnTransiting(GlobalTransitionContext tc) { }

        protected virtual void OnTransited(GlobalTransitionContext tc) { }

        #region Transition Helpers

        internal void BeginTransiting(GlobalTransitionContext pTransitionContext) {
            // The flag is set first so the hook and the Transiting handlers already see
            // IsTransiting as true; the hook runs before the event.
            IsTransiting = true;
            OnTransiting(pTransitionContext);
            if (Transiting != null) {
                Transiting(pTransitionContext);
            }
        }

        internal void EndTransiting(GlobalTransitionContext pTransitionContext) {
            // CurrentPhase moves before the Transited event and the hook, so both see the new
            // phase. Here the event runs before the hook, and the flag is cleared last.
            CurrentPhase = pTransitionContext.To;
            if (Transited != null) {
                Transited(pTransitionContext);
            }
            OnTransited(pTransitionContext);
            IsTransiting = false;
        }

        internal void StartImpl() {
            // After InitializeOnNeed, this takes CurrentPhase from Idle to InitialPhase.
            CurrentPhase    = GobackPhase;
            GobackPhase     = Phase.Idle;
            State = PhaseGroupState.Running;
        }

        internal void SuspendImpl() {
            // The inverse of StartImpl: the current phase is kept as the goback phase so a later
            // start resumes it.
            GobackPhase     = CurrentPhase;
            CurrentPhase    = Phase.Idle;
            State           = PhaseGroupState.Suspended;
        }

        internal override void AfterFullDeserializationInternal(DeserializationContext pContext) {
            // A loaded group comes back as if suspended: a real current phase becomes the goback
            // phase and Idle becomes current. A group saved while on Idle keeps its loaded goback
            // phase, and InitializeOnNeed leaves a Deserialized group alone.
            State = PhaseGroupState.Deserialized;

            if (CurrentPhase != Phase.Idle) {
                GobackPhase = CurrentPhase;
                CurrentPhase = Phase.Idle;
            }
        }

        #endregion
    }
}
