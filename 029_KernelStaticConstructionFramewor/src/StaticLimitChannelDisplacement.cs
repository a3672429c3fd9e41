/*
 * Stores deflection limits keyed by an integer limit id, each holding an absolute and a relative
 * value, and streams them to native code one record at a time. Add expands a flag combination into
 * one entry per recognised flag, unless the custom-beam flag is set, in which case the whole value
 * becomes the key. Relative records travel under the id plus 1000000000, and
 * AddFromH_LimitChannelDisplacement strips that offset on the way in. To read out, IndexReset
 * takes a snapshot of the entries, after which each NextItem call returns, for each entry in turn,
 * first its absolute record and then its relative record, and returns null once all are done.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Kernel.StaticConstruction.FrameworkHelper
{
    /// <summary>
    /// Holds both limit kinds for one id; an id that was only given one kind keeps the default zero
    /// for the other.
    /// </summary>
    class LimitChannelDisplacement
    {
        public double AbsLimit = 0.0;
        public int RelLimit = 0;
    }

    public class StaticLimitChannelDisplacement
    {
        readonly Dictionary<int, LimitChannelDisplacement> m_LimitChannelDisplacements = new Dictionary<int, LimitChannelDisplacement>();

        /// <summary>
        /// Set to false by the first AddSingle and never set back to true.
        /// </summary>
        bool m_isEmpty;
        /// <summary>
        /// Read cursor for NextItem: a positive value n means the absolute record of the n-th
        /// snapshot entry (1-based) is next, and a negative value -n means that entry's absolute
        /// record was sent and its relative record is next.
        /// </summary>
        int m_index;
        /// <summary>
        /// Snapshot built by IndexReset, so entries added afterwards are not streamed until
        /// IndexReset runs again.
        /// </summary>
        List<Tuple<int, LimitChannelDisplacement>> m_ListReadBuf;

        public StaticLimitChannelDisplacement() 
        {
            m_index = 1;
            m_isEmpty = true;
        }
        /// <summary>
        /// Casts the raw integer to the flag enum, so it is expanded exactly as the enum overload
        /// would be.
        /// </summary>
        public void Add(int limitType, double absLimit, int relLimit)
        {
            AddMultiple((LimitChannelDisplacementType)limitType, absLimit, relLimit);
        }

        public void Add(LimitChannelDisplacementType limitType, double absLimit, int relLimit)
        {
            AddMultiple(limitType, absLimit, relLimit);
        }

        /// <summary>
        /// Merges a native record: for an id that is already stored, only the field matching the
        /// record's kind is overwritten; for an unknown id, a new entry is created with both values
        /// read from the record.
        /// </summary>
        public unsafe void AddFromH_LimitChannelDisplacement(H_LimitChannelDisplacement* h_limit)
        {
            LimitChannelDisplacement _limit = null;
            int type = H_LimitChannelDisplacement.GetLimitId(h_limit);
            // Undoes the relative-id offset, e.g. 1000000002 becomes 2, so both records of one
            // limit land on the same key.
            if (type > 1000000000)
                type -= 1000000000;
            if (m_LimitChannelDisplacements.TryGetValue(type, out _limit))
            {
                H_LimitChannelDisplacementType eType = H_LimitChannelDisplacement.GetLimitType(h_limit);
                if (eType == H_LimitChannelDisplacementType.ABSOLUTE_LIMIT)
                    _limit.AbsLimit = H_LimitChannelDisplacement.GetAbsLimit(h_limit);
                else if (eType == H_LimitChannelDisplacementType.RELATIVE_LIMIT)
                    _limit.RelLimit = H_LimitChannelDisplacement.GetRelLimit(h_limit);
            }
            else
            {
                int _relLimit = H_LimitChannelDisplacement.GetRelLimit(h_limit);
                double _absLimit = H_LimitChannelDisplacement.GetAbsLimit(h_limit);
                // A new entry uses the id with any offset already removed.
                int _limitType = type;
                // This goes through AddMultiple, so the id is expanded like a flag set, unless the
                // custom-beam flag is set.
                AddMultiple((LimitChannelDisplacementType)_limitType, _absLimit, _relLimit);
            }
        }
        /// <summary>
        /// Returns -1.0 when no entry exists for the key, which callers can tell apart from a
        /// stored zero.
        /// </summary>
        public double GetAbsLimit(LimitChannelDisplacementType limitType)
        {
            LimitChannelDisplacement _limit = null;
            if (m_LimitChannelDisplacements.TryGetValue((int)limitType, out _limit))
                return _limit.AbsLimit;
            else
                return -1.0;
        }
        public int GetRelLimit(LimitChannelDisplacementType limitType)
        {
            LimitChannelDisplacement _limit = null;
            if (m_LimitChannelDisplacements.TryGetValue((int)limitType, out _limit))
                return _limit.RelLimit;
            else
                return -1;
        }

        /// <summary>
        /// Inverse of GetAbsoluteId, e.g. 5 becomes 1000000005, the form NextItem uses for relative
        /// records.
        /// </summary>
        public int GetRelativeId(int absoluteId)
        {
            return absoluteId + 1000000000;
        }

        public int GetAbsoluteId(int relativeId)
        {
            return relativeId - 1000000000;
        }
        /// <summary>
        /// Returns -1 when the id is unknown, 0 when its absolute limit is exactly 0.0, and
        /// otherwise the id itself.
        /// </summary>
        public int VerifyAbsoluteId(int absoluteId)
        {
            LimitChannelDisplacement _limit = null;
            if (!m_LimitChannelDisplacements.TryGetValue(absoluteId, out _limit))
                return -1;
            else if (_limit.AbsLimit == 0.0)
                return 0;
            else
                return absoluteId;
        }

        /// <summary>
        /// Must be called before NextItem, which returns null while no snapshot exists; it also
        /// restarts the cursor at the first entry.
        /// </summary>
        public void IndexReset()
        {
            m_index = 1;
            m_ListReadBuf = new List<Tuple<int, LimitChannelDisplacement>>();
            foreach (KeyValuePair<int, LimitChannelDisplacement> entry in m_LimitChannelDisplacements)
            {
                m_ListReadBuf.Add(new Tuple<int, LimitChannelDisplacement>(entry.Key, entry.Value));
            }
        }

        /// <summary>
        /// Trace with two entries: cursor 1 gives the absolute record of entry 1 and becomes -1,
        /// then gives the relative record with id + 1000000000 and becomes 2, then the absolute
        /// record of entry 2 and becomes -2, then its relative record and becomes 3, after which 3
        /// exceeds Count and null is returned. Each returned record is a fresh 32-byte native
        /// allocation that this method does not free.
        /// </summary>
        public unsafe H_LimitChannelDisplacement* NextItem()
        {
            List<Tuple<int, LimitChannelDisplacement>> _list = m_ListReadBuf;
            if (_list == null)
                return (H_LimitChannelDisplacement*)0;

            int index = m_index;
            if (index < 0)
            {
                int nextIndex = -index;
                m_index = nextIndex;
                Tuple<int, LimitChannelDisplacement> ch = _list[nextIndex - 1];
                // If Initialize throws, the block is released here and the exception is passed on,
                // so nothing leaks on that path.
                H_LimitChannelDisplacement* p = (H_LimitChannelDisplacement*)NativeMemory.New(32ul);
                H_LimitChannelDisplacement* h_limit;
                try
                {
                    if (p == null)
                        h_limit = (H_LimitChannelDisplacement*)0;
                    else
                        h_limit = H_LimitChannelDisplacement.Initialize(p, H_LimitChannelDisplacementType.RELATIVE_LIMIT);
                }
                catch
                {
                    NativeMemory.Delete((void*)p, 32ul);
                    throw;
                }
                H_LimitChannelDisplacement.SetLimitId(h_limit, ch.Item1 + 1000000000);
                H_LimitChannelDisplacement.SetRelLimit(h_limit, ch.Item2.RelLimit);
                m_index = m_index + 1;
                return h_limit;
            }
            if (index <= _list.Count)
            {
                Tuple<int, LimitChannelDisplacement> ch = m_ListReadBuf[index - 1];
                H_LimitChannelDisplacement* p = (H_LimitChannelDisplacement*)NativeMemory.New(32ul);
                H_LimitChannelDisplacement* h_limit;
                try
                {
                    if (p == null)
                        h_limit = (H_LimitChannelDisplacement*)0;
                    else
                        h_limit = H_LimitChannelDisplacement.Initialize(p, H_LimitChannelDisplacementType.ABSOLUTE_LIMIT);
                }
                catch
                {
                    NativeMemory.Delete((void*)p, 32ul);
                    throw;
                }
                H_LimitChannelDisplacement.SetLimitId(h_limit, ch.Item1);
                H_LimitChannelDisplacement.SetAbsLimit(h_limit, ch.Item2.AbsLimit);
                // Negating the cursor marks that the relative record of this same entry is still
                // pending.
                m_index = -m_index;
                return h_limit;
            }
            return null;
        }

        public unsafe bool IsEmpty()
        {
            return m_isEmpty;
        }

        /// <summary>
        /// Replaces any entry already stored under the key, so the last value written for a key
        /// wins.
        /// </summary>
        private void AddSingle(int limitType, double absLimit, int relLimit)
        {
            if (m_LimitChannelDisplacements.ContainsKey(limitType))
            {
                m_LimitChannelDisplacements.Remove(limitType);
            }
            LimitChannelDisplacement _limit = new LimitChannelDisplacement();
            _limit.AbsLimit = absLimit;
            _limit.RelLimit = relLimit;
            m_LimitChannelDisplacements.Add(limitType, _limit);
            m_isEmpty = false;
        }

        /// <summary>
        /// Example: a value with both the Mullion and Rafter flags set writes two entries, keys 2
        /// and 16, with the same two limits. The custom-beam check runs first, so such a value is
        /// stored once under its full integer and is never split.
        /// </summary>
        private void AddMultiple(LimitChannelDisplacementType limitType, double absLimit, int relLimit)
        {
            if ((limitType & LimitChannelDisplacementType.CustomLimitForBeam) != 0)
            {
                AddSingle((int)limitType, absLimit, relLimit);
                return;
            }

            if ((limitType & LimitChannelDisplacementType.None) != 0)
            {
                AddSingle(1, absLimit, relLimit);
            }
            if ((limitType & LimitChannelDisplacementType.Mullion) != 0)
            {
                AddSingle(2, absLimit, relLimit);
            }
            if ((limitType & LimitChannelDisplacementType.TransomVertical) != 0)
            {
                AddSingle(4, absLimit, relLimit);
            }
            if ((limitType & LimitChannelDisplacementType.TransomHorizontal) != 0)
            {
                AddSingle(8, absLimit, relLimit);
            }
            if ((limitType & LimitChannelDisplacementType.Rafter) != 0)
            {
                AddSingle(16, absLimit, relLimit);
            }
            if ((limitType & LimitChannelDisplacementType.Facade) != 0)
            {
                AddSingle(32, absLimit, relLimit);
            }
            if ((limitType & LimitChannelDisplacementType.Roof) != 0)
            {
                AddSingle(64, absLimit, relLimit);
            }
            if ((limitType & LimitChannelDisplacementType.Eave) != 0)
            {
                AddSingle(128, absLimit, relLimit);
            }
            if ((limitType & LimitChannelDisplacementType.RoofTransomVertical) != 0)
            {
                AddSingle(256, absLimit, relLimit);
            }
            if ((limitType & LimitChannelDisplacementType.RoofTransomHorizontal) != 0)
            {
                AddSingle(512, absLimit, relLimit);
            }
            if ((limitType & LimitChannelDisplacementType.FacadeTransomVertical) != 0)
            {
                AddSingle(1024, absLimit, relLimit);
            }
            if ((limitType & LimitChannelDisplacementType.FacadeTransomHorizontal) != 0)
            {
                AddSingle(2048, absLimit, relLimit);
            }
            if ((limitType & LimitChannelDisplacementType.EaveTransomVertical) != 0)
            {
                AddSingle(4096, absLimit, relLimit);
            }
            if ((limitType & LimitChannelDisplacementType.EaveTransomHorizontal) != 0)
            {
                AddSingle(8192, absLimit, relLimit);
            }
        }
    }
    /// <summary>
    /// Reads section extreme values straight through a native handle on every call, without
    /// caching; the handle is stored as given and is never freed here.
    /// </summary>
    public class StaticSectionMinMaxValues
    {
        private unsafe H_StaticSectionMinMaxValues* m_HStaticSectionMinMaxValues;

        public unsafe StaticSectionMinMaxValues(H_StaticSectionMinMaxValues* MinMaxValues)
        {
            this.m_HStaticSectionMinMaxValues = MinMaxValues;
        }

        public unsafe int GetID()
        {
            return H_StaticSectionMinMaxValues.GetID(this.m_HStaticSectionMinMaxValues);
        }

        public unsafe int GetLimitId()
        {
            return H_StaticSectionMinMaxValues.GetLimitId(this.m_HStaticSectionMinMaxValues);
        }

        public unsafe double GetMaxIX()
        {
            return H_StaticSectionMinMaxValues.GetMaxIX(this.m_HStaticSectionMinMaxValues);
        }

        public unsafe double GetMaxIY()
        {
            return H_StaticSectionMinMaxValues.GetMaxIY(this.m_HStaticSectionMinMaxValues);
        }

        public unsafe double GetMaxWX()
        {
            return H_StaticSectionMinMaxValues.GetMaxWX(this.m_HStaticSectionMinMaxValues);
        }

        public unsafe double GetMaxWY()
        {
            return H_StaticSectionMinMaxValues.GetMaxWY(this.m_HStaticSectionMinMaxValues);
        }
    }
}
