using System;

namespace Kernel.dotnet
{
    /// <summary>
    /// Wraps the native data of a report made with the report generator: its definitions (global
    /// data), its fields' data (report data), its text, its compiled code and its starting
    /// location.
    /// </summary>
    public unsafe class WYSIWYGDataPtr
    {
        protected HP_WYSIWYGData* pointer;

        public WYSIWYGDataPtr(HP_WYSIWYGData* t)
        {
            pointer = t;
        }

        public virtual HP_WYSIWYGData* ToPointer()
        {
            return pointer;
        }

        /// <summary>
        /// New, empty data; the caller releases it.
        /// </summary>
        public static WYSIWYGDataPtr Create()
        {
            return new WYSIWYGDataPtr(Module1.WYSIWYGData_New());
        }

        public byte[] GetGlobalData() { return Module1.WYSIWYGData_Get(pointer, 0); }
        public void SetGlobalData(byte[] data) { Module1.WYSIWYGData_Set(pointer, 0, data); }
        public byte[] GetReportData() { return Module1.WYSIWYGData_Get(pointer, 1); }
        public void SetReportData(byte[] data) { Module1.WYSIWYGData_Set(pointer, 1, data); }
        public byte[] GetReportText() { return Module1.WYSIWYGData_Get(pointer, 2); }
        public void SetReportText(byte[] data) { Module1.WYSIWYGData_Set(pointer, 2, data); }
        public byte[] GetReportDLL() { return Module1.WYSIWYGData_Get(pointer, 3); }
        public void SetReportDLL(byte[] data) { Module1.WYSIWYGData_Set(pointer, 3, data); }

        public string GetStartingLocation()
        {
            char* name = Module1.WYSIWYGData_GetStartingLocation(pointer);
            return name == null ? string.Empty : new string(name);
        }

        public void SetStartingLocation(string name)
        {
            fixed (char* text = name ?? string.Empty)
            {
                Module1.WYSIWYGData_SetStartingLocation(pointer, text);
            }
        }

        /// <summary>
        /// Copies all the data into the other.
        /// </summary>
        public void CopyTo(WYSIWYGDataPtr other)
        {
            Module1.WYSIWYGData_Copy(other.pointer, pointer);
        }

        public void Release()
        {
            Module1.WYSIWYGData_Release(pointer);
            pointer = null;
        }
    }

    /// <summary>
    /// Wraps a native text of the permanent data in its languages; a report generator's text
    /// holds its WYSIWYG data.
    /// </summary>
    public unsafe class HM_LanguageTextPtr
    {
        protected HM_LanguageText* pointer;

        public HM_LanguageTextPtr(HM_LanguageText* t)
        {
            pointer = t;
        }

        public WYSIWYGDataPtr GetWYSIWYGData()
        {
            return new WYSIWYGDataPtr(Module1.LanguageText_WYSIWYGData(pointer));
        }

        /// <summary>
        /// Starts the walk of the entries of a choice list over again.
        /// </summary>
        public void ResetList()
        {
            Module1.LanguageText_ResetList(pointer);
        }

        /// <summary>
        /// The next entry of a choice list in the language: its short and long text and its id;
        /// false after the last.
        /// </summary>
        public bool NextChoice(ref string text, ref string longText, ref int id, int language)
        {
            char* shortChars;
            char* longChars;
            int entry;
            if (!Module1.LanguageText_NextChoice(pointer, language, &shortChars, &longChars, &entry))
                return false;
            text = new string(shortChars);
            longText = new string(longChars);
            id = entry;
            return true;
        }

        /// <summary>
        /// The short text of the entry with the id in the language, or "".
        /// </summary>
        public string GetTextfromLanguageAndId(int language, int id)
        {
            return new string(Module1.LanguageText_TextOf(pointer, language, id));
        }
    }

    /// <summary>
    /// The history of an object of the permanent data: its changes.
    /// </summary>
    public unsafe class HP_BasisPtr : BasisHandle
    {
        public HP_BasisPtr(HP_Basis* t) : base(t)
        {
        }

        public System.Collections.Generic.List<HP_ChangePtr> GetChanges()
        {
            System.Collections.Generic.List<HP_ChangePtr> changes = new System.Collections.Generic.List<HP_ChangePtr>();
            int count = Module1.Basis_ChangeCount(pointer);
            for (int i = 0; i < count; i++)
            {
                changes.Add(new HP_ChangePtr(Module1.Basis_Change(pointer, i)));
            }
            return changes;
        }
    }

    /// <summary>
    /// One change of a history: when it was made and what it was.
    /// </summary>
    public unsafe class HP_ChangePtr : ChangeHandle
    {
        public HP_ChangePtr(HP_Change* t) : base(t)
        {
        }

        public DateTime Date()
        {
            return DateTime.FromBinary(Module1.Change_Date(pointer));
        }

        public string Description()
        {
            char* text = Module1.Change_Description(pointer);
            return text == null ? string.Empty : new string(text);
        }
    }
}
