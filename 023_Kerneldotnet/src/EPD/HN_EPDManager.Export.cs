using System;
using System.Collections.Generic;

namespace Kernel.dotnet.EPD
{
    /// <summary>
    /// The export of environmental product declarations: the job items to declare, their material
    /// lists and the report template the declaration is printed with.
    /// </summary>
    public unsafe partial class HN_EPDManager
    {
        /// <summary>
        /// Takes the job items selected in the job, each with the information its declaration is
        /// filed under, and selects the first; false when none is selected.
        /// </summary>
        public bool InitJobItem()
        {
            _jobItems.Clear();
            _printInformation.Clear();
            _currentlyPrintedIndex = -1;
            if (_pJob == IntPtr.Zero)
                return false;
            foreach (IntPtr item in Module1.EPD_SelectedJobItems((H_Job*)_pJob.ToPointer()))
            {
                _jobItems.Add(item);
                _printInformation.Add(new HN_EPDJobInfo
                {
                    JobNumber = new string(Module1.EPD_JobItemText((H_JobItem*)item.ToPointer(), 0)),
                    JobItemNumber = new string(Module1.EPD_JobItemText((H_JobItem*)item.ToPointer(), 1)),
                    Description = new string(Module1.EPD_JobItemText((H_JobItem*)item.ToPointer(), 2)),
                    FileName = new string(Module1.EPD_JobItemText((H_JobItem*)item.ToPointer(), 3))
                });
            }
            return SetNextSelectedJobItem();
        }

        /// <summary>
        /// Makes the material list the declaration sums up, of the whole job (sumEPD) or of the
        /// current item, and collects the declaration's values with the transport distances;
        /// false when there is nothing to declare.
        /// </summary>
        public bool InitializeEPDCollection(bool sumEPD, List<KeyValuePair<string, double>> transportDistances)
        {
            if (_pJob == IntPtr.Zero)
                return false;
            SetTransportDistanceList(transportDistances);
            if (sumEPD)
            {
                DeleteMaterialList();
                CreateMaterialList();
                return Module1.EPD_Collect((H_Job*)_pJob.ToPointer(), null);
            }
            if (_currentlyPrintedIndex < 0 || _currentlyPrintedIndex >= _jobItems.Count)
                return false;
            JobItemDeleteMaterialList();
            JobItemCreateMaterialList();
            return Module1.EPD_Collect((H_Job*)_pJob.ToPointer(), CurrentJobItem);
        }

        /// <summary>
        /// The id of the report template the job's declarations (of the whole job with sumEPD) are
        /// printed with, or null when none is set.
        /// </summary>
        public string GetEPDTemplateTextID(bool sumEPD)
        {
            if (_pJob == IntPtr.Zero)
                return null;
            char* id = Module1.EPD_TemplateTextId((H_Job*)_pJob.ToPointer(), sumEPD);
            return id == null || *id == '\0' ? null : new string(id);
        }
    }
}
