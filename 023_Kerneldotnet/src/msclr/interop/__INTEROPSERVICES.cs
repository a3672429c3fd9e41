/*
 * Wraps native kernel objects, held as raw pointers, in managed classes and reads or changes their
 * data through Module1 calls. Each …Base class keeps the pointer given to its constructor, returns
 * it from ToPointer and compares wrappers by address. Most Release methods run a Module1 function
 * on the object, then Module1.delete, then null the pointer. The HN_ and H_ subclasses copy native
 * text into new managed strings and copy managed strings into unmanaged memory for the length of a
 * call. Plain managed holders for job info, transport names and SMTP settings sit beside them,
 * along with a marshal_context that disposes what its clean-up list holds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    // This class is used in order to provide the marshal_context with a simple context 'chain-of-
    // responsibility'.
    internal class context_node_base
    {
        // Fields

        public static bool _Needs_Context = true;
    }

    /// <summary>
    /// Collects objects in _clean_up_list so that one Dispose call can dispose all of them
    /// together; objects that do not implement IDisposable can be added but are never touched.
    /// </summary>
    internal class marshal_context : IDisposable
    {
        // Fields

        internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

        // Methods

        public marshal_context()
        {
        }

        /// <summary>
        /// Walks the list in insertion order and disposes only the items that implement
        /// IDisposable; any other item is skipped without error.
        /// </summary>
        private void CleanUp()
        {
            foreach (object item in this._clean_up_list) {
                IDisposable disposable = item as IDisposable;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
        }

        /// <summary>
        /// With false it does nothing, so items in the list are reached only through the public
        /// Dispose.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing) {
                this.CleanUp();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // SuppressFinalize follows the clean-up so the runtime does not also finalize this
            // object.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Has no members; an instance carries no data.
        /// </summary>
        public class CleanUpToken
        {
            public CleanUpToken()
            {
            }
        }
    }

    /// <summary>
    /// Frees the native buffer at _ptr through Module1.flj. It inherits the static _Needs_Context
    /// flag, which starts as true and is shared by every instance.
    /// </summary>
    internal unsafe class NativeResource : context_node_base, IDisposable
    {
        // Fields

        private sbyte* _ptr;

        // Methods

        private void FreeBuffer()
        {
            Module1.flj((void*)this._ptr);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches end in Module1.flj on _ptr, because the false branch goes through
            // FreeBuffer, so either kind of call releases the same buffer.
            if (disposing) {
                Module1.flj((void*)this._ptr);
            } else {
                this.FreeBuffer();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}


namespace Kernel.dotnet
{
    /// <summary>
    /// Holds an H_JobItem pointer but has no Release, so this wrapper never frees the item it
    /// points to.
    /// </summary>
    public unsafe class JobItemPtrBase
    {
        // Methods

        public JobItemPtrBase(H_JobItem* t)
        {
            this.pointer = t;
        }

        public virtual H_JobItem* ToPointer()
        {
            return this.pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool PointersAreEquals(JobItemPtrBase another)
        {
            // Compares addresses, so two separate wrappers around the same native item are equal.
            // A null argument throws NullReferenceException at another.ToPointer().
            return this.pointer == another.ToPointer();
        }

        // Fields

        protected H_JobItem* pointer;
    }

    /// <summary>
    /// Wraps an H_ExcelCellStyle pointer. Release frees it, and the wrapper is left holding null.
    /// </summary>
    public unsafe class ExcelCellStyleBase
    {
        // Methods

        public virtual H_ExcelCellStyle* ToPointer()
        {
            return this.pointer;
        }

        public virtual void Release()
        {
            // The null check turns a second Release into a no-op, since the first call nulls the
            // pointer.
            if (this.pointer != null) {
                // fpr runs on the object before Module1.delete frees its memory; in the reverse
                // order fpr would receive freed memory.
                Module1.fpr(this.pointer);
                Module1.delete((void*)this.pointer, 280ul);
            }
            this.pointer = null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool PointersAreEquals(ExcelCellStyleBase another)
        {
            return this.pointer == another.ToPointer();
        }

        public ExcelCellStyleBase(H_ExcelCellStyle* t)
        {
            this.pointer = t;
        }

        // Fields
        protected H_ExcelCellStyle* pointer;
    }

    /// <summary>
    /// Wraps an H_ExcelHeaderEntry pointer and follows the same Release order as the other
    /// wrappers: fps first, then delete, then null.
    /// </summary>
    public unsafe class ExcelHeaderEntryBase
    {
        // Methods

        public virtual H_ExcelHeaderEntry* ToPointer()
        {
            return this.pointer;
        }

        public virtual void Release()
        {
            if (this.pointer != null) {
                Module1.fps(this.pointer);
                // 104 is the same count that CreateEntry passes to Module1.@new when it allocates
                // an entry.
                Module1.delete((void*)this.pointer, 104ul);
            }
            this.pointer = null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool PointersAreEquals(ExcelHeaderEntryBase another)
        {
            return this.pointer == another.ToPointer();
        }

        public ExcelHeaderEntryBase(H_ExcelHeaderEntry* t)
        {
            this.pointer = t;
        }

        // Fields

        protected H_ExcelHeaderEntry* pointer;
    }

    /* Sealed */

    public sealed unsafe partial class HN_ExcelHeaderEntryPtr
        : ExcelHeaderEntryBase
    {
        // Properties

        public string Description
        {
            get
            {
                // Each read copies the native text into a new managed string, so a string already
                // returned does not follow later native changes.
                return new string(Module1.fnv(Module1.fpc(this.ToPointer())));
            }
        }

        public int EntryType
        {
            get
            {
                // The native value is cast to int before it is returned.
                return (int)Module1.fpe(this.ToPointer());
            }
        }

        public int EntryDeepth
        {
            get
            {
                return Module1.fpf(this.ToPointer());
            }
        }

        public int StyleSum
        {
            get
            {
                return Module1.fpd(this.ToPointer());
            }
        }
    }

    /// <summary>
    /// Groups three cell-style wrappers under a name; nothing in this class creates or releases
    /// them.
    /// </summary>
    public class HN_ExcelEntryStyle
    {
        // Methods

        public HN_ExcelEntryStyle()
        {
        }

        // Fields

        public string name;

        public HN_ExcelCellStylePtr TextStyle;

        public HN_ExcelCellStylePtr NumberStyle;

        public HN_ExcelCellStylePtr SumStyle;
    }

    /// <summary>
    /// Wraps an H_Cost pointer. Release runs fpt and then delete, and a null pointer skips both.
    /// </summary>
    public unsafe class CostBase
    {
        // Methods

        public virtual H_Cost* ToPointer()
        {
            return this.pointer;
        }

        public virtual void Release()
        {
            if (this.pointer != null) {
                Module1.fpt(this.pointer);
                Module1.delete((void*)this.pointer, 600ul);
            }
            this.pointer = null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool PointersAreEquals(CostBase another)
        {
            return this.pointer == another.ToPointer();
        }

        public CostBase(H_Cost* t)
        {
            this.pointer = t;
        }

        // Fields

        protected H_Cost* pointer;
    }

    public unsafe partial class HN_CostPtr
        : CostBase
    {
        // Properties

        public string ID
        {
            get
            {
                // fqw reaches the cost's identifier and fqx yields the text that is copied into a
                // new managed string.
                return new string(Module1.fqx(Module1.fqw(this.ToPointer())));
            }
        }
    }

    /// <summary>
    /// Wraps an H_ExcelHeader pointer; the HN_ExcelHeaderPtr subclass below adds its properties and
    /// its entry handling.
    /// </summary>
    public unsafe class ExcelHeaderBase
    {
        // Methods

        public virtual H_ExcelHeader* ToPointer()
        {
            return this.pointer;
        }

        public virtual void Release()
        {
            if (this.pointer != null) {
                Module1.fpu(this.pointer);
                Module1.delete((void*)this.pointer, 208ul);
            }
            this.pointer = null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool PointersAreEquals(ExcelHeaderBase another)
        {
            return this.pointer == another.ToPointer();
        }

        public ExcelHeaderBase(H_ExcelHeader* t)
        {
            this.pointer = t;
        }

        // Fields

        protected H_ExcelHeader* pointer;
    }

    /* Sealed */

    public sealed unsafe partial class HN_ExcelHeaderPtr
        : ExcelHeaderBase
    {
        // Properties

        public string User
        {
            get
            {
                // Read-only. Each read returns a fresh copy of the native text.
                return new string(Module1.fnv(Module1.fpi(this.ToPointer())));
            }
        }

        public string Title
        {
            get
            {
                return new string(Module1.fnv(Module1.fph(this.ToPointer())));
            }
            set
            {
                // fixed pins the string only for this block, so StdString_Assign must copy the
                // characters before it returns. A null value gives a null pointer.
                fixed (char* text = value)
                {
                    Module1.StdString_Assign(Module1.fph(this.ToPointer()), text);
                }
            }
        }

        public bool ShowSum
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Each bool property reads and writes through two separate Module1 functions (here
                // fpk and fpj). MarshalAs U1 passes the bool as one byte.
                return Module1.fpk(this.ToPointer());
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.fpj(this.ToPointer(), value);
            }
        }

        public bool FitToWidth
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return Module1.fpm(this.ToPointer());
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.fpl(this.ToPointer(), value);
            }
        }

        public bool ByColumn
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return Module1.fpo(this.ToPointer());
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                Module1.fpn(this.ToPointer(), value);
            }
        }

        public int StyleSum
        {
            get
            {
                return Module1.fqs(this.ToPointer());
            }
        }

        // Methods

        public void DeleteEntry(HN_ExcelHeaderEntryPtr entry)
        {
            // Removes by address: gan receives the header's entry collection from fpg and the
            // entry's native pointer.
            Module1.gan(Module1.fpg(this.ToPointer()), entry.ToPointer());
        }

        public void DeleteEntry(string name)
        {
            // The by-name overload of gan takes an ANSI copy of the name placed in unmanaged
            // memory.
            IntPtr ansiName = Marshal.StringToHGlobalAnsi(name);
            sbyte* v3 = (sbyte*)ansiName.ToPointer();
            Module1.gan(Module1.fpg(this.ToPointer()), v3);
        }

        public HN_ExcelHeaderEntryPtr AddCost(HN_CostPtr cost, int deepth)
        {
            // AddCost and AddCostAndSort build the entry the same way and differ only in whether
            // gal or gak adds it to the collection from fpg.
            H_ExcelHeaderEntry* entry = this.CreateEntry(cost, deepth);
            Module1.gal(Module1.fpg(this.ToPointer()), entry);
            // The returned wrapper shares the pointer that was handed to the collection, so both
            // refer to one native entry.
            return new HN_ExcelHeaderEntryPtr(entry);
        }

        public HN_ExcelHeaderEntryPtr AddCostAndSort(HN_CostPtr cost, int deepth)
        {
            H_ExcelHeaderEntry* entry = this.CreateEntry(cost, deepth);
            Module1.gak(Module1.fpg(this.ToPointer()), entry);
            return new HN_ExcelHeaderEntryPtr(entry);
        }

        public void Sort()
        {
            Module1.gai(Module1.fpg(this.ToPointer()));
        }

        private H_ExcelHeaderEntry* CreateEntry(HN_CostPtr cost, int deepth)
        {
            H_ExcelHeaderEntry* entry;
            H_ExcelHeaderEntry* memory = (H_ExcelHeaderEntry*)Module1.@new(104ul);
            // constructed turns true only after gam returns. If gam throws, the finally frees the
            // raw memory that @new allocated.
            bool constructed = false;
            try {
                if (memory != null) {
                    // gam constructs the entry in the allocated memory from this header, the cost
                    // and the depth.
                    entry = Module1.gam(memory, this.ToPointer(), cost.ToPointer(), deepth);
                } else {
                    // When the allocation yields null, gam is skipped and null is returned. The
                    // finally frees nothing in this case, because constructed is already true.
                    entry = null;
                }
                constructed = true;
            } finally {
                if (!constructed) {
                    Module1.delete((void*)memory, 104ul);
                }
            }
            return entry;
        }
    }

    /// <summary>
    /// Holds an H_Job pointer. It has no Release, so this wrapper does not free the job.
    /// </summary>
    public unsafe class JobBase
    {
        // Methods

        public JobBase(H_Job* t)
        {
            this.pointer = t;
        }

        public virtual H_Job* ToPointer()
        {
            return this.pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool PointersAreEquals(JobBase another)
        {
            return this.pointer == another.ToPointer();
        }

        // Fields

        protected H_Job* pointer;
    }

    public unsafe partial class HN_JobPtr
        : JobBase
    {
        // Methods

        public void RemoveExcelHeader(HN_ExcelHeaderPtr header)
        {
            // fpa and fqr lead to the job's header list, which flk receives as an H_List. The
            // header is taken out of that list, and no Release is called on it here.
            Module1.flk((H_List*)Module1.fqr(Module1.fpa(this.ToPointer())), (void*)header.ToPointer());
        }
    }
}


namespace Kernel.dotnet.EPD
{
    /// <summary>
    /// Holds four strings. The constructor sets each to string.Empty, so reads return null only
    /// after a caller assigns null.
    /// </summary>
    public class HN_EPDJobInfo
    {
        // Fields

        private string _fileName;

        private string _jobNumber;

        private string _jobItemNumber;

        private string _description;

        // Properties

        public string FileName
        {
            get
            {
                return this._fileName;
            }
            set
            {
                this._fileName = value;
            }
        }

        public string JobNumber
        {
            get
            {
                return this._jobNumber;
            }
            set
            {
                this._jobNumber = value;
            }
        }

        public string JobItemNumber
        {
            get
            {
                return this._jobItemNumber;
            }
            set
            {
                this._jobItemNumber = value;
            }
        }

        public string Description
        {
            get
            {
                return this._description;
            }
            set
            {
                this._description = value;
            }
        }

        // Methods

        public HN_EPDJobInfo()
        {
            this._fileName = string.Empty;
            this._jobNumber = string.Empty;
            this._jobItemNumber = string.Empty;
            this._description = string.Empty;
        }
    }

    public class HN_EPDTransportList
    {
        // Fields

        private ObservableCollection<string> _transportList;

        // Properties

        public ObservableCollection<string> TransportList
        {
            get
            {
                return this._transportList;
            }
            set
            {
                // Replaces the collection reference; anything bound to the old collection keeps
                // that old instance.
                this._transportList = value;
            }
        }

        // Methods

        public HN_EPDTransportList()
        {
            this._transportList = new ObservableCollection<string>();
        }

        /// <summary>
        /// Refills the list with the means of transport the kernel knows.
        /// </summary>
        public unsafe void Init()
        {
            // Clearing first keeps repeated Init calls from duplicating names. With a count of
            // zero or less the loop is skipped, and the list stays empty.
            this._transportList.Clear();
            int count = Module1.EPD_TransportCount();
            for (int i = 0; i < count; i++)
            {
                // Names are fetched by index from 0 to count-1, so for a count of 3 the indexes
                // are 0, 1 and 2, and each name is copied into a managed string.
                this._transportList.Add(new string(Module1.EPD_TransportName(i)));
            }
        }

        /// <summary>
        /// Gives the job the transport distance entered for each means of transport.
        /// </summary>
        public unsafe void SetTransportDistanceList(List<KeyValuePair<string, double>> distances, IntPtr job)
        {
            // An empty list makes no native calls.
            foreach (KeyValuePair<string, double> distance in distances)
            {
                // Each key gets its own Unicode copy in unmanaged memory, freed right after the
                // call, so the native side can use the text only during EPD_SetTransportDistance.
                IntPtr name = Marshal.StringToHGlobalUni(distance.Key);
                // job is read as an H_Job pointer without any check, so it must point to a live
                // native job.
                Module1.EPD_SetTransportDistance((H_Job*)job.ToPointer(), (char*)name.ToPointer(), distance.Value);
                Marshal.FreeHGlobal(name);
            }
        }
    }
}


namespace Kernel.dotnet.ExcelIO
{
    public class HN_ExcelIO
    {
        // Methods

        public HN_ExcelIO()
        {
        }

        /// <summary>
        /// Has the kernel write the rows held by the native Excel data to the file.
        /// </summary>
        public unsafe void MapToDictionary(H_ExcelIO* excelIO, string filePath)
        {
            // The path is copied to unmanaged Unicode memory for the export call and freed after
            // the call; excelIO is passed on unchecked, and nothing is returned.
            IntPtr path = Marshal.StringToHGlobalUni(filePath);
            NativeKernel.ExcelIO_Export(excelIO, (char*)path.ToPointer());
            Marshal.FreeHGlobal(path);
        }
    }
}


namespace Kernel.dotnet.ConstructionPicker
{
    public unsafe class HN_ConstructionManager
    {
        // Fields

        private HN_CacheManager _cacheManager;

        // Methods

        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetChildSubGroup(H_GroupElement* element)
        {
            // A null element gives false without calling frq. Otherwise only an frq result of
            // exactly 1 gives true, so 0 or 2 gives false.
            if (element != null) {
                return Module1.frq(element) == 1;
            }
            return false;
        }

        public HN_ConstructionManager()
        {
            // The cache is created and initialised in the constructor, so a new manager has an
            // open cache.
            HN_CacheManager cacheManager = new HN_CacheManager();
            this._cacheManager = cacheManager;
            cacheManager.InitCache();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool DisableExitForSapaLogicNG()
        {
            // The result of fsf is passed straight to fse, and fse's result is returned.
            return Module1.fse(Module1.fsf());
        }

        public void CloseCache()
        {
            // Nulling the field after closing makes repeated CloseCache calls no-ops. Nothing here
            // opens a new cache afterwards.
            if (this._cacheManager != null) {
                this._cacheManager.CloseCache();
                this._cacheManager = null;
            }
        }
    }
}


namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps an H_DimensioningConfig pointer. Release calls fsd, then delete, then nulls the
    /// pointer.
    /// </summary>
    public unsafe class DimensioningConfigBase
    {
        // Methods

        public virtual H_DimensioningConfig* ToPointer()
        {
            return this.pointer;
        }

        public virtual void Release()
        {
            if (this.pointer != null) {
                Module1.fsd(this.pointer);
                Module1.delete((void*)this.pointer, 440ul);
            }
            this.pointer = null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool PointersAreEquals(DimensioningConfigBase another)
        {
            return this.pointer == another.ToPointer();
        }

        public DimensioningConfigBase(H_DimensioningConfig* t)
        {
            this.pointer = t;
        }

        // Fields

        protected H_DimensioningConfig* pointer;
    }

    /// <summary>
    /// Holds an H_OtherConfiguration pointer and has no Release.
    /// </summary>
    public unsafe class OtherConfigurationBase
    {
        // Methods

        public virtual H_OtherConfiguration* ToPointer()
        {
            return this.pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool PointersAreEquals(OtherConfigurationBase another)
        {
            return this.pointer == another.ToPointer();
        }

        public OtherConfigurationBase(H_OtherConfiguration* t)
        {
            this.pointer = t;
        }

        // Fields

        protected H_OtherConfiguration* pointer;
    }

    /// <summary>
    /// Wraps an H_DbId pointer. Its Release frees through delete and then nulls the pointer.
    /// </summary>
    public unsafe class DbIdBase
    {
        // Methods

        public DbIdBase(H_DbId* t)
        {
            this.pointer = t;
        }

        public virtual H_DbId* ToPointer()
        {
            return this.pointer;
        }

        public virtual void Release()
        {
            // Unlike the other Release methods, this one calls no Module1 function on the object
            // before Module1.delete.
            Module1.delete((void*)this.pointer, 64ul);
            this.pointer = null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool PointersAreEquals(DbIdBase another)
        {
            return this.pointer == another.ToPointer();
        }

        // Fields

        protected H_DbId* pointer;
    }

    public unsafe partial class H_DbIdPtr
        : DbIdBase
    {
        // Methods

        public static H_DbIdPtr Select(ePermanentData type, H_DbIdPtr defaultID)
        {
            // Passes null as the third argument of the three-argument Select.
            return Select(type, defaultID, null);
        }

        public static H_DbIdPtr Select(ePermanentData type)
        {
            // Passes null for both defaultID and the third argument.
            return Select(type, null, null);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsValid()
        {
            // Only a ghj result of 0 counts as valid.
            return Module1.ghj(this.pointer) == 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsClient()
        {
            // hog receives the pointer and the value of Module1.NoError(); only a result of 1
            // counts as a client.
            return Module1.hog(this.pointer, Module1.NoError()) == 1;
        }

        public string AsText()
        {
            // Passes "/" to the string overload of AsText.
            return this.AsText("/");
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool HasInvalidCharachter()
        {
            // Returns hof's result for this pointer directly.
            return Module1.hof(this.pointer);
        }
    }

    /// <summary>
    /// Holds SMTP settings. The constructor sets nothing, so the strings start as null and Port and
    /// SslEncryption start at 0.
    /// </summary>
    public class HN_SmtpConfiguration
    {
        // Fields

        private string _emailUser;

        private string _userPassword;

        private string _host;

        private int _port;

        private int _sslEncryption;

        // Properties

        public string EmailUser
        {
            get
            {
                return this._emailUser;
            }
            set
            {
                this._emailUser = value;
            }
        }

        public string UserPassword
        {
            get
            {
                return this._userPassword;
            }
            set
            {
                this._userPassword = value;
            }
        }

        public string Host
        {
            get
            {
                return this._host;
            }
            set
            {
                this._host = value;
            }
        }

        public int Port
        {
            get
            {
                return this._port;
            }
            set
            {
                this._port = value;
            }
        }

        public int SslEncryption
        {
            get
            {
                return this._sslEncryption;
            }
            set
            {
                this._sslEncryption = value;
            }
        }

        // Methods

        public HN_SmtpConfiguration()
        {
        }
    }

    /// <summary>
    /// Wraps an HP_UserConfiguration pointer. It has no Release, so this wrapper never frees what
    /// it holds.
    /// </summary>
    public unsafe class UserConfigurationBase
    {
        // Methods

        public virtual HP_UserConfiguration* ToPointer()
        {
            return this.pointer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool PointersAreEquals(UserConfigurationBase another)
        {
            return this.pointer == another.ToPointer();
        }

        public UserConfigurationBase(HP_UserConfiguration* t)
        {
            this.pointer = t;
        }

        // Fields

        protected HP_UserConfiguration* pointer;
    }
}
