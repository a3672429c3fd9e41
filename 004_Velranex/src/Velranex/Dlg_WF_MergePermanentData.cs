/*
 * Builds a compare-and-merge form entirely in code around one DiffViewModel. Two trees, one for
 * each side, are filled from the model's top node. The navigation and take-over buttons call the
 * model directly. The label of remaining differences is refreshed whenever the model raises
 * MergedChanged. Ok and Cancel close the form through their DialogResult, leaving the merged state
 * in the model for the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.AdvTree;
using HMerge;
using HMerge.View;

namespace Velranex
{
    /// <summary>
    /// The compare and merge of two records of the permanent data: the current record on the left,
    /// the record of the data being integrated on the right, the rows that differ marked. A double
    /// click on a row or the buttons take the integrated value over into the current record; Ok
    /// keeps the merged record.
    /// </summary>
    public class Dlg_WF_MergePermanentData : Form
    {
        private readonly DiffViewModel m_Diff;
        private readonly Label LBL_Differences;

        public Dlg_WF_MergePermanentData(DiffViewModel diff, string title)
        {
            m_Diff = diff;
            AdvTree leftTree = NewTree("TRV_Current");
            AdvTree rightTree = NewTree("TRV_Integrated");
            SplitContainer split = new SplitContainer { Name = "SPC_Trees", Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(leftTree);
            split.Panel2.Controls.Add(rightTree);

            LBL_Differences = new Label { Name = "LBL_Differences", AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.Add(NewButton("BT_Previous", "__Previous difference", (s, e) => m_Diff.MoveToPreviousDifference()));
            buttons.Controls.Add(NewButton("BT_Next", "__Next difference", (s, e) => m_Diff.MoveToNextDifference()));
            buttons.Controls.Add(NewButton("BT_TakeOver", "__Take over", (s, e) => m_Diff.MergeLeft()));
            buttons.Controls.Add(NewButton("BT_TakeOverAll", "__Take over all", (s, e) => m_Diff.MergeAllLeft()));
            buttons.Controls.Add(LBL_Differences);
            // Ok and Cancel get no click handler; their DialogResult closes the modal form with
            // that result, and AcceptButton and CancelButton bind them to Enter and Esc.
            Button ok = NewButton("BT_Ok", "Ok", null);
            ok.DialogResult = DialogResult.OK;
            Button cancel = NewButton("BT_Cancel", "Cancel", null);
            cancel.DialogResult = DialogResult.Cancel;
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;

            // Docking is laid out in reverse order of adding, so the button panel takes the bottom
            // first and the split fills what remains.
            Controls.Add(split);
            Controls.Add(buttons);
            Name = "Dlg_WF_MergePermanentData";
            Text = title;
            ClientSize = new Size(900, 600);
            StartPosition = FormStartPosition.CenterParent;

            ShowSide(leftTree, Side.Left);
            ShowSide(rightTree, Side.Right);
            // The handler recounts after every merge; the direct call fills the label before any
            // merge happens.
            m_Diff.MergedChanged += (s, e) => ShowDifferencesCount();
            ShowDifferencesCount();
        }

        /// <summary>The number of values in which the two records still differ.</summary>
        public int DifferencesCount => m_Diff.GetDifferencesCount();

        private void ShowSide(AdvTree tree, Side side)
        {
            CustomCompositeNodeView top = new CustomCompositeNodeView();
            // Both trees share the same model and top node; only the side argument differs.
            top.Initialize(m_Diff, m_Diff.TopNodeViewModel, side);
            tree.Nodes.Add(top.Node);
            // The node is already in the tree when the view is notified, and it is expanded only
            // after that.
            top.NotifyAddedToTree();
            top.Node.Expand();
        }

        private void ShowDifferencesCount()
        {
            // E.g. three remaining differences show as "3 __differences".
            LBL_Differences.Text = DifferencesCount + " __differences";
        }

        private static AdvTree NewTree(string name)
        {
            AdvTree tree = new AdvTree { Name = name, Dock = DockStyle.Fill };
            tree.Columns.Add(new DevComponents.AdvTree.ColumnHeader { Name = "Name", Text = "__Name" });
            // The value column stretches to take the width the name column leaves.
            tree.Columns.Add(new DevComponents.AdvTree.ColumnHeader { Name = "Value", Text = "__Value", StretchToFill = true });
            return tree;
        }

        private static Button NewButton(string name, string text, EventHandler click)
        {
            Button button = new Button { Name = name, Text = text, AutoSize = true };
            // A null handler leaves the button with no click code, as for Ok and Cancel.
            if (click != null)
            {
                button.Click += click;
            }
            return button;
        }
    }
}
