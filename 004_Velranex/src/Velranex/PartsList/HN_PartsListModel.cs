using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Velranex
{
    /// <summary>
    /// The parts list of a job as the kernel holds it: one part per item of the job, made of the
    /// item itself (its included part). The output tables list the selected items; the selection,
    /// the accumulated mode and the configuration are kept with the job.
    /// </summary>
    public unsafe class HN_PartsListModel : IHN_PartsListModel, IHN_PartList_TablesModel
    {
        private readonly HN_Job m_Job;
        private readonly HN_PL_Part m_CompletePartsList = new HN_PL_Part();
        private readonly List<IHN_PartList_Table> m_Tables = new List<IHN_PartList_Table>();
        private readonly H_PartsListInDGConfiguration* m_pConfiguration;
        private bool m_bAccumulatedMode;

        public HN_PartsListModel(HN_Job job)
        {
            m_Job = job;
            m_pConfiguration = global::Module1.H_Job_PartsListConfiguration(job.GetJob());
            m_bAccumulatedMode = global::Module1.PartsListConfiguration_Accumulated(m_pConfiguration);
            m_CompletePartsList.Name = job.NodeText();
            for (int i = 0; i < job.JobItemList.Count; i++)
            {
                HN_Item item = job.JobItemList[i];
                HN_PL_Part part = new HN_PL_Part { Name = item.NodeText() };
                part.AddIncludedPart(new HN_PL_IncludedPart());
                m_CompletePartsList.AddChildPart(part);
                // An item not yet deselected in the parts list is in the output.
                part.SelectWithPropagationToIncludedPartsAndGraphicsRepresentations(!(global::Module1.VelranexObject_GetValue(item.GetHPObject(), "PartsListDeselected") is bool deselected && deselected));
                part.ValidateParentSelection();
            }
            m_Tables.Add(new PartsTable(this));
        }

        public HN_PL_Part GetCompletePartsList()
        {
            return m_CompletePartsList;
        }

        /// <summary>The job's items have no graphic objects here: the connectors hold none.</summary>
        public HN_PL_PartConnectorComposition GetCompleteConnectors()
        {
            return new HN_PL_PartConnectorComposition(null);
        }

        public IHN_PartList_TablesModel GetTablesModel()
        {
            return this;
        }

        public IHN_PartList_Table GetTableByType(E_PartListTable type)
        {
            return m_Tables.FirstOrDefault(t => t.Type == type);
        }

        public List<IHN_PartList_Table> GetTables()
        {
            return m_Tables;
        }

        public void SetVisible(E_PartListTable type, bool visible)
        {
            IHN_PartList_Table table = GetTableByType(type);
            if (table != null)
            {
                global::Module1.PartsListTypeConfiguration_SetVisible(table.GetNativeTypeConfiguration(), visible);
            }
        }

        public bool AcumulatedMode()
        {
            return m_bAccumulatedMode;
        }

        public void SetAccumulatedMode(bool accumulatedMode)
        {
            m_bAccumulatedMode = accumulatedMode;
        }

        public H_PartsListInDGConfiguration* GetConfigurationCopy()
        {
            H_PartsListInDGConfiguration* copy = (H_PartsListInDGConfiguration*)global::Module1.@new(72UL);
            global::Module1.PartsListConfiguration_Copy(copy, m_pConfiguration);
            return copy;
        }

        public void SetConfiguration(H_PartsListInDGConfiguration* configuration)
        {
            global::Module1.PartsListConfiguration_Copy(m_pConfiguration, configuration);
        }

        public void Save()
        {
            global::Module1.PartsListConfiguration_SetAccumulated(m_pConfiguration, m_bAccumulatedMode);
        }

        /// <summary>Each item keeps whether the user took it out of the parts list.</summary>
        public void SaveModifiedSelection()
        {
            List<HN_PL_Part> parts = m_CompletePartsList.GetChildrenParts();
            for (int i = 0; i < parts.Count; i++)
            {
                global::Module1.VelranexObject_SetValue(m_Job.JobItemList[i].GetHPObject(), "PartsListDeselected", !parts[i].Selected());
            }
        }

        /// <summary>The job keeps the items its parts list was made of, to tell when the list is out of date.</summary>
        public void SaveContructionAndPartsListsContentHash()
        {
            string content = string.Join("\n", Enumerable.Range(0, m_Job.JobItemList.Count).Select(i => m_Job.JobItemList[i].Code + "\t" + m_Job.JobItemList[i].Quantity));
            global::Module1.VelranexObject_SetValue(m_Job.GetHPObject(), "PartsListContentHash", content.GetHashCode());
        }

        /// <summary>The parts table: a row per selected item (accumulated: per code, the quantities added).</summary>
        private sealed class PartsTable : IHN_PartList_Table
        {
            private readonly HN_PartsListModel m_Model;

            public PartsTable(HN_PartsListModel model)
            {
                m_Model = model;
            }

            public E_PartListTable Type => E_PartListTable._Parts;

            public bool Visible => global::Module1.PartsListTypeConfiguration_Visible(GetNativeTypeConfiguration());

            public H_PartsListTypeConfiguration* GetNativeTypeConfiguration()
            {
                return global::Module1.PartsListConfiguration_Type(m_Model.m_pConfiguration, (int)Type);
            }

            public IList GetRows()
            {
                BindingList<HN_PL_ItemRow> rows = new BindingList<HN_PL_ItemRow>();
                List<HN_PL_Part> parts = m_Model.m_CompletePartsList.GetChildrenParts();
                for (int i = 0; i < parts.Count; i++)
                {
                    HN_PL_IncludedPart includedPart = parts[i].GetIncludedPart()[0];
                    if (!includedPart.Selected())
                    {
                        continue;
                    }
                    HN_Item item = m_Model.m_Job.JobItemList[i];
                    HN_PL_ItemRow same = m_Model.m_bAccumulatedMode ? rows.FirstOrDefault(r => r.Code == item.Code) : null;
                    if (same != null)
                    {
                        same.Quantity += item.Quantity;
                    }
                    else
                    {
                        rows.Add(new HN_PL_ItemRow(includedPart, item));
                    }
                }
                return rows;
            }
        }
    }

    /// <summary>A row of the parts table: the item a part of the list comes from.</summary>
    public class HN_PL_ItemRow : HN_PartList_Part
    {
        public HN_PL_ItemRow(HN_PL_IncludedPart owner, HN_Item item)
            : base(owner)
        {
            Number = item.ItemNumber;
            Code = item.Code;
            Description = item.Description;
            Quantity = item.Quantity;
        }

        public string Number { get; }

        public string Code { get; }

        public string Description { get; }

        public double Quantity { get; set; }
    }
}
