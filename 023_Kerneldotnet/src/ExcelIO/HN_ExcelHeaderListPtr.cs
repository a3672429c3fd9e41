using System;
using System.Collections.Generic;

namespace Kernel.dotnet
{
    /// <summary>
    /// The layouts (Excel headers) of a job's price details.
    /// </summary>
    public unsafe class HN_ExcelHeaderListPtr
    {
        private readonly H_ExcelHeaderList* _pointer;

        public HN_ExcelHeaderListPtr(H_ExcelHeaderList* t)
        {
            _pointer = t;
        }

        public List<HN_ExcelHeaderPtr> ExcelHeaders
        {
            get
            {
                List<HN_ExcelHeaderPtr> headers = new List<HN_ExcelHeaderPtr>();
                foreach (IntPtr header in Module1.ExcelHeaderList_Headers(_pointer))
                    headers.Add(new HN_ExcelHeaderPtr((H_ExcelHeader*)header.ToPointer()));
                return headers;
            }
        }

        /// <summary>
        /// A new layout with the title, with its label and sum entries, added at the end.
        /// </summary>
        public HN_ExcelHeaderPtr CreateNewExcelHeader(string title)
        {
            H_ExcelHeader* header = (H_ExcelHeader*)Module1.@new(208ul);
            fixed (char* text = title ?? string.Empty)
            {
                Module1.ExcelHeader_Construct(header, text);
            }
            Module1.ExcelHeaderList_Add(_pointer, header);
            return new HN_ExcelHeaderPtr(header);
        }

        /// <summary>Takes the layout out of the list and frees it.</summary>
        public void RemoveExcelHeader(HN_ExcelHeaderPtr header)
        {
            if (header == null)
                return;
            Module1.ExcelHeaderList_Remove(_pointer, header.ToPointer());
            header.Release();
        }
    }

    public sealed unsafe partial class HN_ExcelHeaderPtr
    {
        /// <summary>The layout's entries (columns): the labels, the costs, the sums.</summary>
        public List<HN_ExcelHeaderEntryPtr> Entries
        {
            get
            {
                List<HN_ExcelHeaderEntryPtr> entries = new List<HN_ExcelHeaderEntryPtr>();
                foreach (IntPtr entry in Module1.ExcelHeader_Entries(Module1.fpg(this.ToPointer())))
                    entries.Add(new HN_ExcelHeaderEntryPtr((H_ExcelHeaderEntry*)entry.ToPointer()));
                return entries;
            }
        }

        /// <summary>Gives each entry the look of the column at its index.</summary>
        public void SetEntriesStyles(List<HN_ExcelEntryStyle> styles)
        {
            List<HN_ExcelHeaderEntryPtr> entries = Entries;
            for (int i = 0; i < entries.Count && i < styles.Count; i++)
            {
                Module1.ExcelHeaderEntry_SetStyles(entries[i].ToPointer(),
                    styles[i].TextStyle == null ? null : styles[i].TextStyle.ToPointer(),
                    styles[i].NumberStyle == null ? null : styles[i].NumberStyle.ToPointer(),
                    styles[i].SumStyle == null ? null : styles[i].SumStyle.ToPointer());
            }
        }
    }
}
