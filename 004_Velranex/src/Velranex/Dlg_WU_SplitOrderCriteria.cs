/*
 * User control that shows one tab per split-order criteria set, each tab hosting a
 * Dlg_WU_SplitOrderCriteriaSet editor bound to an unmanaged item set. The constructor stores the
 * criteria pointer and manager, hooks translation onto the child controls, sets the tooltips and
 * then calls InitControlsFromObject. If any of these steps throws, the control is disposed before
 * the exception leaves. AddNewCriteriaTab appends and selects a tab. The delete button removes the
 * selected tab together with its unmanaged set, but clears the last remaining tab instead of
 * removing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velranex
{
    public unsafe partial class Dlg_WU_SplitOrderCriteria : System.Windows.Forms.UserControl
    {
        private HN_Manager m_pManager;
        /// <summary>
        /// Raw pointer to the criteria being edited. Its type index is passed to each deletion, and
        /// Dispose here does not release it.
        /// </summary>
        private H_SplitOrderCriteria* m_SplitOrderCriteria;
        private System.Windows.Forms.TabControl CriteriaTabs;
        private System.Windows.Forms.TabPage tabItem;
        private System.Windows.Forms.Button BTN_Delete_current_criteria;
        private System.Windows.Forms.Button BTN_Add_new_criteria;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.ComponentModel.IContainer components;

        private void Translate()
        {
            HN_Translation translation = new HN_Translation("WF_SPLITOR");
            // These calls replace the designer tooltips, passing the designer strings alongside
            // each resource id.
            toolTip1.SetToolTip(BTN_Delete_current_criteria, translation.TransStatic((int)HN_Translation.fn_SplitOrderCriteria.BTN_DELETE_CURRENT_CRITERIA, "__Remove current criteria"));
            toolTip1.SetToolTip(BTN_Add_new_criteria, translation.TransStatic((int)HN_Translation.fn_SplitOrderCriteria.BTN_ADD_NEW_CRITERIA, "__Add new criteria"));
            translation.Dispose();
        }

        private void AddNewCriteriaTab(H_SplitOrderCriteriaItemSet* rSplitOrderCriteriaItemSet)
        {
            System.Windows.Forms.TabPage rTabPage = new System.Windows.Forms.TabPage();
            // The page is added and selected before it is configured, so the count below already
            // includes it. With two existing tabs, the new page is named "rTabPage3".
            CriteriaTabs.Controls.Add(rTabPage);
            CriteriaTabs.SelectedTab = rTabPage;

            rTabPage.BackColor = System.Drawing.SystemColors.Window;
            rTabPage.ForeColor = System.Drawing.SystemColors.WindowText;
            int count = CriteriaTabs.Controls.Count;
            rTabPage.Name = "rTabPage" + count.ToString();
            rTabPage.Padding = new System.Windows.Forms.Padding(3);
            rTabPage.Size = new System.Drawing.Size(100, 100);
            rTabPage.Text = "Criteria";

            // Each page hosts its own editor for one unmanaged item set, and Dock Fill makes the
            // editor follow the page size.
            Dlg_WU_SplitOrderCriteriaSet rControl = new Dlg_WU_SplitOrderCriteriaSet(rSplitOrderCriteriaItemSet, rTabPage, m_pManager);
            rTabPage.Controls.Add(rControl);
            rControl.Visible = true;
            rControl.Dock = DockStyle.Fill;
        }

        private void BTN_Delete_current_criteria_Click(object sender, System.EventArgs e)
        {
            // Criteria dialog control
            System.Windows.Forms.TabPage rTabPage = CriteriaTabs.SelectedTab;
            H_SplitOrderCriteriaItemSet* pSplitOrderCriteriaItemSet = null;

            if (rTabPage.Controls[0] is Dlg_WU_SplitOrderCriteriaSet rControl)
            {
                // The last tab is not removed: its editor is cleared with CleanUp, and the method
                // returns before any deletion.
                if (CriteriaTabs.TabPages.Count == 1)
                {
                    rControl.CleanUp();
                    return;
                }
                pSplitOrderCriteriaItemSet = rControl.GetSplitOrderCriteriaItemSet();
                // The unmanaged set is deleted only when the editor still holds one; the tab is
                // removed either way.
                if (pSplitOrderCriteriaItemSet != null)
                {
                    HV_SplitOrderManagement.DeleteSplitOrderCriteria(pSplitOrderCriteriaItemSet, m_SplitOrderCriteria->GetTypeIndex());
                }
            }
            // This is also reached when the page's first control is not a set editor, in which
            // case only the tab is removed.
            CriteriaTabs.TabPages.Remove(rTabPage);
        }

        public Dlg_WU_SplitOrderCriteria(H_SplitOrderCriteria* aSplitOrderCriteria, HN_Manager aManager)
        {
            // succeeded becomes true only after every step has run. If anything threw, the finally
            // block disposes the half-built control without catching the exception.
            bool succeeded = false;
            try
            {
                // Designer support
                InitializeComponent();

                // Store datas
                m_pManager = aManager;
                m_SplitOrderCriteria = aSplitOrderCriteria;

                // HN_Translation : ressource id of the translations
                HN_Translation translation = new HN_Translation("WF_SPLITOR");
                translation.InitEventOnTranslationControls(this.Controls);
                translation.Dispose();
                Translate();

                // Initialization
                this.InitControlsFromObject();
                succeeded = true;
            }
            finally
            {
                if (!succeeded)
                {
                    base.Dispose(true);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_WU_SplitOrderCriteria));
            this.BTN_Add_new_criteria = new System.Windows.Forms.Button();
            this.BTN_Delete_current_criteria = new System.Windows.Forms.Button();
            this.CriteriaTabs = new System.Windows.Forms.TabControl();
            this.tabItem = new System.Windows.Forms.TabPage();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.CriteriaTabs.SuspendLayout();
            this.SuspendLayout();
            // 
            // BTN_Add_new_criteria
            // 
            this.BTN_Add_new_criteria.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_Add_new_criteria.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BTN_Add_new_criteria.BackColor = System.Drawing.Color.Transparent;
            this.BTN_Add_new_criteria.FlatAppearance.BorderSize = 0;
            this.BTN_Add_new_criteria.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_Add_new_criteria.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Add_new_criteria.Image = ((System.Drawing.Image)(resources.GetObject("BTN_Add_new_criteria.Image")));
            this.BTN_Add_new_criteria.Location = new System.Drawing.Point(542, -1);
            this.BTN_Add_new_criteria.Name = "BTN_Add_new_criteria";
            this.BTN_Add_new_criteria.Size = new System.Drawing.Size(24, 24);
            this.BTN_Add_new_criteria.TabIndex = 69;
            this.BTN_Add_new_criteria.TabStop = false;
            this.toolTip1.SetToolTip(this.BTN_Add_new_criteria, "__Add new criteria");
            this.BTN_Add_new_criteria.UseVisualStyleBackColor = false;
            this.BTN_Add_new_criteria.Click += new System.EventHandler(this.BTN_Add_new_criteria_Click);
            // 
            // BTN_Delete_current_criteria
            // 
            this.BTN_Delete_current_criteria.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_Delete_current_criteria.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BTN_Delete_current_criteria.BackColor = System.Drawing.Color.Transparent;
            this.BTN_Delete_current_criteria.FlatAppearance.BorderSize = 0;
            this.BTN_Delete_current_criteria.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_Delete_current_criteria.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Delete_current_criteria.Image = ((System.Drawing.Image)(resources.GetObject("BTN_Delete_current_criteria.Image")));
            this.BTN_Delete_current_criteria.Location = new System.Drawing.Point(572, -1);
            this.BTN_Delete_current_criteria.Name = "BTN_Delete_current_criteria";
            this.BTN_Delete_current_criteria.Size = new System.Drawing.Size(24, 24);
            this.BTN_Delete_current_criteria.TabIndex = 70;
            this.BTN_Delete_current_criteria.TabStop = false;
            this.toolTip1.SetToolTip(this.BTN_Delete_current_criteria, "__Remove current criteria");
            this.BTN_Delete_current_criteria.UseVisualStyleBackColor = false;
            this.BTN_Delete_current_criteria.Click += new System.EventHandler(this.BTN_Delete_current_criteria_Click);
            // 
            // CriteriaTabs
            // 
            this.CriteriaTabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CriteriaTabs.Controls.Add(this.tabItem);
            this.CriteriaTabs.Location = new System.Drawing.Point(0, 4);
            this.CriteriaTabs.Margin = new System.Windows.Forms.Padding(0);
            this.CriteriaTabs.Name = "CriteriaTabs";
            this.CriteriaTabs.Padding = new System.Drawing.Point(0, 0);
            this.CriteriaTabs.SelectedIndex = 0;
            this.CriteriaTabs.Size = new System.Drawing.Size(600, 296);
            this.CriteriaTabs.TabIndex = 59;
            // 
            // tabItem
            // 
            this.tabItem.Location = new System.Drawing.Point(4, 22);
            this.tabItem.Margin = new System.Windows.Forms.Padding(0);
            this.tabItem.Name = "tabItem";
            this.tabItem.Size = new System.Drawing.Size(592, 270);
            this.tabItem.TabIndex = 1;
            this.tabItem.Text = "First criteria";
            this.tabItem.UseVisualStyleBackColor = true;
            // 
            // Dlg_WU_SplitOrderCriteria
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.BTN_Add_new_criteria);
            this.Controls.Add(this.BTN_Delete_current_criteria);
            this.Controls.Add(this.CriteriaTabs);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.MinimumSize = new System.Drawing.Size(600, 300);
            this.Name = "Dlg_WU_SplitOrderCriteria";
            this.Size = new System.Drawing.Size(600, 300);
            this.CriteriaTabs.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
