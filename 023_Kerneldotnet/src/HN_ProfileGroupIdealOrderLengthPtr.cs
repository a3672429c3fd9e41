using System;
using System.Collections.Generic;

namespace Kernel.dotnet
{
    /// <summary>
    /// Ideal order length settings of a profile group, reached through a length part.
    /// </summary>
    public class HN_ProfileGroupIdealOrderLengthPtr : ProfileGroupIdealOrderHandle
    {
        public unsafe HN_ProfileGroupIdealOrderLengthPtr(IntPtr t) : base((H_ProfileGroupIdealOrderLength*)t.ToPointer())
        {
        }

        /// <summary>
        /// A new native copy of the settings (920 bytes), released by the caller.
        /// </summary>
        public unsafe HN_ProfileGroupIdealOrderLengthPtr Clone()
        {
            H_ProfileGroupIdealOrderLength* copy = (H_ProfileGroupIdealOrderLength*)Module1.@new(920ul);
            Module1.IdealOrderLength_Copy(copy, pointer);
            return new HN_ProfileGroupIdealOrderLengthPtr((IntPtr)copy);
        }

        /// <summary>Takes every value of the other settings.</summary>
        public unsafe void SetFrom(HN_ProfileGroupIdealOrderLengthPtr other)
        {
            Module1.IdealOrderLength_Copy(pointer, other.ToPointer());
        }

        /// <summary>True when every value equals the other settings'.</summary>
        public unsafe bool IsEqualTo(HN_ProfileGroupIdealOrderLengthPtr other)
        {
            return Module1.IdealOrderLength_Equals(pointer, other.ToPointer());
        }

        /// <summary>The profiles (length parts) of the group, each with its own settings or none.</summary>
        public unsafe List<HN_LengthPartPtr> GetArticleList()
        {
            List<HN_LengthPartPtr> profiles = new List<HN_LengthPartPtr>();
            foreach (IntPtr part in Module1.IdealOrderLength_Profiles(pointer))
                profiles.Add(new HN_LengthPartPtr((H_LengthPart*)part.ToPointer()));
            return profiles;
        }

        /// <summary>Computes the minor quantity surcharges again from the limits and the prices.</summary>
        public unsafe void UpdateaMinorQuantitySurcharge()
        {
            Module1.IdealOrderLength_UpdateMinorQuantitySurcharge(pointer);
        }

        /// <summary>Opens the kernel's editor of the list of lengths the optimisation tries.</summary>
        public unsafe void ShowDlgInt32List()
        {
            Module1.IdealOrderLength_EditLengthList(pointer);
        }

        /// <summary>The optimisation tries the list of lengths instead of the search range.</summary>
        public unsafe bool UseList
        {
            get { return Module1.IdealOrderLength_Get(pointer, "UseList") != 0; }
            set { Module1.IdealOrderLength_Set(pointer, "UseList", value ? 1 : 0); }
        }

        /// <summary>Bars of several lengths may be ordered.</summary>
        public unsafe bool OptiMultiLength
        {
            get { return Module1.IdealOrderLength_Get(pointer, "OptiMultiLength") != 0; }
            set { Module1.IdealOrderLength_Set(pointer, "OptiMultiLength", value ? 1 : 0); }
        }

        /// <summary>The shortest bar that can be ordered (mm).</summary>
        public unsafe int MinimumOrderLength
        {
            get { return (int)Module1.IdealOrderLength_Get(pointer, "MinimumOrderLength"); }
            set { Module1.IdealOrderLength_Set(pointer, "MinimumOrderLength", value); }
        }

        /// <summary>The longest bar that can be ordered (mm).</summary>
        public unsafe int MaximumOrderLength
        {
            get { return (int)Module1.IdealOrderLength_Get(pointer, "MaximumOrderLength"); }
            set { Module1.IdealOrderLength_Set(pointer, "MaximumOrderLength", value); }
        }

        /// <summary>The name of the currency of the surcharges.</summary>
        public unsafe string CurrencyName
        {
            get { return new string(Module1.IdealOrderLength_GetText(pointer, "Currency")); }
            set { Module1.IdealOrderLength_SetText(pointer, "Currency", value); }
        }
    }
}
