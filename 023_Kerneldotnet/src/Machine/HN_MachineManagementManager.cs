using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media.Imaging;

namespace Kernel.dotnet.Machine
{
    /// <summary>
    /// What the machine dialogs edit: the machines of the permanent data (or, opened from a job or
    /// the user configuration, the machines in use there and their order), the file formats, the
    /// articles cut to length and the job output styles.
    /// </summary>
    public unsafe class HN_MachineManagementManager
    {
        private readonly ObservableCollection<HN_MachineRankingItem> _machinesList;

        /// <summary>
        /// Reads the machines: from the permanent data, or the ones in use in the current job
        /// (calledFromJob) or in the user configuration (calledFromUserConfiguration).
        /// </summary>
        public HN_MachineManagementManager(bool calledFromJob, bool calledFromUserConfiguration)
        {
            IsCalledFromJob = calledFromJob;
            IsCalledFromUserConfiguration = calledFromUserConfiguration;
            List<HN_MachineRankingItem> machines = Module1.Machine_All();
            if (calledFromJob || calledFromUserConfiguration)
            {
                HashSet<string> inUse = new HashSet<string>(Module1.Machine_InUse(calledFromJob));
                foreach (HN_MachineRankingItem machine in machines)
                    machine.MachineIsInUse = inUse.Contains(machine.MachineId);
            }
            _machinesList = new ObservableCollection<HN_MachineRankingItem>(machines.OrderBy(m => m.Ranking));
            MachineFilePmcTypeList = Module1.Machine_FileFormats(0);
            MachineFileSawTypeList = Module1.Machine_FileFormats(1);
            MachineFileEtkTypeList = Module1.Machine_FileFormats(2);
            AllArticles = new ObservableCollection<HN_MachineLengthArticle>(Module1.Machine_LengthArticles());
            SearchArticlesFilterPrefixList = new Dictionary<int, string>();
            foreach (KeyValuePair<ushort, string> prefix in Module1.UserConfiguration_FabricatorPrefixes(HN_UserConfiguration.GetPointer()))
                SearchArticlesFilterPrefixList[prefix.Key] = prefix.Value;
        }

        public bool IsCalledFromJob { get; private set; }

        public bool IsCalledFromUserConfiguration { get; private set; }

        /// <summary>AluCam is installed: its options are shown.</summary>
        public bool DoShowAlucamOption
        {
            get { return Module1.Machine_AluCamInstalled(); }
        }

        /// <summary>The machines in their rank order.</summary>
        public ObservableCollection<HN_MachineRankingItem> MachinesList
        {
            get { return _machinesList; }
        }

        /// <summary>Every machine of the permanent data, in use or not.</summary>
        public List<HN_MachineRankingItem> AllMachinesList
        {
            get { return Module1.Machine_All(); }
        }

        public List<HN_MachineFileFormat> MachineFilePmcTypeList { get; private set; }

        public List<HN_MachineFileFormat> MachineFileSawTypeList { get; private set; }

        public List<HN_MachineFileFormat> MachineFileEtkTypeList { get; private set; }

        public ObservableCollection<HN_MachineLengthArticle> AllArticles { get; private set; }

        /// <summary>The fabricator prefixes the articles can be filtered by, by fabricator type.</summary>
        public Dictionary<int, string> SearchArticlesFilterPrefixList { get; private set; }

        public JOB_OUTPUT_STYLE_CONFIGURATION JobItemStyleConfiguration { get; set; }

        public JOB_NUMBER_OUTPUT_STYLE_CONFIGURATION JobNumberStyleConfiguration { get; set; }

        /// <summary>
        /// Stores the changed machines, and the machines in use and their order in the job or the
        /// user configuration the dialog was opened from.
        /// </summary>
        public void WritePropertyToVELRANEXObject()
        {
            foreach (HN_MachineRankingItem machine in _machinesList.Where(m => m.HasChanges))
                machine.WritePropertyToVELRANEXObject();
            if (IsCalledFromJob || IsCalledFromUserConfiguration)
                Module1.Machine_SetInUse(IsCalledFromJob, _machinesList.Where(m => m.MachineIsInUse).Select(m => m.MachineId).ToList());
        }

        /// <summary>
        /// PMC machines write no DXF files when the licence has no PMC drawings.
        /// </summary>
        public bool DisableDxf()
        {
            return !Module1.Machine_PmcDrawingsLicensed();
        }

        /// <summary>
        /// Gives the file name of a saw the extension of its format (defExt) when it has another.
        /// </summary>
        public void GetSawFileFilter(int sawType, string defExt, string filter, ref string fileName)
        {
            if (!string.IsNullOrEmpty(defExt) && !string.IsNullOrEmpty(fileName)
                && !fileName.EndsWith("." + defExt, StringComparison.OrdinalIgnoreCase))
            {
                fileName = System.IO.Path.ChangeExtension(fileName, defExt);
            }
        }

        /// <summary>The fabricator prefix the program was installed with ("" when none).</summary>
        public string GetDefaultFabricatorPrefixFromRegistry()
        {
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\" + HN_Utils.GetBrand()))
            {
                return key?.GetValue("FabricatorPrefix") as string ?? string.Empty;
            }
        }

        /// <summary>
        /// A drawing of the article as the machine makes it, of the given size; the image stays
        /// empty when there is none.
        /// </summary>
        public void GetDrawingForSelectedLengthArticle(ref BitmapImage image, object article, object machine, int width, int height)
        {
            HN_MachineLengthArticle lengthArticle = article as HN_MachineLengthArticle;
            HN_MachineRankingItem machineItem = machine as HN_MachineRankingItem;
            if (lengthArticle == null || machineItem == null)
                return;
            byte[] png = Module1.Machine_ArticleDrawing(lengthArticle.ArticleId, machineItem.MachineId, width, height);
            if (png == null)
                return;
            image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = new System.IO.MemoryStream(png);
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
        }

        /// <summary>
        /// Reads the machine's values again from the permanent data (dropping the job's or
        /// configuration's changes).
        /// </summary>
        public void ImportMachineInformationFromPermanentData(object machine)
        {
            HN_MachineRankingItem item = machine as HN_MachineRankingItem;
            if (item == null)
                return;
            HN_MachineRankingItem stored = Module1.Machine_All().FirstOrDefault(m => m.MachineId == item.MachineId);
            if (stored == null)
                return;
            int index = _machinesList.IndexOf(item);
            stored.MachineIsInUse = item.MachineIsInUse;
            stored.Ranking = item.Ranking;
            _machinesList[index] = stored;
        }

        /// <summary>Opens the kernel's editor of the machine's object information.</summary>
        public void EditObjectInfo(object machine)
        {
            HN_MachineRankingItem item = machine as HN_MachineRankingItem;
            if (item != null && Module1.Machine_EditObjectInfo(item.MachineId))
                item.HasChanges = true;
        }

        /// <summary>Lets the user edit the description in the languages of the data.</summary>
        public void LanguageObjectInfo(object machine, ref string description)
        {
            HN_MachineRankingItem item = machine as HN_MachineRankingItem;
            if (item == null)
                return;
            string edited = Module1.Machine_EditDescription(item.MachineId, description);
            if (edited != null && edited != description)
            {
                description = edited;
                item.Description = edited;
                item.HasChanges = true;
            }
        }

        public HN_MachineRankingItem CreateNewPmcElement()
        {
            return CreateNewElement(Ccl_MachineTypeEnum.KOM_PMC);
        }

        public HN_MachineRankingItem CreateNewSawElement()
        {
            return CreateNewElement(Ccl_MachineTypeEnum.KOM_SAW);
        }

        /// <summary>
        /// A new machine of the kind with a free id, added at the end of the list.
        /// </summary>
        private HN_MachineRankingItem CreateNewElement(Ccl_MachineTypeEnum type)
        {
            HN_MachineRankingItem item = new HN_MachineRankingItem(FreeId(type == Ccl_MachineTypeEnum.KOM_PMC ? "PMC" : "SAW"), (int)type);
            item.Ranking = _machinesList.Count + 1;
            item.HasChanges = true;
            _machinesList.Add(item);
            return item;
        }

        private string FreeId(string name)
        {
            HashSet<string> taken = new HashSet<string>(_machinesList.Select(m => m.MachineId).Concat(Module1.Machine_All().Select(m => m.MachineId)));
            string prefix = GetDefaultFabricatorPrefixFromRegistry();
            for (int i = 1; ; i++)
            {
                string id = prefix + "/" + name + i;
                if (!taken.Contains(id))
                    return id;
            }
        }

        /// <summary>
        /// Removes the machine from the list (and, outside a job or the user configuration, from
        /// the permanent data); false for another object.
        /// </summary>
        public bool DeleteAnElement(object machine)
        {
            HN_MachineRankingItem item = machine as HN_MachineRankingItem;
            if (item == null || !_machinesList.Remove(item))
                return false;
            if (!IsCalledFromJob && !IsCalledFromUserConfiguration)
                Module1.Machine_Delete(item.MachineId);
            for (int i = 0; i < _machinesList.Count; i++)
                _machinesList[i].Ranking = i + 1;
            return true;
        }

        /// <summary>A copy of the machine under a free id, not in the list yet.</summary>
        public HN_MachineRankingItem CreateACopyElement(HN_MachineRankingItem machine)
        {
            if (machine == null)
                return null;
            HN_MachineRankingItem copy = machine.CopyAs(FreeId(machine.IsMachinePmc() ? "PMC" : "SAW"));
            copy.MachineIsInUse = false;
            copy.HasChanges = true;
            return copy;
        }

        /// <summary>Adds the copy at the end of the list; false when its id is there already.</summary>
        public bool PasteACopyElement(HN_MachineRankingItem copy)
        {
            if (copy == null || _machinesList.Any(m => m.MachineId == copy.MachineId))
                return false;
            copy.Ranking = _machinesList.Count + 1;
            _machinesList.Add(copy);
            return true;
        }

        /// <summary>
        /// Opens the kernel's editor of the article; true when it was changed.
        /// </summary>
        public bool EditLengthArticle(object article)
        {
            HN_MachineLengthArticle lengthArticle = article as HN_MachineLengthArticle;
            return lengthArticle != null && Module1.Machine_EditArticle(lengthArticle.ArticleId);
        }

        /// <summary>
        /// The machines become the ones in use of the user configuration, in the order given.
        /// </summary>
        public void PutSelectedMachinesInTheUserConfiguration(List<HN_MachineRankingItem> machines)
        {
            Module1.Machine_SetInUse(false, machines.Select(m => m.MachineId).ToList());
        }
    }
}
