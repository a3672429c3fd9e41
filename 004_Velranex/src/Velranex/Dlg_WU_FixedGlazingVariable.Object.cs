using System.Windows.Forms;

namespace Velranex
{
    /// <summary>The fixed glazing of the variable: its type and data shown, the user's input written back.</summary>
    public partial class Dlg_WU_FixedGlazingVariable
    {
        public virtual unsafe void Init(H_VariableExpression* AVarExpr)
        {
            m_pVariableExpression = AVarExpr;
        }

        /// <summary>The boxes and the fields of the expression they show.</summary>
        private (TextBox box, string field)[] Fields => new[]
        {
            (tbVarName, "name"), (tbName, "glazing"), (tbDescription, "description"), (tbTotalThick, "totalThickness"),
            (tbComp, "composition"), (tbInfillThick, "infillThickness"), (tbPrice, "price"), (tbUg, "ug"),
            (tbTl, "tl"), (tbg, "g"), (tbAlphaPS, "alphaPS"), (TXT_Psi, "psi"),
        };

        /// <summary>Shows the glazing's type (quietly: the type's change handler stays out) and data.</summary>
        private unsafe void InitVarFixedGlazingExpr()
        {
            m_bDeactivateSelIndexChanged = true;
            Module1.SelectComboBoxItemByID(cbType, (int)global::Module1.FixedGlazingExpr_Type(GetVarFixedGlazingExpr()));
            m_bDeactivateSelIndexChanged = false;
            foreach ((TextBox box, string field) in Fields)
            {
                box.Text = global::Module1.VariableExpr_Value(GetVarExpr(), field);
            }
        }

        public virtual unsafe void SaveControlsToObjects()
        {
            foreach ((TextBox box, string field) in Fields)
            {
                global::Module1.VariableExpr_SetValue(GetVarExpr(), field, box.Text);
            }
        }
    }
}
