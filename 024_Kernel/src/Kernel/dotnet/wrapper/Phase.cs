/*
 * Reads a native phase item's identifier and texts for the context system. Each getter checks for
 * a null pointer first. A Phase built from null, or read after Release, therefore yields 0 or
 * empty strings instead of dereferencing the pointer.
 */
using Kernel.dotnet.context;
using Kernel.dotnet.wrapper;
using System;
using System.Text;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 222, DefaultLabel = "Phase")]
    public partial class Phase : PhaseItemNative
    {
        public unsafe Phase(H_PhaseItem* t) : base(t)
        {
        }

        private double? _totalPriceExclTaxes;

        [ContextProperty(TranslateID = 129, DefaultLabel = "ID")]
        public int ID
        {
            get
            {
                unsafe
                {
                    // Release in PhaseItemNative nulls the pointer, so this branch returns 0
                    // afterwards.
                    if (pointer == null)
                    {
                        return 0;
                    }
                    return WN_PhaseItem.GetID(pointer);
                }
            }
        }

        [ContextProperty(TranslateID = 14, DefaultLabel = "Number")]
        public String Number
        {
            get
            {
                unsafe
                {
                    if (pointer == null)
                    {
                        return "";
                    }
                    // The native text is copied into a new managed string on each read; no value
                    // is cached.
                    return new string(WN_CString.GetString(WN_PhaseItem.GetNumber(pointer)));
                }
            }
        }

        [ContextProperty(TranslateID = 43, DefaultLabel = "Description")]
        public String Description
        {
            get
            {
                unsafe
                {
                    if (pointer == null)
                    {
                        return "";
                    }
                    return new String(WN_CString.GetString(WN_PhaseItem.GetDesignation(pointer)));
                }
            }
        }

        [ContextProperty(TranslateID = 85, DefaultLabel = "Remark")]
        public String Remark
        {
            get
            {
                unsafe
                {
                    if (pointer == null)
                    {
                        return "";
                    }
                    return new String(WN_CString.GetString(WN_PhaseItem.GetRemark(pointer)));
                }
            }
        }
    }
}
