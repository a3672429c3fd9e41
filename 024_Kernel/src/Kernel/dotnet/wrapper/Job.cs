/*
 * Wraps one native job and exposes its data as read-only properties for the context system, each
 * getter handing the stored pointer to NativeWrapper. Addresses, the need, the U value flag and
 * the LCA transport list are fetched on first read and kept in fields, while texts, numbers,
 * prices and totals are read again from native memory on every access. The four party addresses go
 * through updateAddressVariable, which prefers an address found by database id and otherwise
 * builds one from the job's own address pointer, recording which path was taken. ReleaseComponents
 * drops the cached wrappers and, when _cleanEPD is set, also frees the native job.
 */
using Kernel.dotnet;
using Kernel.dotnet.contract;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;

namespace Kernel.dotnet.wrapper
{
    [ContextClass(TranslateID = 181, DefaultLabel = "Job")]
    public partial class Job : IEntryPoint
    {
        /// <summary>
        /// Native job that every getter reads from; it starts at zero, is set by a constructor, and
        /// is reset to zero by ReleaseComponents after freeHJob runs.
        /// </summary>
        private unsafe H_Job* pointer = (H_Job*)0;

        /// <summary>
        /// When true, ReleaseComponents frees the native job through freeHJob and zeroes pointer;
        /// when false the native job is left untouched.
        /// </summary>
        private bool _cleanEPD = false;
        /// <summary>
        /// Cached party addresses; null means not fetched yet, so the matching getter, or its
        /// Is...LocalStored twin, fetches on the next read.
        /// </summary>
        private Address _customerAddress = null;
        private Address _jobAddress = null;
        private Address _buildingOwnerAddress = null;
        private Address _architectAddress = null;
        /// <summary>
        /// Each flag pairs with the address field of the same party: true when
        /// updateAddressVariable found the address by id, false when it built it from the job's
        /// address pointer. A flag is only meaningful once its address has been fetched, and
        /// ReleaseComponents releases only the addresses whose flag is true.
        /// </summary>
        private bool _isCustomerAddressStored = false;
        private bool _isJobAddressStored = false;
        private bool _isBuildingOwnerAddressStored = false;
        private bool _isArchitectAddressStored = false;
        /// <summary>
        /// Responsible and salesman addresses are resolved by id only, with no local fallback, so
        /// they can stay null after a read.
        /// </summary>
        private Address _responsibleAddress = null;
        private Address _salesmanAddress = null;
        private Need _need = null;
        private EPD _epd = null;
        /// <summary>
        /// Nullable so that null means the native flag has not been read yet.
        /// </summary>
        private bool? _isUValueActivated = null;
        private bool? _isMultiVAT = null;
        /// <summary>
        /// Cached lists; when non-null, ReleaseComponents releases job items, cost suppliers and
        /// calculation coefficients one entry at a time and then sets the field to null.
        /// </summary>
        private List<JobItem> _jobItems = null;
        private List<LCATransport> _lcaTransports = null;
        private List<CalculationCoefficient> _calculationCoefficients = null;
        private List<CostSupplier> _costSuppliers = null;
        private List<Variable> _defaultSettings = null;
        private PartList _partList = null;
        private WindLoadResults _windLoadResults = null;
        private WindLoadResults _windLoadSettings = null;
        private StaticConfiguration _staticConfiguration = null;
        private GlassConfiguration _glassConfiguration = null;

        [ContextProperty(TranslateID = 43, DefaultLabel = "Description")]
        public unsafe string Description
        {
            get
            {
                // The text comes from getCodeJob, is trimmed natively and turned into a new
                // managed string on each read, with no caching.
                return new string(NativeWrapper.trimString(NativeWrapper.getCodeJob(this.pointer)));
            }
        }

        [ContextProperty(TranslateID = 183, DefaultLabel = "Customer address")]
        public unsafe Address CustomerAddress
        {
            get
            {
                // On the first read both the address id and the local address pointer are fetched,
                // and updateAddressVariable decides which one becomes the cached Address; the
                // local pointer is fetched even when the id lookup succeeds.
                if (_customerAddress == null)
                {
                    H_Address* localAddress = NativeWrapper.getCustomerAddress(this.pointer);
                    this.updateAddressVariable((NativeDbId*)NativeWrapper.getCustomerAddressId(this.pointer), ref _customerAddress, ref _isCustomerAddressStored, localAddress);
                }

                return _customerAddress;
            }
        }

        [ContextProperty(TranslateID = 184, DefaultLabel = "Job address")]
        public unsafe Address JobAddress
        {
            get
            {
                if (_jobAddress == null)
                {
                    H_Address* localAddress = NativeWrapper.getJobAddress(this.pointer);
                    this.updateAddressVariable((NativeDbId*)NativeWrapper.getJobAddressId(this.pointer), ref _jobAddress, ref _isJobAddressStored, localAddress);
                }

                return _jobAddress;
            }
        }

        /// <summary>
        /// Building owner address
        /// </summary>
        [ContextProperty(TranslateID = 185, DefaultLabel = "Building owner address")]
        public unsafe Address BuildingOwnerAddress
        {
            get
            {
                if (_buildingOwnerAddress == null)
                {
                    H_Address* localAddress = NativeWrapper.getBuildingOwnerAddress(this.pointer);
                    this.updateAddressVariable((NativeDbId*)NativeWrapper.getBuildingOwnerAddressId(this.pointer), ref _buildingOwnerAddress, ref _isBuildingOwnerAddressStored, localAddress);
                }

                return _buildingOwnerAddress;
            }
        }

        /// <summary>
        /// Architect address
        /// </summary>
        [ContextProperty(TranslateID = 186, DefaultLabel = "Architect address")]
        public unsafe Address ArchitectAddress
        {
            get
            {
                if (_architectAddress == null)
                {
                    H_Address* localAddress = NativeWrapper.getArchitectAddress(this.pointer);
                    this.updateAddressVariable((NativeDbId*)NativeWrapper.getArchitectAddressId(this.pointer), ref _architectAddress, ref _isArchitectAddressStored, localAddress);
                }

                return _architectAddress;
            }
        }

        [ContextProperty(TranslateID = 187, DefaultLabel = "Is Customer address stored?")]
        public unsafe bool IsCustomerAddressLocalStored
        {
            // Marks the bool return as a one-byte value for interop marshalling.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Runs the same lazy load as CustomerAddress so the flag is set before it is
                // returned; reading this property first therefore also fills the cached address.
                // True means the address came from GetAddressByID.
                if (_customerAddress == null)
                {
                    H_Address* localAddress = NativeWrapper.getCustomerAddress(this.pointer);
                    this.updateAddressVariable((NativeDbId*)NativeWrapper.getCustomerAddressId(this.pointer), ref _customerAddress, ref _isCustomerAddressStored, localAddress);
                }
                return _isCustomerAddressStored;
            }
        }

        [ContextProperty(TranslateID = 188, DefaultLabel = "Is Job address stored?")]
        public unsafe bool IsJobAddressLocalStored
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Same lazy load as JobAddress, so the flag is valid even if JobAddress was never
                // read.
                if (_jobAddress == null)
                {
                    H_Address* localAddress = NativeWrapper.getJobAddress(this.pointer);
                    this.updateAddressVariable((NativeDbId*)NativeWrapper.getJobAddressId(this.pointer), ref _jobAddress, ref _isJobAddressStored, localAddress);
                }
                return _isJobAddressStored;
            }
        }

        [ContextProperty(TranslateID = 189, DefaultLabel = "Is Building Owner address stored?")]
        public unsafe bool IsBuildingOwnerAddressLocalStored
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Same lazy load as BuildingOwnerAddress before the flag is returned.
                if (_buildingOwnerAddress == null)
                {
                    H_Address* localAddress = NativeWrapper.getBuildingOwnerAddress(this.pointer);
                    this.updateAddressVariable((NativeDbId*)NativeWrapper.getBuildingOwnerAddressId(this.pointer), ref _buildingOwnerAddress, ref _isBuildingOwnerAddressStored, localAddress);
                }
                return _isBuildingOwnerAddressStored;
            }
        }

        [ContextProperty(TranslateID = 190, DefaultLabel = "Is Architect address stored?")]
        public unsafe bool IsArchitectAddressLocalStored
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Same lazy load as ArchitectAddress before the flag is returned.
                if (_architectAddress == null)
                {
                    H_Address* localAddress = NativeWrapper.getArchitectAddress(this.pointer);
                    this.updateAddressVariable((NativeDbId*)NativeWrapper.getArchitectAddressId(this.pointer), ref _architectAddress, ref _isArchitectAddressStored, localAddress);
                }
                return _isArchitectAddressStored;
            }
        }

        /// <summary>
        /// Responsible address
        /// </summary>
        [ContextProperty(TranslateID = 191, DefaultLabel = "Responsible address")]
        public unsafe Address ResponsibleAddress
        {
            get
            {
                // If GetAddressByID returns null the field stays null, and every later read
                // repeats the lookup.
                if (_responsibleAddress == null)
                {
                    _responsibleAddress = Address.GetAddressByID((NativeDbId*)NativeWrapper.getResponsibleAddressId(this.pointer));
                }
                return _responsibleAddress;
            }
        }

        [ContextProperty(TranslateID = 192, DefaultLabel = "Salesman address")]
        public unsafe Address SalesmanAddress
        {
            get
            {
                if (_salesmanAddress == null)
                {
                    // Same id-only lookup as ResponsibleAddress; a null result is retried on the
                    // next read.
                    _salesmanAddress = Address.GetAddressByID((NativeDbId*)NativeWrapper.getSalesmanAddressId(this.pointer));
                }
                return _salesmanAddress;
            }
        }

        [ContextProperty(TranslateID = 197, DefaultLabel = "Custom date name")]
        public unsafe string CustomDateName
        {
            get
            {
                return new string(NativeWrapper.trimString(NativeWrapper.getCustomDateName(this.pointer)));
            }
        }

        [ContextProperty(TranslateID = 0, DefaultLabel = "Job Number")]
        public unsafe int JobNumber
        {
            get
            {
                // Read straight from native memory on each access, not cached.
                return NativeWrapper.getJobNumber(this.pointer);
            }
        }

        [ContextProperty(TranslateID = 83, DefaultLabel = "Is U Value activated?")]
        public unsafe bool IsUValueActivated
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // The first read converts the native result, any nonzero value meaning true, and
                // caches it; later reads return the cached value even if the native flag changes.
                if (_isUValueActivated == null)
                    _isUValueActivated = (NativeWrapper.isUValueActivated(this.pointer) == 0 ? false : true);
                return _isUValueActivated.Value;
            }
        }

        [ContextProperty(TranslateID = 201, DefaultLabel = "Total price (excl. taxes)")]
        public unsafe double TotalPriceExclTaxes
        {
            get
            {
                // Both totals pass through Utils.round, whereas AdjustmentAmount and Discount
                // below are returned exactly as the native side gives them.
                return Utils.round(NativeWrapper.getTotalPriceExclTaxes(this.pointer));
            }
        }

        [ContextProperty(TranslateID = 202, DefaultLabel = "Total price (incl. taxes)")]
        public unsafe double TotalPriceInclTaxes
        {
            get
            {
                return Utils.round(NativeWrapper.getTotalPriceInclTaxes(this.pointer));
            }
        }

        [ContextProperty(TranslateID = 203, DefaultLabel = "Adjustment amount")]
        public unsafe double AdjustmentAmount
        {
            get
            {
                return NativeWrapper.getAdjustmentAmount(this.pointer);
            }
        }

        [ContextProperty(TranslateID = 113, DefaultLabel = "Discount")]
        public unsafe double Discount
        {
            get
            {
                return NativeWrapper.getDiscount(this.pointer);
            }
        }

        [ContextProperty(TranslateID = 204, DefaultLabel = "Is discount spread?")]
        public unsafe bool IsDiscountSpread
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Fetches the job's cost block with getCosts and reads its spread flag from there;
                // nonzero maps to true, and the value is not cached.
                return (NativeWrapper.isDiscountSpread(NativeWrapper.getCosts(this.pointer)) == 0 ? false : true);
            }
        }

        [ContextProperty(TranslateID = 120, DefaultLabel = "Discount (%)")]
        public double DiscountPercent
        {
            get
            {
                // Looks up, on cost supplier index 0, the cost whose name equals the literal given
                // here; with no suppliers or no such cost the result is 0.
                return getCostValue(0, "0r");
            }
        }

        [ContextProperty(TranslateID = 206, DefaultLabel = "Total Area")]
        public unsafe double TotalArea
        {
            get
            {
                // Read fresh on each access, as are UValueAverage and OptimizationBatchNumber
                // below.
                return NativeWrapper.getTotalAreaJob(this.pointer);
            }
        }
       
        [ContextProperty(TranslateID = 207, DefaultLabel = "U Value Average (W/m²K)")]
        public unsafe double UValueAverage
        {
            get
            {
                return NativeWrapper.getUGlobalAverage(this.pointer);
            }
        }

        [ContextProperty(TranslateID = 208, DefaultLabel = "Optimization Batch Number")]
        public unsafe int OptimizationBatchNumber
        {
            get
            {
                return NativeWrapper.getOptimisationBatchNumber(this.pointer);
            }
        }

        [ContextProperty(TranslateID = 118, DefaultLabel = "Need")]
        public unsafe Need Need
        {
            get
            {
                // Wraps the native need pointer once; later reads return the same Need object.
                if (_need == null)
                    _need = new Need(NativeWrapper.getNeed(this.pointer));
                return _need;
            }
        }
       
        [ContextProperty(TranslateID = 209, DefaultLabel = "LCA Transports")]
        public unsafe List<LCATransport> LCATransports
        {
            get
            {
                // Built once: the list starts empty and getNextLCATransport is called on the job's
                // transport collection until it returns a null pointer, each non-null result being
                // wrapped and appended. The loop relies on successive calls yielding successive
                // entries. An empty collection gives an empty list, never null, so the list is not
                // rebuilt on later reads.
                if (_lcaTransports == null)
                {
                    _lcaTransports = new List<LCATransport>();
                    H_LCATransport* lcaTransport = NativeWrapper.getNextLCATransport(NativeWrapper.getLCATransports(this.pointer));
                    if (lcaTransport != (H_LCATransport*)0)
                        do
                        {
                            _lcaTransports.Add(new LCATransport(lcaTransport));
                            lcaTransport = NativeWrapper.getNextLCATransport(NativeWrapper.getLCATransports(this.pointer));
                        } while (lcaTransport != (H_LCATransport*)0);
                }
                return _lcaTransports;
            }
        }

        /// <summary>
        /// Get remarks
        /// </summary>
        [ContextProperty(TranslateID = 211, DefaultLabel = "Remarks")]
        public unsafe string Remarks
        {
            get
            {
                // Remarks and the three letter texts below are each trimmed natively and read
                // fresh on every access.
                return new string(NativeWrapper.trimString(NativeWrapper.getRemarks(this.pointer)));
            }
        }

        /// <summary>
        /// Get Accompanying Letter
        /// </summary>
        [ContextProperty(TranslateID = 212, DefaultLabel = "Accompanying letter")]
        public unsafe string AccompanyingLetter
        {
            get
            {
                return new string(NativeWrapper.trimString(NativeWrapper.getAccompanyingLetter(this.pointer)));
            }
        }

        /// <summary>
        /// Get Remark before offer
        /// </summary>
        [ContextProperty(TranslateID = 213, DefaultLabel = "Remark before offer")]
        public unsafe string RemarkBeforeOffer
        {
            get
            {
                return new string(NativeWrapper.trimString(NativeWrapper.getRemarkBeforeOffer(this.pointer)));
            }
        }

        /// <summary>
        /// Get Remark after offer
        /// </summary>
        [ContextProperty(TranslateID = 214, DefaultLabel = "Remark after offer")]
        public unsafe string RemarkAfterOffer
        {
            get
            {
                return new string(NativeWrapper.trimString(NativeWrapper.getRemarkAfterOffer(this.pointer)));
            }
        }

        /// <summary>
        /// Both constructors only set pointer; every cache field starts empty and fills on the
        /// first read of its property.
        /// </summary>
        public unsafe Job(HN_JobPtr job)
        {
            // Only the raw native pointer is kept, not the handle.
            pointer = job.ToPointer();
        }

        public unsafe Job(H_Job* job)
        {
            pointer = job;
        }

        public virtual unsafe void ReleaseComponents()
        {
            // Only addresses found by id, with their flag true, are released and cleared; an
            // address built from the local pointer keeps its reference and is not released here.
            if (this._customerAddress != null && this._isCustomerAddressStored)
            {
                _customerAddress.Release();
                _customerAddress = null;
            }

            if (this._jobAddress != null && this._isJobAddressStored)
            {
                _jobAddress.Release();
                _jobAddress = null;
            }

            if (this._buildingOwnerAddress != null && this._isBuildingOwnerAddressStored)
            {
                _buildingOwnerAddress.Release();
                _buildingOwnerAddress = null;
            }

            if (this._architectAddress != null && this._isArchitectAddressStored)
            {
                _architectAddress.Release();
                _architectAddress = null;
            }

            // Salesman and responsible addresses are released whenever cached, because they only
            // ever come from GetAddressByID.
            if (this._salesmanAddress != null)
            {
                _salesmanAddress.Release();
                _salesmanAddress = null;
            }

            if (this._responsibleAddress != null)
            {
                _responsibleAddress.Release();
                _responsibleAddress = null;
            }

            // Each cached job item releases its own components before the list reference is
            // dropped.
            if (this._jobItems != null)
            {
                foreach (JobItem j in this._jobItems)
                    j.ReleaseComponents();
                this._jobItems = null;
            }

            if (this._partList != null)
            {
                this._partList.Release();
                this._partList = null;
            }

            // The native job is freed here, before the cost suppliers, wind load objects and
            // calculation coefficients below are released.
            if (_cleanEPD)
            {
                NativeWrapper.freeHJob(this.pointer);
                this.pointer = (H_Job*)0;
            }

            if (this._costSuppliers != null)
            {
                foreach (CostSupplier j in this._costSuppliers)
                    j.ReleaseComponents();
                this._costSuppliers = null;
            }

            if (this._windLoadResults != null)
            {
                this._windLoadResults.Release();
                this._windLoadResults = null;
            }

            if (this._windLoadSettings != null)
            {
                this._windLoadSettings.Release();
                this._windLoadSettings = null;
            }

            if (this._calculationCoefficients != null)
            {
                foreach (CalculationCoefficient j in this._calculationCoefficients)
                    j.ReleaseComponents();
                this._calculationCoefficients = null;
            }
        }

        /// <summary>
        /// Tries GetAddressByID first; a non-null result sets isStored to true and is kept. A null
        /// result sets isStored to false and a new Address wraps localAddress instead. Both values
        /// are written back through ref, so the caller's fields change. Example: for an id with no
        /// database match, isStored becomes false and address becomes new Address(localAddress).
        /// </summary>
        private unsafe void updateAddressVariable(NativeDbId* id, ref Address address, ref bool isStored, H_Address* localAddress)
        {
            address = Address.GetAddressByID(id);
            isStored = (address != null);
            if (!isStored)
            {
                address = new Address(localAddress);
            }
        }

        /// <summary>
        /// Get the value of a specific cost stored in the job.
        /// Return 0 when no cost
        /// </summary>
        private double getCostValue(int supplierIndex, string name)
        {
            // Only a supplier index below Count is searched; with no suppliers the result is 0.
            if (CostSuppliers.Count > 0 && supplierIndex < CostSuppliers.Count)
            {
                // Returns the value of the first cost whose Name equals name by plain string
                // equality; later costs with the same name are never reached.
                foreach (Cost cost in CostSuppliers[supplierIndex].Costs)
                {
                    if (cost.Name == name)
                    {
                        return cost.Value;
                    }
                }
            }
            // Also the result when the supplier exists but has no cost with that name.
            return 0;
        }
    }
}
