using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Kernel.dotnet.Machine
{
    /// <summary>
    /// A machine of the permanent data as the machine dialogs edit it: its name and kind, where
    /// and how its files are written, the articles it may not make and its rank among the
    /// machines in use. The values are a copy; WritePropertyToVELRANEXObject stores them in the
    /// machine. Serializable for the clipboard.
    /// </summary>
    [Serializable]
    public class HN_MachineRankingItem : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public HN_MachineRankingItem(string machineId, int machineType)
        {
            MachineId = machineId;
            MachineType = machineType;
            NotAllowedArticles = new List<HN_MachineLengthArticle>();
        }

        private T Get<T>([CallerMemberName] string name = null)
        {
            object value;
            return _values.TryGetValue(name, out value) ? (T)value : default(T);
        }

        private void Set<T>(T value, [CallerMemberName] string name = null)
        {
            object old;
            if (_values.TryGetValue(name, out old) && Equals(old, value))
                return;
            _values[name] = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>The machine's id in the permanent data (prefix "/" id).</summary>
        public string MachineId { get { return Get<string>() ?? string.Empty; } set { Set(value); } }
        public string MachineName { get { return Get<string>() ?? string.Empty; } set { Set(value); } }
        public string Description { get { return Get<string>() ?? string.Empty; } set { Set(value); } }
        public string Manufacturer { get { return Get<string>() ?? string.Empty; } set { Set(value); } }
        /// <summary>The machine's code for AluCam.</summary>
        public string CodeMachine { get { return Get<string>() ?? string.Empty; } set { Set(value); } }
        public bool RunInAlucam { get { return Get<bool>(); } set { Set(value); } }

        /// <summary>A Ccl_MachineTypeEnum value: saw, PMC or not set (0).</summary>
        public int MachineType
        {
            get { return Get<int>(); }
            set { Set(value); PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(MachineTypes))); }
        }

        /// <summary>The kind of machine as shown in the list.</summary>
        public string MachineTypes
        {
            get { return IsMachineSaw() ? "SAW" : IsMachinePmc() ? "PMC" : string.Empty; }
        }

        public bool MachineTypeIsPmc { get { return IsMachinePmc(); } }

        public bool IsMachineSaw() { return MachineType == (int)Ccl_MachineTypeEnum.KOM_SAW; }

        public bool IsMachinePmc() { return MachineType == (int)Ccl_MachineTypeEnum.KOM_PMC; }

        public void SetMachineIsSaw() { MachineType = (int)Ccl_MachineTypeEnum.KOM_SAW; }

        public void SetMachineIsPmc() { MachineType = (int)Ccl_MachineTypeEnum.KOM_PMC; }

        /// <summary>A PMC that can also cut bars to length.</summary>
        public bool PmcCanSaw { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>The machine's place among the machines in use (1 first).</summary>
        public int Ranking { get { return Get<int>(); } set { Set(value); } }
        public bool MachineIsInUse { get { return Get<bool>(); } set { Set(value); } }
        /// <summary>Set when the values differ from the ones stored in the machine.</summary>
        public bool HasChanges { get { return Get<bool>(); } set { Set(value); } }

        /// <summary>The id of the format of the machine's files (an HN_MachineFileFormat).</summary>
        public int FileType { get { return Get<int>(); } set { Set(value); } }
        /// <summary>The id of the format of the machine's label files.</summary>
        public int EtkFileType { get { return Get<int>(); } set { Set(value); } }
        public string File { get { return Get<string>() ?? string.Empty; } set { Set(value); } }
        public string Path { get { return Get<string>() ?? string.Empty; } set { Set(value); } }
        public string LabelFile { get { return Get<string>() ?? string.Empty; } set { Set(value); } }
        public string LabelPath { get { return Get<string>() ?? string.Empty; } set { Set(value); } }
        public string DxfPath { get { return Get<string>() ?? string.Empty; } set { Set(value); } }
        public string DxfPathAluCam { get { return Get<string>() ?? string.Empty; } set { Set(value); } }
        public int BarCodeLength { get { return Get<int>(); } set { Set(value); } }
        public bool WithDxf { get { return Get<bool>(); } set { Set(value); } }
        public bool SeparateFiles { get { return Get<bool>(); } set { Set(value); } }
        public bool ExportSingleBars { get { return Get<bool>(); } set { Set(value); } }
        public bool WithTreatments { get { return Get<bool>(); } set { Set(value); } }
        public bool WithActions { get { return Get<bool>(); } set { Set(value); } }
        public bool EtkBarCForAllPieces { get { return Get<bool>(); } set { Set(value); } }
        public bool WithSide7 { get { return Get<bool>(); } set { Set(value); } }
        public double MinimumLength { get { return Get<double>(); } set { Set(value); } }
        /// <summary>The machine makes every article but the NotAllowedArticles.</summary>
        public bool DoAllArticles { get { return Get<bool>(); } set { Set(value); } }
        public List<HN_MachineLengthArticle> NotAllowedArticles { get; private set; }

        /// <summary>A JOB_OUTPUT_STYLE_CONFIGURATION value.</summary>
        public byte JobItemStyleConfiguration { get { return Get<byte>(); } set { Set(value); } }
        /// <summary>A JOB_NUMBER_OUTPUT_STYLE_CONFIGURATION value.</summary>
        public byte JobNumberStyleConfiguration { get { return Get<byte>(); } set { Set(value); } }

        /// <summary>
        /// A copy of the values under another id.
        /// </summary>
        public HN_MachineRankingItem CopyAs(string machineId)
        {
            HN_MachineRankingItem copy = new HN_MachineRankingItem(machineId, MachineType);
            foreach (KeyValuePair<string, object> value in _values)
            {
                if (value.Key != nameof(MachineId))
                    copy._values[value.Key] = value.Value;
            }
            copy.NotAllowedArticles.AddRange(NotAllowedArticles);
            return copy;
        }

        /// <summary>
        /// Stores the values in the machine of the permanent data, which is created when it is not
        /// there yet.
        /// </summary>
        public unsafe void WritePropertyToVELRANEXObject()
        {
            Module1.Machine_Store(CopyAs(MachineId));
            HasChanges = false;
        }
    }

    /// <summary>
    /// An article cut to length (a bar) as the machine dialog lists it.
    /// </summary>
    [Serializable]
    public class HN_MachineLengthArticle : HN_PropertyNotifier
    {
        private bool _articleNotAllowed;

        public HN_MachineLengthArticle(string articleId, string articleDescription, bool isForPmcEnabled)
        {
            ArticleId = articleId;
            ArticleDescription = articleDescription;
            IsForPmcEnabled = isForPmcEnabled;
        }

        public string ArticleId { get; private set; }

        public string ArticleDescription { get; private set; }

        /// <summary>The article can be made on a PMC.</summary>
        public bool IsForPmcEnabled { get; private set; }

        /// <summary>The selected machine may not make the article (shown checked in the list).</summary>
        public bool ArticleNotAllowed
        {
            get { return _articleNotAllowed; }
            set { Set(ref _articleNotAllowed, value); }
        }

        public override bool Equals(object obj)
        {
            HN_MachineLengthArticle other = obj as HN_MachineLengthArticle;
            return other != null && other.ArticleId == ArticleId;
        }

        public override int GetHashCode()
        {
            return (ArticleId ?? string.Empty).GetHashCode();
        }
    }
}
