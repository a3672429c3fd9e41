/*
 * Copies static profile data between native records and managed objects. Each direction rebuilds
 * its target list from scratch, and the native list holds one heap record per profile.
 */
using System;
using System.Collections.Generic;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    public partial class StaticResources
    {
        /// <summary>
        /// Refills the managed list with a copy of each native profile's values.
        /// </summary>
        private static unsafe void FromNativeListToManage(List<IntPtr> nativeList, List<StaticResourcesProfileData> list)
        {
            // Clearing first makes the managed list mirror the native one exactly; an empty native
            // list leaves it empty.
            list.Clear();
            foreach (IntPtr item in nativeList)
            {
                H_StaticProfileData* native = (H_StaticProfileData*)item;
                StaticResourcesProfileData data = new StaticResourcesProfileData("");
                // The designations start empty, so the new object holds only the native
                // designations; a missing native list leaves them empty.
                data.GetAllDestignations().Clear();
                List<string> designations = NativeHeap.Get<List<string>>(native, "Designations");
                if (designations != null)
                {
                    data.GetAllDestignations().AddRange(designations);
                }
                // Each value is copied one to one, and each IX_ value goes to the setter of the
                // same name.
                data.SetSection(native->Section);
                data.SetIx(native->IX);
                data.SetIy(native->IY);
                data.SetWx(native->WX);
                data.SetWy(native->WY);
                data.SetE(native->E);
                data.SetUnitWeigth(native->UnitWeigth);
                data.SetResistance(native->Resistance);
                data.SetPoisson(native->Poisson);
                data.SetMaterial(native->Material);
                data.SetIX_0_2500(native->IX_0_2500);
                data.SetIX_2500_3000(native->IX_2500_3000);
                data.SetIX_3000_4000(native->IX_3000_4000);
                data.SetIX_4000_Inf(native->IX_4000_Inf);
                list.Add(data);
            }
        }

        /// <summary>
        /// Replaces the native profiles with the managed list's values.
        /// </summary>
        private static unsafe void FromManageListToNative(List<StaticResourcesProfileData> list, List<IntPtr> nativeList)
        {
            // Every old record is freed before the list is cleared, so the list afterwards holds
            // only the records made below.
            foreach (IntPtr item in nativeList)
            {
                NativeHeap.Free((void*)item);
            }
            nativeList.Clear();
            foreach (StaticResourcesProfileData data in list)
            {
                H_StaticProfileData* native = NativeHeap.New<H_StaticProfileData>();
                // A fresh copy of the designations is stored, so later changes to the managed list
                // do not reach the native record.
                NativeHeap.Set(native, "Designations", new List<string>(data.GetAllDestignations()));
                native->Section = data.GetSection();
                native->IX = data.GetIx();
                native->IY = data.GetIy();
                native->WX = data.GetWx();
                native->WY = data.GetWy();
                native->E = data.GetE();
                native->UnitWeigth = data.GetUnitWeigth();
                native->Resistance = data.GetResistance();
                native->Poisson = data.GetPoisson();
                native->Material = data.GetMaterial();
                native->IX_0_2500 = data.GetIX_0_2500();
                native->IX_2500_3000 = data.GetIX_2500_3000();
                native->IX_3000_4000 = data.GetIX_3000_4000();
                native->IX_4000_Inf = data.GetIX_4000_Inf();
                // Example: three managed profiles leave exactly three new records, in the same
                // order.
                nativeList.Add((IntPtr)native);
            }
        }
    }
}
