/*
 * Constructors for report objects built on a native EPD collection; the recycling indicator copies
 * the collection's named values into its own list.
 */
using System.Collections.Generic;

namespace Kernel.dotnet.wrapper
{
    public partial class LCARecyclingIndicator
    {
        private List<LCAValue> AllIndicators
        {
            get { return _allIndicators; }
        }

        /// <summary>
        /// Reads the named recycling indicators of the EPD collection once.
        /// </summary>
        public unsafe LCARecyclingIndicator(H_EPD_Collection* t)
            : base(t)
        {
            // The list is made before the loop, so a count of zero leaves it empty rather than
            // null; each name is copied into a managed string and paired with its value.
            _allIndicators = new List<LCAValue>();
            int count = Module1.EPD_RecyclingIndicatorCount(t);
            for (int i = 0; i < count; i++)
            {
                _allIndicators.Add(new LCAValue(new string(Module1.EPD_RecyclingIndicatorName(t, i)), Module1.EPD_RecyclingIndicatorValue(t, i)));
            }
        }
    }

    public partial class EPD
    {
        public unsafe EPD(H_EPD_Collection* t)
            : base(t)
        {
        }
    }
}
