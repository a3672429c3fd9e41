/*
 * Top-level container that holds constructions in a dictionary keyed by LocalId.
 * DRAVATROStructureTraverser starts its walk here and visits the constructions in the dictionary's
 * enumeration order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace RennoTix
{
    [DataContractAttribute]
    public class DRAVATROProject : DRAVATROAttributableObject
    {
        private string m_Name;
        private string m_Address;
        /// <summary>
        /// The key is the construction's LocalId at the time it was added, and later changes to
        /// LocalId do not rekey the entry.
        /// </summary>
        [DataMemberAttribute]
        private Dictionary<string,DRAVATROConstruction> m_Constructions;

        public DRAVATROProject()
        {
            m_Name = "";
            m_Address = "";
            m_Constructions = new Dictionary<string, DRAVATROConstruction>();
        }

        [DataMemberAttribute]
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        [DataMemberAttribute]
        public string Address
        {
            get
            {
                return m_Address;
            }
            set
            {
                m_Address = value;
            }
        }

        /// <summary>
        /// Unlike DRAVATROConstruction's Add methods, this throws ArgumentException on a duplicate
        /// LocalId. It also leaves Parent unset, so a top-level construction's GlobalId is its
        /// LocalId alone.
        /// </summary>
        public void AddConstruction(DRAVATROConstruction construction)
        {
            m_Constructions.Add(construction.LocalId, construction);
        }

        public int CountConstructions() {
            return m_Constructions.Count;
        }

        /// <summary>
        /// An unknown id throws KeyNotFoundException.
        /// </summary>
        public DRAVATROConstruction GetConstructionAt(string localId) {
            return m_Constructions[localId];
        }

        /// <summary>
        /// Index order is the dictionary's enumeration order. An out-of-range index throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public DRAVATROConstruction GetConstructionAt(int index) {
            return m_Constructions.ElementAt(index).Value;
        }

    }
}
