/*
 * Runs integrity checks of the permanent data through the static construction kernel's article
 * container and fills the result grid with what they report. A start click reads the radio buttons
 * into m_articleType and m_articleSelected, clears the grid and hands the container to
 * CheckProcess. Each Check method turns its check boxes and text boxes into a positional option
 * list for RunCheck, which asks the container and adds one grid row per problem. The grid can then
 * be saved as text, and the supplier boxes are filled from a code picker.
 */
using System;
using System.IO;
using System.Windows.Forms;
using StaticConstructInterfaceLib;

namespace Velranex
{
    /// <summary>
    /// The checks of the articles, palettes and surface finishes of the permanent data: each asks
    /// the static construction kernel's article container and lists what it finds, one row per
    /// problem (article, its id, the data concerned, its id, the error).
    /// </summary>
    public partial class Dlg_WF_CheckArticleIntegrity
    {
        /// <summary>The check of the zones and shells of the length articles, which starts when shown.</summary>
        public Dlg_WF_CheckArticleIntegrity(HN_Manager manager)
            : this(manager, eArticleType.LengthArticle)
        {
            // The flag is set only after the chained constructor has built and translated the
            // controls.
            m_bCheckZoneAndShellForLengthArticle = true;
        }

        /// <summary>
        /// m_articleSelected starts at None, so no supplier check is chosen until a start click
        /// reads the supplier radio buttons.
        /// </summary>
        public Dlg_WF_CheckArticleIntegrity(HN_Manager manager, eArticleType articleType)
        {
            m_pManager = manager;
            m_articleType = articleType;
            m_articleSelected = eArticleSelected.None;
            InitializeComponent();
            Translate();
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // With mArtOffRadioButton checked, m_articleType keeps its value from the constructor
            // or the previous run; otherwise a checked length or piece button picks that type, and
            // anything else means both.
            if (!mArtOffRadioButton.Checked)
            {
                m_articleType = rbLengthArt.Checked ? eArticleType.LengthArticle : rbPieceArt.Checked ? eArticleType.PieceArticle : eArticleType.BothArticles;
            }
            // With rb_SupOn unchecked no supplier check is chosen; otherwise length wins over
            // piece, and the fallback is surface finish, e.g. rb_SupOn on with neither
            // rb_SupLength nor rb_SupPiece checked gives SupplierWithSurfaceFinish.
            m_articleSelected = !rb_SupOn.Checked ? eArticleSelected.None
                : rb_SupLength.Checked ? eArticleSelected.LengthArticleSupplier
                : rb_SupPiece.Checked ? eArticleSelected.PieceArticleSupplier
                : eArticleSelected.SupplierWithSurfaceFinish;
            // RunCheck only adds rows, so the previous run's rows are cleared first.
            dataGridViewResult.Rows.Clear();
            CheckProcess(global::Module1.StaticConstruct_ArticleContainer());
        }

        /// <summary>The zones and shells of the length articles, right away.</summary>
        private void CheckZoneAndShellForLengthArticle()
        {
            dataGridViewResult.Rows.Clear();
            GenerateZonesOfLengthArticles(global::Module1.StaticConstruct_ArticleContainer(), true, true);
        }

        /// <summary>Runs one check of the container and lists the problems it reports.</summary>
        private void RunCheck(IStaticConstructArticleContainer container, string check, params string[] options)
        {
            // Each inner array is one problem, its strings filling the cells left to right.
            string[][] problems = container.Check(check, options);
            // The maximum is at least one, so an empty result still opens a valid bar, which then
            // closes without being stepped.
            OpenProgressBar(Math.Max(problems.Length, 1));
            foreach (string[] problem in problems)
            {
                dataGridViewResult.Rows.Add(problem);
                IncrementProgressBar();
            }
            CloseProgressBar();
        }

        private static string Flag(bool value)
        {
            // Options travel as strings, so a check box state goes as "1" or "0".
            return value ? "1" : "0";
        }

        private void CheckLengthArticleIntegrity(IStaticConstructArticleContainer container)
        {
            // The container reads the options by position, so their order matters: ten here, where
            // the length check sends the dual colour and missing mono colour flags in place of the
            // piece check's single dual colour palette flag.
            RunCheck(container, "LengthArticle", Flag(cbSFDefined.Checked), Flag(cbSFInDB.Checked), Flag(cbSFInPalettes.Checked), Flag(cbPaletteDefined.Checked), Flag(cbPaletteInDB.Checked), Flag(mArtDualColorNotUniqueCheckBox.Checked), Flag(mMissingColorInMonoPalCheckBox.Checked), Flag(mUniquenessColorInMonoPalCheckBox.Checked), Flag(mConfigurableCheckBox.Checked), mConfigurableTextBox.Text);
        }

        private void CheckPieceArticleIntegrity(IStaticConstructArticleContainer container)
        {
            // Nine options, with the configurable supplier text last, passed as it stands even
            // when empty.
            RunCheck(container, "PieceArticle", Flag(cbSFDefined.Checked), Flag(cbSFInDB.Checked), Flag(cbSFInPalettes.Checked), Flag(cbPaletteDefined.Checked), Flag(cbPaletteInDB.Checked), Flag(mArtPalIsDualColCheckBox.Checked), Flag(mUniquenessColorInMonoPalCheckBox.Checked), Flag(mConfigurableCheckBox.Checked), mConfigurableTextBox.Text);
        }

        private void CheckSurfaceReferenceInAllDualPalettes(IStaticConstructArticleContainer container)
        {
            RunCheck(container, "DualPalettes", Flag(mPalCtrlSurfFinRefNotDbCheckBox.Checked), Flag(mPalCtrlSurfFinRefIdNotDefinedCheckBox.Checked));
        }

        private void CheckSurfFinishMonoColorsIdUnity(IStaticConstructArticleContainer container)
        {
            RunCheck(container, "SurfaceFinishMonoColors");
        }

        private void CheckLengthArticleIntegritySupplier(IStaticConstructArticleContainer container)
        {
            // The three supplier checks differ only in the check name; their options all come from
            // RunSupplierCheck.
            RunSupplierCheck(container, "LengthArticleSupplier");
        }

        private void CheckPieceArticleIntegritySupplier(IStaticConstructArticleContainer container)
        {
            RunSupplierCheck(container, "PieceArticleSupplier");
        }

        private void CheckSurfaceFinishIntegritySupplier(IStaticConstructArticleContainer container)
        {
            RunSupplierCheck(container, "SurfaceFinishSupplier");
        }

        /// <summary>The supplier of the articles, when empty or other than the chosen one, set to the replacement.</summary>
        private void RunSupplierCheck(IStaticConstructArticleContainer container, string check)
        {
            // Five options in fixed order: the if-empty flag, the if-different flag, the supplier
            // compared against, the replace flag and the replacement; an empty box sends an empty
            // string.
            RunCheck(container, check, Flag(chb_SupIfEmpty.Checked), Flag(chb_SupIfDifferentThan.Checked), tx_SupChoose.Text, Flag(chb_SupReplace.Checked), tx_SupReplace.Text);
        }

        private void GenerateZonesOfLengthArticles(IStaticConstructArticleContainer container, bool zoneEmpty, bool zoneShell)
        {
            RunCheck(container, "LengthArticleZones", Flag(zoneEmpty), Flag(zoneShell));
        }

        private void GenerateZonesOfLengthArticleParts(IStaticConstructArticleContainer container)
        {
            RunCheck(container, "LengthArticlePartZones");
        }

        /// <summary>Saves the listed problems as a tab separated text file.</summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Text (*.txt)|*.txt";
                // Cancelling the dialog writes nothing.
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // StreamWriter creates the file or overwrites an existing one.
                using (StreamWriter writer = new StreamWriter(dialog.FileName))
                {
                    foreach (DataGridViewRow row in dataGridViewResult.Rows)
                    {
                        string[] cells = new string[row.Cells.Count];
                        for (int i = 0; i < cells.Length; i++)
                        {
                            // Convert.ToString turns a null cell into an empty string, so a row
                            // "A", "12", null is written as A, a tab, 12 and a trailing tab.
                            cells[i] = Convert.ToString(row.Cells[i].Value);
                        }
                        writer.WriteLine(string.Join("\t", cells));
                    }
                }
            }
        }

        private void btn_SupPicker_Click(object sender, EventArgs e)
        {
            PickSupplier(tx_SupChoose);
        }

        private void btn_SupPickerReplace_Click(object sender, EventArgs e)
        {
            PickSupplier(tx_SupReplace);
        }

        private void mConfigurableButton_Click(object sender, EventArgs e)
        {
            PickSupplier(mConfigurableTextBox);
        }

        /// <summary>Lets the user choose one of the suppliers of the permanent data into the box.</summary>
        private void PickSupplier(TextBox target)
        {
            string code = HN_CodePicker.Pick(this, Text, global::Module1.Supplier_Codes());
            // A null code means nothing was picked, and the box keeps its text.
            if (code != null)
            {
                target.Text = code;
            }
        }
    }
}
