/*
 * Hosts a Dlg_WU_PieceArticleTabsCtrl in a window with Ok and Cancel buttons. The constructor
 * builds a panel and the buttons and translates the texts from the group given. AddPieceArticleDlg
 * puts an editor in the panel, replacing whatever was shown before. Ok closes only after the
 * editor accepts its input and has saved it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// A piece article's editor in a window of its own (edited from a job): Ok keeps the data
    /// entered once they are valid and closes with Yes.
    /// </summary>
    public class Dlg_WF_PieceArticleTabsCtrl : Form
    {
        private readonly Panel PNL_Main;
        /// <summary>
        /// The editor added last; BT_Ok_Click validates and saves through it.
        /// </summary>
        private Dlg_WU_PieceArticleTabsCtrl m_PieceArticleDlg;

        /// <summary>The title comes from the language texts of the group given.</summary>
        public Dlg_WF_PieceArticleTabsCtrl(string languageTextGroup)
        {
            PNL_Main = new Panel { Name = "PNL_Main", Dock = DockStyle.Fill };
            // Ok has no DialogResult of its own, so a click leaves the window open unless
            // BT_Ok_Click sets Yes.
            Button ok = new Button { Name = "BT_Ok", Text = "Ok" };
            Button cancel = new Button { Name = "BT_Cancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += BT_Ok_Click;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(PNL_Main);
            Controls.Add(buttons);
            CancelButton = cancel;
            ClientSize = new Size(1060, 760);
            StartPosition = FormStartPosition.CenterParent;
            HN_Translation translation = new HN_Translation(languageTextGroup);
            Text = translation.TransStatic(0, "__Piece article");
            ok.Text = translation.TransDefButton(1, ok.Text);
            cancel.Text = translation.TransDefButton(2, cancel.Text);
            translation.Dispose();
        }

        public void AddPieceArticleDlg(Dlg_WU_PieceArticleTabsCtrl pieceArticleDlg)
        {
            m_PieceArticleDlg = pieceArticleDlg;
            pieceArticleDlg.Dock = DockStyle.Fill;
            // Clears the panel first so only one editor is ever shown.
            PNL_Main.Controls.Clear();
            PNL_Main.Controls.Add(pieceArticleDlg);
        }

        private void BT_Ok_Click(object sender, EventArgs e)
        {
            // With no editor added, Ok closes with Yes and nothing is saved.
            if (m_PieceArticleDlg == null || m_PieceArticleDlg.CheckValidityOfDialogInputData())
            {
                m_PieceArticleDlg?.SaveControlsToObjects();
                // Setting DialogResult on a modal form closes it.
                DialogResult = DialogResult.Yes;
            }
        }
    }
}
