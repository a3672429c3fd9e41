/*
 * Declares the CAD module's output settings and implements them as named values on
 * HN_UserSettingsLogic. Each getter calls the base Get with a fixed key and a second argument, and
 * each setter calls Set with the same key, so a getter and its setter always share one key. Two
 * members go to native kernel functions: one opens a dialog, and the other imports layers after
 * recording the file name. The key strings, not the method names, are what is stored, so renaming
 * a key separates it from values written under the old one.
 */
namespace HDialogControllers
{
    /// <summary>
    /// The output settings of the CAD module: what a batch writes (print, DWG, DXF, PDF, with or
    /// without blocks, in 2-D), the folders and files, the text mode and DWG version.
    /// </summary>
    public interface IHN_DxfConfigurationLogic
    {
        string GetBatchDrawingName();
        void SetBatchDrawingName(string name);
        bool GetBatchPrintFlag();
        void SetBatchPrintFlag(bool value);
        bool GetBatchDwgFlag();
        void SetBatchDwgFlag(bool value);
        bool GetBatchDxfFlag();
        void SetBatchDxfFlag(bool value);
        bool GetBatchPdfFlag();
        void SetBatchPdfFlag(bool value);
        bool Get2Dimensional();
        /// <summary>
        /// The lowercase name is part of the interface, so an implementation must use exactly this
        /// spelling.
        /// </summary>
        void set2Dimensional(bool value);
        bool GetBatchDwgOutWithBlocks();
        void SetBatchDwgOutWithBlocks(bool value);
        bool GetBatchDxfOutWithBlocks();
        void SetBatchDxfOutWithBlocks(bool value);
        string GetDxfFilePath();
        void SetDxfFilePath(string path);
        string GetDxfFile();
        void SetDxfFile(string file);
        string GetDwgFilePath();
        void SetDwgFilePath(string path);
        string GetDwgFile();
        void SetDwgFile(string file);
        string GetBatchPdfPath();
        void SetBatchPdfPath(string path);
        /// <summary>0 for OEM, 1 for ANSI.</summary>
        int GetTextMode();
        void SetTextMode(int mode);
        /// <summary>The id of the DWG version written (1 R2000, 2 R14, 3 R13, 4 R12, 8 R2004, 9 R2007, 10 R2010).</summary>
        int GetDwgVersion();
        void SetDwgVersion(int version);
        /// <summary>Opens the kernel's dialog of which article properties each layer shows.</summary>
        void OpenArticlePropertiesVisibilityDialog();
        /// <summary>Takes the layers of the DXF file as the layers the output is written on.</summary>
        void OnImportLayer(string dxfFile);
    }

    public class HN_DxfConfigurationLogic : HN_UserSettingsLogic, IHN_DxfConfigurationLogic
    {
        /// <summary>
        /// The base is constructed with "Dxf", and every key below goes through that base's Get and
        /// Set.
        /// </summary>
        public HN_DxfConfigurationLogic() : base("Dxf")
        {
        }

        /// <summary>
        /// Keys do not always match method names: the batch flags use "BatchPrint", "BatchDwg" and
        /// so on, and the block flags use "DwgWithBlocks" and "DxfWithBlocks".
        /// </summary>
        public string GetBatchDrawingName() { return Get("BatchDrawingName", string.Empty); }
        public void SetBatchDrawingName(string name) { Set("BatchDrawingName", name); }
        public bool GetBatchPrintFlag() { return Get("BatchPrint", false); }
        public void SetBatchPrintFlag(bool value) { Set("BatchPrint", value); }
        public bool GetBatchDwgFlag() { return Get("BatchDwg", false); }
        public void SetBatchDwgFlag(bool value) { Set("BatchDwg", value); }
        public bool GetBatchDxfFlag() { return Get("BatchDxf", false); }
        public void SetBatchDxfFlag(bool value) { Set("BatchDxf", value); }
        public bool GetBatchPdfFlag() { return Get("BatchPdf", false); }
        public void SetBatchPdfFlag(bool value) { Set("BatchPdf", value); }
        /// <summary>
        /// The key starts with a digit: "2Dimensional".
        /// </summary>
        public bool Get2Dimensional() { return Get("2Dimensional", false); }
        public void set2Dimensional(bool value) { Set("2Dimensional", value); }
        public bool GetBatchDwgOutWithBlocks() { return Get("DwgWithBlocks", false); }
        public void SetBatchDwgOutWithBlocks(bool value) { Set("DwgWithBlocks", value); }
        public bool GetBatchDxfOutWithBlocks() { return Get("DxfWithBlocks", false); }
        public void SetBatchDxfOutWithBlocks(bool value) { Set("DxfWithBlocks", value); }
        public string GetDxfFilePath() { return Get("DxfFilePath", string.Empty); }
        public void SetDxfFilePath(string path) { Set("DxfFilePath", path); }
        public string GetDxfFile() { return Get("DxfFile", string.Empty); }
        public void SetDxfFile(string file) { Set("DxfFile", file); }
        public string GetDwgFilePath() { return Get("DwgFilePath", string.Empty); }
        public void SetDwgFilePath(string path) { Set("DwgFilePath", path); }
        public string GetDwgFile() { return Get("DwgFile", string.Empty); }
        public void SetDwgFile(string file) { Set("DwgFile", file); }
        public string GetBatchPdfPath() { return Get("BatchPdfPath", string.Empty); }
        public void SetBatchPdfPath(string path) { Set("BatchPdfPath", path); }
        /// <summary>
        /// The second arguments here are 0 for the text mode (OEM in the interface's terms) and 1
        /// for the DWG version (R2000 in its list).
        /// </summary>
        public int GetTextMode() { return Get("TextMode", 0); }
        public void SetTextMode(int mode) { Set("TextMode", mode); }
        public int GetDwgVersion() { return Get("DwgVersion", 1); }
        public void SetDwgVersion(int version) { Set("DwgVersion", version); }

        /// <summary>
        /// Nothing is read or stored here; the native kernel owns the dialog.
        /// </summary>
        public unsafe void OpenArticlePropertiesVisibilityDialog()
        {
            Module1.Dxf_EditArticlePropertiesVisibility();
        }

        public unsafe void OnImportLayer(string dxfFile)
        {
            // The file name is stored under "LayerFile", which no getter reads, before the kernel
            // imports the layers from it.
            Set("LayerFile", dxfFile);
            Module1.Dxf_ImportLayers(dxfFile);
        }
    }
}
