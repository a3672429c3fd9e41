/*
 * Shows the article codes of one kind, piece or length, as a flat list in a modal window and hands
 * back the entry the user picks. The constructor only builds the window and takes its title from
 * the flag. FillArticleTreeView must be called before the dialog is shown, or the list stays
 * empty. SelNode is read after the dialog closes.
 */
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// Lets the user choose an article of the permanent data for the machining editor: a piece
    /// article (a sub-article to place) or a length article (the profile the article is placed on).
    /// </summary>
    public class Dlg_WU_IPA_ArticlePicker : Form
    {
        /// <summary>
        /// Kept so that FillArticleTreeView can pass the manager and the kind on to the shared
        /// FillArticles.
        /// </summary>
        private readonly HN_Manager m_pManager;
        private readonly bool m_bPieceArticles;
        private readonly TreeView treeViewArticles = new TreeView();
        private readonly Button BT_Ok = new Button();
        private readonly Button BT_Cancel = new Button();

        public Dlg_WU_IPA_ArticlePicker(HN_Manager manager, bool pieceArticles)
        {
            m_pManager = manager;
            m_bPieceArticles = pieceArticles;
            HN_Translation translation = new HN_Translation("IPA");
            Text = pieceArticles ? translation.TransStatic(92, "__Piece articles") : translation.TransStatic(93, "__Length articles");
            // The translation is only needed for the title, so it is released straight away.
            translation.Dispose();
            treeViewArticles.Name = "treeViewArticles";
            treeViewArticles.Dock = DockStyle.Fill;
            treeViewArticles.HideSelection = false;
            // A double-click on an entry closes the modal dialog with OK, the same as the OK
            // button, so SelNode then returns the clicked entry.
            treeViewArticles.NodeMouseDoubleClick += (s, e) => DialogResult = DialogResult.OK;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            BT_Cancel.Name = "BT_Cancel";
            BT_Cancel.Text = "__Cancel";
            BT_Cancel.DialogResult = DialogResult.Cancel;
            BT_Ok.Name = "BT_Ok";
            BT_Ok.Text = "__OK";
            BT_Ok.DialogResult = DialogResult.OK;
            // With right-to-left flow the first button added sits rightmost: Cancel on the right,
            // OK to its left.
            buttons.Controls.Add(BT_Cancel);
            buttons.Controls.Add(BT_Ok);
            // The filling tree is added before the bottom-docked panel so that it takes only the
            // space left above the buttons.
            Controls.Add(treeViewArticles);
            Controls.Add(buttons);
            AcceptButton = BT_Ok;
            CancelButton = BT_Cancel;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 420);
        }

        public void FillArticleTreeView()
        {
            FillArticles(treeViewArticles, m_pManager, m_bPieceArticles);
        }

        /// <summary>The chosen article, or null.</summary>
        public HN_TreeNode SelNode()
        {
            // Null when nothing is selected.
            return treeViewArticles.SelectedNode as HN_TreeNode;
        }

        /// <summary>The piece or length articles of the permanent data as entries of the tree.</summary>
        internal static void FillArticles(TreeView tree, HN_Manager manager, bool pieceArticles)
        {
            // Every entry gets the same kind, the one that matches the list asked for.
            VELRANEX_pt_type type = pieceArticles ? VELRANEX_pt_type.VELRANEX_ARTICLE_PIECE : VELRANEX_pt_type.VELRANEX_ARTICLE_LENGTH;
            // Refilling drops any earlier entries, and repainting waits until EndUpdate, so a long
            // code list is drawn once.
            tree.BeginUpdate();
            tree.Nodes.Clear();
            foreach (string code in global::Module1.Article_Codes(pieceArticles))
            {
                tree.Nodes.Add(new HN_TreeNode(new HN_EditedObject(code, "", type, manager)));
            }
            tree.EndUpdate();
        }
    }
}
