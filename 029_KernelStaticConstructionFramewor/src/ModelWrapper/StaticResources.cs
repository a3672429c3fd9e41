/*
 * Keeps five managed lists of profile data in step with five lists reached through one native
 * handle, and copies between the two sides. The constructor creates the empty lists, stores the
 * handle and then calls FromNative, so the lists are already filled when any getter runs. ToNative
 * writes the managed lists back through the same five handle accessors, in the same order. The
 * getters hand out the live list objects, so edits a caller makes to them are what a later
 * ToNative call writes to the native side.
 */
using System.Collections.Generic;
using Kernel.StaticConstruction.FrameworkHelper;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    public partial class StaticResources
    {
        private List<StaticResourcesProfileData> _rafters;
        private List<StaticResourcesProfileData> _mullions;
        private List<StaticResourcesProfileData> _transomsFasade;
        private List<StaticResourcesProfileData> _transomsRoof;
        private List<StaticResourcesProfileData> _purlins;

        /// <summary>
        /// Native handle that every FromNative and ToNative call reads its five lists through; it
        /// is stored as given and is not freed by this class.
        /// </summary>
        internal unsafe H_StaticResources* hStaticResources;

        /// <summary>
        /// Replaces nothing by itself: each list is handed to the copy helper together with the
        /// matching native list, so the result depends on how that helper treats entries already in
        /// the managed list.
        /// </summary>
        public unsafe void FromNative()
        {
            FromNativeListToManage(H_StaticResources.GetRafters(this.hStaticResources), this._rafters);
            FromNativeListToManage(H_StaticResources.GetMullions(this.hStaticResources), this._mullions);
            FromNativeListToManage(H_StaticResources.GetTransomsFasade(this.hStaticResources), this._transomsFasade);
            FromNativeListToManage(H_StaticResources.GetTransomsRoof(this.hStaticResources), this._transomsRoof);
            FromNativeListToManage(H_StaticResources.GetPurlins(this.hStaticResources), this._purlins);
        }
        /// <summary>
        /// Copies in the opposite direction from FromNative, managed list first, so changes made
        /// through the getters reach the native data only after this is called.
        /// </summary>
        public unsafe void ToNative()
        {
            FromManageListToNative(this._rafters, H_StaticResources.GetRafters(this.hStaticResources));
            FromManageListToNative(this._mullions, H_StaticResources.GetMullions(this.hStaticResources));
            FromManageListToNative(this._transomsFasade, H_StaticResources.GetTransomsFasade(this.hStaticResources));
            FromManageListToNative(this._transomsRoof, H_StaticResources.GetTransomsRoof(this.hStaticResources));
            FromManageListToNative(this._purlins, H_StaticResources.GetPurlins(this.hStaticResources));
        }

        public unsafe StaticResources(H_StaticResources* hStaticResources)
        {
            // The lists must exist before FromNative runs at the end, because it copies into these
            // instances rather than creating new ones.
            this._rafters = new List<StaticResourcesProfileData>();
            this._mullions = new List<StaticResourcesProfileData>();
            this._transomsFasade = new List<StaticResourcesProfileData>();
            this._transomsRoof = new List<StaticResourcesProfileData>();
            this._purlins = new List<StaticResourcesProfileData>();
            // The handle must be stored before FromNative, which reads every list through it.
            this.hStaticResources = hStaticResources;
            this.FromNative();
        }
        /// <summary>
        /// Returns the field itself, not a copy, so adding or removing items changes what ToNative
        /// later writes.
        /// </summary>
        public List<StaticResourcesProfileData> GetRafters()
        {
            return this._rafters;
        }
        public List<StaticResourcesProfileData> GetMullions()
        {
            return this._mullions;
        }
        public List<StaticResourcesProfileData> GetTransomsFasade()
        {
            return this._transomsFasade;
        }

        public List<StaticResourcesProfileData> GetTransomsRoof()
        {
            return this._transomsRoof;
        }
        public List<StaticResourcesProfileData> GetPurlins()
        {
            return this._purlins;
        }
    }
}
