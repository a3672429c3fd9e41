using System;

namespace Velranex
{
    /// <summary>
    /// The database code variable: its type, its value (a code chosen from the permanent data) or
    /// an expression, and the colours of a dual colour code.
    /// </summary>
    public partial class Dlg_WU_DbTypIdVariable
    {
        /// <summary>Puts the dual colour display in its panel and lists the data types.</summary>
        private void Dlg_WU_DbTypIdVariable_Load(object sender, EventArgs e)
        {
            if (m_DualColorCtrl == null)
            {
                m_DualColorCtrl = new Dlg_WU_DualColorCtrl();
                PNL_Color.Controls.Add(m_DualColorCtrl);
                m_DualColorCtrl.ResizeInParent();
            }
            bNoEvent = true;
            using (HN_SelectItemList types = new HN_SelectItemList())
            {
                types.IsOwner = false;
                HN_PermanentDataListItem kinds = Dlg_WF_Main.Manager.AllPermanentDataList;
                for (int i = 0; i < kinds.Count; i++)
                {
                    HN_PermanentDataItem kind = kinds.GetItem(i);
                    types.Add(new HN_SelectItem((int)kind.ID, kind.Name));
                }
                Module1.PopulateComboBoxWithSelectList(cbType, types);
            }
            bNoEvent = false;
        }

        /// <summary>Value mode shows the code and its picker; expression mode the expression box.</summary>
        private void SwitchExprValue(bool valueMode)
        {
            bExprValue = !valueMode;
            tbValue.Visible = valueMode;
            btnSel.Visible = valueMode;
            tbExpr.Visible = !valueMode;
        }

        private void Text_Leave(object sender, EventArgs e)
        {
            if (!bNoEvent)
            {
                SaveControlsToObjects();
            }
        }

        /// <summary>Chooses a code of the variable's type from the permanent data.</summary>
        private unsafe void btnSel_DoClick()
        {
            string code = HN_CodePicker.Pick(this, gbDatabaseCode.Text, global::Module1.PermanentData_Codes(Module1.GetIDFromComboBox(cbType)));
            if (code != null)
            {
                tbValue.Text = code;
            }
        }

        /// <summary>A value needs a name; a code needs its type.</summary>
        public virtual bool DoValidation()
        {
            return tbName.Text.Length > 0 && (bExprValue || cbType.SelectedIndex >= 0 || tbValue.Text.Length == 0);
        }

        public virtual unsafe void InitControlsFromObject()
        {
            BeforeInitControlsFromObject();
            bNoEvent = true;
            H_VariableExpression* expression = GetVarExpr();
            VariableExprFields.Show(expression, tbName, chkExportVariable);
            tbValue.Text = global::Module1.VariableExpr_Value(expression, "value");
            tbExpr.Text = global::Module1.VariableExpr_Value(expression, "expression");
            tb_Description.Text = global::Module1.VariableExpr_Value(expression, "description");
            TXT_SurfaceFinishOrderCode.Text = global::Module1.VariableExpr_Value(expression, "orderCode");
            Module1.SelectComboBoxItemByID(cbType, (int)global::Module1.nad(global::Module1.mlg(GetVarDbTypIdExpr())));
            SwitchExprValue(global::Module1.VariableExpr_Value(expression, "isExpression") != "1");
            bNoEvent = false;
            AfterInitControlsFromObject();
        }

        public virtual unsafe void SaveControlsToObjects()
        {
            H_VariableExpression* expression = GetVarExpr();
            VariableExprFields.Save(expression, tbName, chkExportVariable);
            global::Module1.VariableExpr_SetValue(expression, "value", tbValue.Text);
            global::Module1.VariableExpr_SetValue(expression, "expression", tbExpr.Text);
            global::Module1.VariableExpr_SetValue(expression, "description", tb_Description.Text);
            global::Module1.VariableExpr_SetValue(expression, "orderCode", TXT_SurfaceFinishOrderCode.Text);
            global::Module1.VariableExpr_SetValue(expression, "isExpression", bExprValue ? "1" : "0");
        }
    }
}
