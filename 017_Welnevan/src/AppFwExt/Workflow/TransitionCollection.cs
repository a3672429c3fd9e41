/*
 * Stores per-edge data for one phase group's transition graph, keyed by an unordered pair of
 * phases. Reading an edge through the indexer creates and stores an empty Transition on a miss,
 * while ContainsTransition only checks.
 */
using System;
using System.Collections.Generic;
using Welnevan.Serialization.Attributes;

namespace Welnevan.AppFwExt.Workflow {
    /// <summary>
    /// Ez alapból a PhaseGroup része, de a serializálási kód miatt különálló osztály
    /// </summary>
    public class TransitionCollection {
        [Ref("PhaseGroup")]
        private PhaseGroup mPhaseGroup;

        [Child("Transitions")]
        private Dictionary<Key, Transition> mTransitions = new Dictionary<Key, Transition>();

        public TransitionCollection() { }

        public TransitionCollection(PhaseGroup pPhaseGroup) {
            mPhaseGroup = pPhaseGroup;
        }

        /// <summary>
        /// The lookup itself adds an entry, so reading [a, b] once makes ContainsTransition(a, b)
        /// true afterwards.
        /// </summary>
        public Transition this[Phase pPhase1, Phase pPhase2] {
            get {
                Transition result;
                var key = new Key(pPhase1, pPhase2);
                if (!mTransitions.TryGetValue(key, out result)) {
                    result = new Transition();
                    mTransitions[key] = result;
                }
                return result;
            }
        }

        public bool ContainsTransition(Phase pPhase1, Phase pPhase2) {
            return mTransitions.ContainsKey(new Key(pPhase1, pPhase2));
        }

        private struct Key : IEquatable<Key> {
            private Phase mPhase1;
            private Phase mPhase2;

            public Key(Phase phase1, Phase phase2) {
                mPhase1 = phase1;
                mPhase2 = phase2;
            }

            /// <summary>
            /// The key ignores order: (a, b) equals (b, a), and the summed hash codes match for
            /// both orders, as Dictionary needs. Dictionary's default comparer uses this IEquatable
            /// implementation.
            /// </summary>
            public bool Equals(Key other) {
                return (mPhase1 == other.mPhase1 && mPhase2 == other.mPhase2)
                    || (mPhase1 == other.mPhase2 && mPhase2 == other.mPhase1);
            }

            public override int GetHashCode() {
                return mPhase1.GetHashCode() + mPhase2.GetHashCode();
            }
        }
    }
}
