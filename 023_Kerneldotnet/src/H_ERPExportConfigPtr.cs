/*
 * Exposes a native ERP export configuration to .NET with change notification so bound views can
 * follow edits. Each property forwards its get and set to a pair of exported functions in
 * Kernel.dotnet.MemoryBuffer.dll, passing the pointer held by the ErpExportConfigHandle base, so
 * no value is cached on the managed side. Every setter except ExportType writes the native value
 * first and then raises PropertyChanged with the property's name. IsEqual and CopyFrom hand
 * whole-object comparison and copying to native code. The two license properties query a native
 * license set rather than this configuration.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
    /// <summary>
    /// The class is declared unsafe so every member can use native pointer types. The native object
    /// is reached only through the inherited pointer field, so every call here assumes that field
    /// still points at a live configuration.
    /// </summary>
    public unsafe class H_ERPExportConfigPtr : ErpExportConfigHandle, INotifyPropertyChanged
    {        
        /// <summary>
        /// Raised only after a setter has written to native memory, so a handler that reads the
        /// property back sees the updated value.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected and virtual so a subclass can change how the event is raised. The public
        /// overload below always passes this object as sender.
        /// </summary>
        protected virtual void OnPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // Copying the delegate to a local first means that a subscriber removed on another
            // thread between the null check and the call cannot cause a NullReferenceException.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Wraps the name in event arguments and reports this object as sender. The name must match
        /// the property exactly, because listeners resolve the property by that string.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The native function returns one byte, and IsEqual treats any nonzero value as equal, so
        /// a native result of 2 still counts as true.
        /// </summary>
        [DllImport("Kernel.dotnet.MemoryBuffer.dll")]
        public unsafe static extern byte h_erpexportconfig_IsEqual([In] HP_ERPExportConfig* th, [In] HP_ERPExportConfig* hERPExportConfig);
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsEqual(H_ERPExportConfigPtr hERPExportConfigPtr)
        {
            // Passing null throws a NullReferenceException here, before any native call, because
            // the other object's pointer field is read directly.
            return h_erpexportconfig_IsEqual(this.pointer, hERPExportConfigPtr.pointer) != 0;
        }

        /// <summary>
        /// Both native pointers are handed over, this object's first. No PropertyChanged is raised
        /// afterwards, so listeners are not told about any values the copy changed.
        /// </summary>
        [DllImport("Kernel.dotnet.MemoryBuffer.dll")]
        public unsafe static extern void h_erpexportconfig_CopyFrom([In] HP_ERPExportConfig* th, [In] HP_ERPExportConfig* hERPExportConfig);
        public void CopyFrom(H_ERPExportConfigPtr hERPExportConfigPtr)
        {
            // The other object's protected pointer is readable here because it has the same class.
            // A null argument throws before native code runs.
            h_erpexportconfig_CopyFrom(this.pointer, hERPExportConfigPtr.pointer);
        }

        /// <summary>
        /// Each entry point is looked up by the extern method's name. Renaming any of these
        /// declarations without the native export makes the first call throw an
        /// EntryPointNotFoundException.
        /// </summary>
        [DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static int h_erpexportconfig_exportType_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_exportType_set([In] HP_ERPExportConfig* th, int value);
        /// <summary>
        /// An int passes through marshaling unchanged, so neither this property nor ElevationView
        /// needs MarshalAs.
        /// </summary>
        public int ExportType
        {
			get {
				return h_erpexportconfig_exportType_get(this.pointer);
			}
			
			// Unlike every other setter in this class, this one raises no PropertyChanged, so
			// bound views keep showing the old export type until they read it again.
			set {
				h_erpexportconfig_exportType_set(this.pointer, value);
			}
        }

		/// <summary>
		/// Marshaling as I1 treats the value as a one-byte boolean, where zero is false and
		/// anything else is true, and it has to match how the native side declares it. Without it,
		/// bool would default to a four-byte Win32 BOOL. Every bool import below uses the same
		/// setting.
		/// </summary>
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_infillPrinted_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_infillPrinted_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        /// <summary>
        /// The getter calls native code on every read and caches nothing, so a change made
        /// natively, for example by CopyFrom, shows up at the next read.
        /// </summary>
        public bool InfillPrinted
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_infillPrinted_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				// The native write comes before the notification, so handlers that query
				// InfillPrinted already get the new value. Nothing compares the old and new
				// values, so setting the same value still notifies.
				h_erpexportconfig_infillPrinted_set(this.pointer, value);
				// The name is a string literal, so renaming the property without updating it
				// leaves listeners watching a name that no longer exists.
				OnPropertyChanged("InfillPrinted");
			}
        }

		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_infillSurrounding_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_infillSurrounding_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        /// <summary>
        /// This property and the ones below repeat the same pattern: read from native on get, write
        /// then notify on set. Only the export name and the reported property name differ.
        /// </summary>
        public bool InfillSurrounding
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_infillSurrounding_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_infillSurrounding_set(this.pointer, value);
				OnPropertyChanged("InfillSurrounding");
			}
        }

		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_infillIncluded_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_infillIncluded_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        /// <summary>
        /// InfillIncluded and InfillPrinted are separate native flags, and setting one never
        /// changes the other on the managed side.
        /// </summary>
        public bool InfillIncluded
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_infillIncluded_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_infillIncluded_set(this.pointer, value);
				OnPropertyChanged("InfillIncluded");
			}
        }

		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_infillDescription_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_infillDescription_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        public bool InfillDescription
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_infillDescription_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_infillDescription_set(this.pointer, value);
				OnPropertyChanged("InfillDescription");
			}
        }

		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_infillEstimateDescription_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_infillEstimateDescription_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        public bool InfillEstimateDescription
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_infillEstimateDescription_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_infillEstimateDescription_set(this.pointer, value);
				OnPropertyChanged("InfillEstimateDescription");
			}
        }

		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_additionalArticlePrinted_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_additionalArticlePrinted_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        /// <summary>
        /// AdditionalArticlePrinted is spelled in full, unlike the additonal properties that
        /// follow, and each notification string must match its own property's spelling.
        /// </summary>
        public bool AdditionalArticlePrinted
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_additionalArticlePrinted_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_additionalArticlePrinted_set(this.pointer, value);
				OnPropertyChanged("AdditionalArticlePrinted");
			}
        }

		/// <summary>
		/// The export is spelled additonal. The property and its notification string share that
		/// spelling, and all three must stay identical for entry-point lookup and binding to work.
		/// </summary>
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_additonalArticleCode_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_additonalArticleCode_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        public bool AdditonalArticleCode
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_additonalArticleCode_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_additonalArticleCode_set(this.pointer, value);
				OnPropertyChanged("AdditonalArticleCode");
			}
        }

		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_additonalArticleDescription_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_additonalArticleDescription_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        public bool AdditonalArticleDescription
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_additonalArticleDescription_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_additonalArticleDescription_set(this.pointer, value);
				OnPropertyChanged("AdditonalArticleDescription");
			}
        }

		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_additonalArticleQuantity_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_additonalArticleQuantity_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        public bool AdditonalArticleQuantity
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_additonalArticleQuantity_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_additonalArticleQuantity_set(this.pointer, value);
				OnPropertyChanged("AdditonalArticleQuantity");
			}
        }

		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_additonalArticleColor_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_additonalArticleColor_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        public bool AdditonalArticleColor
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_additonalArticleColor_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_additonalArticleColor_set(this.pointer, value);
				OnPropertyChanged("AdditonalArticleColor");
			}
        }

		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_additonalGlassDimensions_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_additonalGlassDimensions_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        public bool AdditonalGlassDimensions
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_additonalGlassDimensions_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_additonalGlassDimensions_set(this.pointer, value);
				OnPropertyChanged("AdditonalGlassDimensions");
			}
        }

		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_elevationPrinted_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_elevationPrinted_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        public bool ElevationPrinted
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_elevationPrinted_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_elevationPrinted_set(this.pointer, value);
				OnPropertyChanged("ElevationPrinted");
			}
        }

		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_withDimensions_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_withDimensions_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        public bool WithDimensions
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_withDimensions_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_withDimensions_set(this.pointer, value);
				OnPropertyChanged("WithDimensions");
			}
        }

		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_isWithoutColor_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_isWithoutColor_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        /// <summary>
        /// IsWithoutColor is stored and notified like the other flags, and its notification string
        /// carries the Is prefix too.
        /// </summary>
        public bool IsWithoutColor
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_isWithoutColor_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_isWithoutColor_set(this.pointer, value);
				OnPropertyChanged("IsWithoutColor");
			}
        }        


		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static int h_erpexportconfig_elevationView_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_elevationView_set([In] HP_ERPExportConfig* th, int value);
        /// <summary>
        /// ElevationView is an int like ExportType but, unlike it, raises PropertyChanged after
        /// writing.
        /// </summary>
        public int ElevationView
        {
			get {
				return h_erpexportconfig_elevationView_get(this.pointer);
			}
			
			// Int values pass without conversion and no range check is done here, so any limit
			// depends on the native setter or on callers.
			set {
				h_erpexportconfig_elevationView_set(this.pointer, value);
				OnPropertyChanged("ElevationView");
			}
        }

		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_glassPrinted_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_glassPrinted_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        /// <summary>
        /// GlassPrinted begins the glass group of flags. Nothing on the managed side keeps these
        /// flags consistent with each other or with GlassSeparatedFromInfil.
        /// </summary>
        public bool GlassPrinted
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_glassPrinted_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_glassPrinted_set(this.pointer, value);
				OnPropertyChanged("GlassPrinted");
			}
        }

		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_glassCode_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_glassCode_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        public bool GlassCode
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_glassCode_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_glassCode_set(this.pointer, value);
				OnPropertyChanged("GlassCode");
			}
        }

		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_glassDescription_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_glassDescription_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        public bool GlassDescription
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_glassDescription_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_glassDescription_set(this.pointer, value);
				OnPropertyChanged("GlassDescription");
			}
        }

		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_glassComposition_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_glassComposition_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        public bool GlassComposition
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_glassComposition_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_glassComposition_set(this.pointer, value);
				OnPropertyChanged("GlassComposition");
			}
        }

		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_glassThickness_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_glassThickness_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        public bool GlassThickness
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_glassThickness_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_glassThickness_set(this.pointer, value);
				OnPropertyChanged("GlassThickness");
			}
        }

		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_glassSurface_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_glassSurface_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        public bool GlassSurface
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_glassSurface_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_glassSurface_set(this.pointer, value);
				OnPropertyChanged("GlassSurface");
			}
        }

		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_glassPosition_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_glassPosition_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        public bool GlassPosition
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_glassPosition_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_glassPosition_set(this.pointer, value);
				OnPropertyChanged("GlassPosition");
			}
        }

		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		[return:MarshalAs(UnmanagedType.I1)]
		public unsafe extern static bool h_erpexportconfig_glassSeparatedFromInfil_get([In] HP_ERPExportConfig* th);
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
		public unsafe extern static void h_erpexportconfig_glassSeparatedFromInfil_set([In] HP_ERPExportConfig* th, [MarshalAs(UnmanagedType.I1)] bool value);
        /// <summary>
        /// Infil is spelled with a single l in the export, the property and the notification string
        /// below, and all three must keep that exact spelling.
        /// </summary>
        public bool GlassSeparatedFromInfil
        {
			[return:MarshalAs(UnmanagedType.I1)]
			get 
			{
				return h_erpexportconfig_glassSeparatedFromInfil_get(this.pointer);
			}
			
			[param:MarshalAs(UnmanagedType.I1)]
			set 
			{
				h_erpexportconfig_glassSeparatedFromInfil_set(this.pointer, value);
				OnPropertyChanged("GlassSeparatedFromInfil");
			}
        }

		/// <summary>
		/// The license query takes an explicit license-set pointer and a module value, so it does
		/// not depend on this configuration's pointer at all.
		/// </summary>
		[DllImport("Kernel.dotnet.MemoryBuffer.dll")]
        [return: MarshalAs(UnmanagedType.I1)]
        public unsafe extern static bool h_licenseparameterset_IsCommercialModuleActivated([In] Licences* ndlicense, moduleType type);

        /// <summary>
        /// Returns a native pointer to the license set. It is fetched fresh on each property read
        /// and is never stored or released here.
        /// </summary>
        [DllImport("Kernel.dotnet.MemoryBuffer.dll")]
        public unsafe extern static Licences* h_licenseparameterset_LicenseSet();

        /// <summary>
        /// Read-only and not tied to PropertyChanged, so a module that becomes active or inactive
        /// while the object is bound shows up only when a listener reads the property again.
        /// </summary>
        public bool HasModuleErpPps
        {
            [return: MarshalAs(UnmanagedType.I1)]
            get
            {
                // The license set is fetched and queried in one expression, so each read reflects
                // the current native license state.
                return h_licenseparameterset_IsCommercialModuleActivated(h_licenseparameterset_LicenseSet(),moduleType.eErpPps);
            }
        }

        public bool HasModuleExtendedErp
        {
            [return: MarshalAs(UnmanagedType.I1)]
            get
            {
                // Same two-step query as HasModuleErpPps, differing only in the module value
                // passed.
                return h_licenseparameterset_IsCommercialModuleActivated(h_licenseparameterset_LicenseSet(), moduleType.eExtendedErp);
            }
        }
    }
}
