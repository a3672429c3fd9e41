extern alias HNMappers;

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HMerge;
using HMerge.Base;
using Mappers = HNMappers::HN_Mappers;

namespace Velranex
{
    /// <summary>
    /// The integration of permanent data (the ribbon's data integrator): a record of the current
    /// permanent data is compared with the record of the same code in the data being integrated.
    /// The record's mapper reads both records into trees, the compare view shows them side by
    /// side, and with Ok the mapper writes the merged tree back into the current record.
    /// </summary>
    public static unsafe class HN_DataIntegrator
    {
        /// <summary>How a kind of record is read into a tree and a tree written back into a record.</summary>
        private sealed class Kind
        {
            public Func<IntPtr, ICompositeNode> ToNodes;
            public Action<ICompositeNode, IntPtr> ToObject;
        }

        private static readonly Dictionary<string, Kind> Kinds = new Dictionary<string, Kind>
        {
            ["Layer"] = new Kind
            {
                ToNodes = record => new Mappers.HN_Layer_Mapper().ToNodes((Mappers.H_Layer*)record),
                ToObject = (tree, record) => new Mappers.HN_Layer_Mapper().ToObject(tree, (Mappers.HP_Layer*)record),
            },
            ["Currency"] = new Kind
            {
                ToNodes = record => new Mappers.HN_Currency_Mapper().ToNodes((Mappers.H_Currency*)record),
                ToObject = (tree, record) => new Mappers.HN_Currency_Mapper().ToObject(tree, (Mappers.H_Currency*)record),
            },
            ["LanguageText"] = new Kind
            {
                ToNodes = record => new Mappers.HN_LanguageText_Mapper().ToNodes((Mappers.HP_LanguageText*)record),
                ToObject = (tree, record) => new Mappers.HN_LanguageText_Mapper().ToObject(tree, (Mappers.HP_LanguageText*)record),
            },
            ["NodeType"] = new Kind
            {
                ToNodes = record => new Mappers.HN_NodeType_Mapper().ToNodes((Mappers.HM_NodeType*)record),
                ToObject = (tree, record) => new Mappers.HN_NodeType_Mapper().ToObject(tree, (Mappers.HM_NodeType*)record),
            },
            // 027's mappers of these kinds read a record only: the records are compared, not written back.
            ["EdgeType"] = new Kind { ToNodes = record => new Mappers.HN_EdgeType_Mapper().ToNodes((Mappers.HM_EdgeType*)record) },
            ["DynamicSelection"] = new Kind { ToNodes = record => new Mappers.HN_DynamicSelection_Mapper().ToNodes((Mappers.HP_DynamicSelection*)record) },
            ["Gap2Method"] = new Kind { ToNodes = record => new Mappers.HN_Gap2Method_Mapper().ToNodes((Mappers.HM_Gap2Method*)record) },
        };

        /// <summary>
        /// Lets the user choose a record of the kind that the data being integrated holds too, and
        /// compares the two.
        /// </summary>
        public static void Integrate(IWin32Window owner, string kind, string title)
        {
            string code = HN_CodePicker.Pick(owner, title, global::Module1.IntegratedData_Codes(kind));
            if (code != null)
            {
                Compare(owner, kind, global::Module1.IntegratedData_Record(kind, code, false), global::Module1.IntegratedData_Record(kind, code, true), title + " " + code);
            }
        }

        /// <summary>
        /// Shows the current record (left) beside the integrated one (right); with Ok the current
        /// record takes the merged values where the kind's mapper writes a record. True when the
        /// record was merged.
        /// </summary>
        public static bool Compare(IWin32Window owner, string kind, IntPtr current, IntPtr integrated, string title)
        {
            Kind mapper = Kinds[kind];
            // The kernel's drawings of a compared value are shown by the program's own view.
            MergeUtils.GraphicsDataCreator = new HN_Mappers.HN_GraphicsDataCreator();
            DiffViewModel diff = new DiffViewModel(mapper.ToNodes(current), new List<IChangeInfo>(), mapper.ToNodes(integrated), new List<IChangeInfo>());
            using (Dlg_WF_MergePermanentData dialog = new Dlg_WF_MergePermanentData(diff, title))
            {
                if (dialog.ShowDialog(owner) != DialogResult.OK || mapper.ToObject == null)
                {
                    return false;
                }
            }
            mapper.ToObject((ICompositeNode)diff.TopNodeViewModel.LeftTreeResult, current);
            return true;
        }
    }
}
