/*
 * Dialog that hosts a MainForm filling its upper panel and gives it the framework and error
 * objects once the dialog loads. The title comes from the translation table, with a fixed fallback
 * text.
 */
using System;
using System.Windows.Forms;
using Kernel.dotnet.Framework;
using Kernel.dotnet;


namespace FwkEditor3D
{
    public partial class FwkEditor3DDlg : Form
    {
        private MainForm m_MainForm;
        private FrameworkPtr m_framework;
        private H_ErrorPtr m_error;

        public FwkEditor3DDlg(FrameworkPtr framework, H_ErrorPtr error)
        {
            InitializeComponent();
            m_MainForm = new MainForm();
            m_framework = framework;
            m_error = error;
            m_MainForm.Dock = DockStyle.Fill;
            panelMainForm.Controls.Add(m_MainForm);

            Presentation.Winforms.Translation.H_Translate Tr = new Presentation.Winforms.Translation.H_Translate("FRMW3D");
            Text = Tr.TranslateMessage("FRMW3D", 306, "__Infill 3DFramework");
        }

        private void FwkEditor3DDlg_Load(object sender, EventArgs e)
        {
            m_MainForm.InitData( m_error, m_framework , IntPtr.Zero , false );
        }

        /// <summary>
        /// Only an OK result closes the hosted form normally; any other result calls
        /// CloseWithoutSaving.
        /// </summary>
        private void FwkEditor3DDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
                m_MainForm.CloseWithoutSaving();
            else
                m_MainForm.Close();
        }
    }
}
