namespace Velranex
{
    /// <summary>Shows the variable of the job item and writes the user's input back to it.</summary>
    public partial class Dlg_WU_ArticleVariable
    {
        public virtual unsafe void InitControlsFromObject()
        {
            BeforeInitControlsFromObject();
            H_VariableExpression* expression = GetVarExpr();
            VariableExprFields.Show(expression, tbName, chkExportVariable);
            tbExpression.Text = global::Module1.VariableExpr_Value(expression, "expression");
            tbValue.Text = global::Module1.VariableExpr_Value(expression, "value");
            rbPieceArticle.Checked = global::Module1.VariableExpr_Value(expression, "articleType") == "piece";
            rbLengthArticle.Checked = !rbPieceArticle.Checked;
            AfterInitControlsFromObject();
        }

        /// <summary>Chooses the article, piece or length as the radio buttons say, as the value.</summary>
        private void btnType_DoClick()
        {
            string code = HN_CodePicker.Pick(this, gbArticle.Text, global::Module1.Article_Codes(rbPieceArticle.Checked));
            if (code != null)
            {
                tbValue.Text = code;
            }
        }

        /// <summary>Shows the help of the variable's expression.</summary>
        private unsafe void btnHelp_DoClick()
        {
            Module1.ShowRtfViewerWF(global::Module1.VariableExpr_Help(GetVarExpr()));
        }

        public virtual unsafe void SaveControlsToObjects()
        {
            H_VariableExpression* expression = GetVarExpr();
            VariableExprFields.Save(expression, tbName, chkExportVariable);
            global::Module1.VariableExpr_SetValue(expression, "expression", tbExpression.Text);
            global::Module1.VariableExpr_SetValue(expression, "value", tbValue.Text);
            global::Module1.VariableExpr_SetValue(expression, "articleType", rbPieceArticle.Checked ? "piece" : "length");
        }
    }
}
