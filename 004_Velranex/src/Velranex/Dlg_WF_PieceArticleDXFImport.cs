using System;
using System.IO;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// Imports the six views of a piece article (front, back, right, left, top, bottom) from DXF
    /// files of one folder, named after the article's code and the view by default.
    /// </summary>
    public partial class Dlg_WF_PieceArticleDXFImport
    {
        public unsafe Dlg_WF_PieceArticleDXFImport(HP_PieceArticleRoot* pieceArticle)
        {
            InitializeComponent();
            m_pPtPieceArticle = pieceArticle;
        }

        private void Dlg_WF_PieceArticleDXFImport_Load(object sender, EventArgs e)
        {
            HN_Translation translation = new HN_Translation("WF_DXFIMP");
            translation.InitEventOnTranslationControls(Controls);
            translation.Dispose();
            m_CheckBoxFile = new[] { velranexCheckFront, velranexCheckBack, velranexCheckRight, velranexCheckLeft, velranexCheckTop, velranexCheckBottom };
            m_TextBoxFile = new[] { velranexTextBoxFrontFile, velranexTextBoxBackFile, velranexTextBoxRightFile, velranexTextBoxLeftFile, velranexTextBoxTopFile, velranexTextBoxBottomFile };
            m_ButtonSelectFile = new[] { velranexButtonFront, velranexButtonBack, velranexButtonRight, velranexButtonLeft, velranexButtonTop, velranexButtonBottom };
            SetFolder(Environment.CurrentDirectory);
            for (int i = 0; i < 6; i++)
            {
                SetDefaultFile(i);
                UpdateControls(i);
            }
            InitializePictureBoxes();
        }

        /// <summary>The article's code, with the characters a file name may not hold replaced.</summary>
        private unsafe string GetDefaultFileName()
        {
            return global::Module1.ReplaceNotPermittedCharInPath(global::Module1.PieceArticle_Code(m_pPtPieceArticle), "_");
        }

        /// <summary>Imports the views checked; a file that is not there is reported and the dialog stays open.</summary>
        private unsafe void velranexButtonOK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < 6; i++)
            {
                if (m_CheckBoxFile[i].Checked && !File.Exists(Path.Combine(GetFolder(), GetFile(i))))
                {
                    MessageBox.Show(this, GetMessageFileNotFound() + "\n" + GetFile(i), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            for (int i = 0; i < 6; i++)
            {
                if (m_CheckBoxFile[i].Checked)
                {
                    global::Module1.PieceArticle_ImportDxfView(m_pPtPieceArticle, i, Path.Combine(GetFolder(), GetFile(i)));
                }
            }
            DialogResult = DialogResult.OK;
        }
    }
}
