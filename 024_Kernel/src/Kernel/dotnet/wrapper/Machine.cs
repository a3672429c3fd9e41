/*
 * Exposes a native H_Machine to the context-property system. Some getters read the machine pointer
 * held by MachineBase. The others read the separate _machineRanking pointer, which must be set
 * before they are used. One ranking value packs two settings: its upper 16 bits give
 * JobItemOutputStyle and its low 16 bits give BarcodeNumberStyle.
 */
using System;
using System.Collections.Generic;

namespace Kernel.dotnet.wrapper
{
	/// <summary>
	/// Wrapper on the H_Machine pointer
	/// </summary>
	[ContextClass(TranslateID = 470, DefaultLabel = "Machine")]
	public partial class Machine : Kernel.dotnet.MachineBase, IEntryPoint
	{
		public unsafe Machine(H_Machine* t) : base(t)
		{
		}

		/// <summary>
		/// These pointers are not held through MachineBase, and MachineBase.Release frees only the
		/// machine pointer.
		/// </summary>
		private unsafe H_MachineLengthArticleInformation* _machineInformation;
		private unsafe H_MachineRankingElement* _machineRanking;
		private List<LengthArticleSet> _sawOnly;
		private List<LengthArticleSet> _sawOnlyPartialLengthArticles;
		private List<LengthArticleSet> _pmcOnly;
		private List<LengthArticleSet> _pmcOnlyPartialLengthArticles;
		private List<LengthArticleSet> _pmcWithSaw;
		private List<LengthArticleSet> _pmcWithPartialLengthArticles;
		private List<string> _notAllowedArticles;

		[ContextProperty(TranslateID = 51, DefaultLabel = "Type")]
		public unsafe MachineType Type
		{
			get
			{
				return H_Machine_Property3(this.pointer);
			}
		}

		[ContextProperty(TranslateID = 0, DefaultLabel = "Barcode for all pieces?")]
		public unsafe bool BarcodeForAllPieces
		{
			get
			{
				// Reads _machineRanking rather than the machine pointer; like the other ranking
				// getters, it needs that field set first.
				return H_MachineRanking_Property73(this._machineRanking);
			}
		}

		[ContextProperty(TranslateID = 0, DefaultLabel = "Can do all articles?")]
		public unsafe bool CanDoAllArticles
		{
			get
			{
				return H_Machine_Property15(this.pointer);
			}
		}

		[ContextProperty(TranslateID = 0, DefaultLabel = "PMC can saw?")]
		public unsafe bool PMCCanSaw
		{
			get
			{
				return H_Machine_Property13(this.pointer);
			}
		}

		[ContextProperty(TranslateID = 0, DefaultLabel = "With treatments?")]
		public unsafe bool WithTreatments
		{
			get
			{
				return H_MachineRanking_Property76(this._machineRanking);
			}
		}

		[ContextProperty(TranslateID = 0, DefaultLabel = "With actions?")]
		public unsafe bool WithActions
		{
			get
			{
				return H_MachineRanking_Property74(this._machineRanking);
			}
		}

		[ContextProperty(TranslateID = 0, DefaultLabel = "With side 7?")]
		public unsafe bool WithSide7
		{
			get
			{
				return H_MachineRanking_Property79(this._machineRanking);
			}
		}

		[ContextProperty(TranslateID = 0, DefaultLabel = "With DXF?")]
		public unsafe bool WithDXF
		{
			get
			{
				return H_MachineRanking_Property78(this._machineRanking);
			}
		}

		[ContextProperty(TranslateID = 0, DefaultLabel = "Do separate files?")]
		public unsafe bool DoSeparateFiles
		{
			get
			{
				return H_MachineRanking_Property77(this._machineRanking);
			}
		}

		[ContextProperty(TranslateID = 0, DefaultLabel = "Export single bars?")]
		public unsafe bool ExportSingleBars
		{
			get
			{
				return H_MachineRanking_Property75(this._machineRanking);
			}
		}

		[ContextProperty(TranslateID = 0, DefaultLabel = "Minimum Length (mm)")]
		public unsafe double MinimumLength
		{
			get
			{
				return H_Machine_Property12(this.pointer);
			}
		}

		[ContextProperty(TranslateID = 0, DefaultLabel = "Barcode Length")]
		public unsafe int BarcodeLength
		{
			get
			{
				return H_MachineRanking_Property42(this._machineRanking);
			}
		}

		[ContextProperty(TranslateID = 0, DefaultLabel = "Job Item output style")]
		public unsafe JobItemOutputStyle JobItemOutputStyle
		{
			get
			{
				// Shifting right by 16 keeps the upper half of the packed value: 0x00020001 >> 16
				// gives 2.
				return (JobItemOutputStyle)(H_MachineRanking_Property43(this._machineRanking) >> 16);
			}
		}

		[ContextProperty(TranslateID = 0, DefaultLabel = "Barcode number style")]
		public unsafe BarcodeNumberStyle BarcodeNumberStyle
		{
			get
			{
				// The ushort cast keeps only the low 16 bits, so 0x00020001 gives 1 here, while
				// JobItemOutputStyle gets 2 from the same value.
				return (BarcodeNumberStyle)((ushort)H_MachineRanking_Property43(this._machineRanking));
			}
		}

		/// <summary>
		/// Static, so callers can get the code without a machine instance; it returns the same
		/// constant on every call.
		/// </summary>
		public static string GetNoMachineCode()
		{
			return "NOMACHINE";
		}

		/// <summary>
		/// Empty and virtual, so derived classes can add release steps; here it frees nothing,
		/// including _machineInformation and _machineRanking.
		/// </summary>
		public virtual void ReleaseComponents()
		{
		}
	}
}
