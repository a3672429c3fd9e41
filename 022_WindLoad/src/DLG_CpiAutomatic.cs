/*
 * A fixed-size dialog, built entirely in the constructor, with four numeric boxes for the left,
 * right, front and rear openings in percent. The constructor sets the default texts. The Load
 * handler then replaces them through the translator, if one was given. Callers fill the boxes with
 * the Set methods before showing the dialog and read them with the Get methods after it closes.
 * The boxes themselves hold the values, so nothing is stored in fields.
 */
using System;
using System.Windows.Forms;
using EvnoroComponents;

namespace WindLoad
{
    /// <summary>
    /// The openings of the four building sides, in percent, from which the internal pressure
    /// coefficient is worked out. Like DLG_CpiManual it reads the values straight from its
    /// text boxes and returns OK or Cancel.
    /// </summary>
    internal class DLG_CpiAutomatic : Form
    {
        private readonly HN_Translator m_pTranslator;
        /// <summary>
        /// Labels and boxes share one index order: 0 left, 1 right, 2 front, 3 rear. The accessors
        /// at the end rely on that order.
        /// </summary>
        private readonly VelranexNumericTextBox[] m_boxes = new VelranexNumericTextBox[4];
        private readonly Label[] m_labels = new Label[4];
        private readonly Button velranexButtonOK = new Button();
        private readonly Button velranexButtonCancel = new Button();

        public DLG_CpiAutomatic(HN_Translator translator)
        {
            m_pTranslator = translator;
            // The names are the keys the Load handler looks up for each label. The texts are what
            // it passes along with those keys.
            string[] names = { "velranexLabelLSide", "velranexLabelRSide", "velranexLabelFront", "velranexLabelRear" };
            string[] texts = { "__Left side [%]", "__Right side [%]", "__Front side [%]", "__Rear side [%]" };
            for (int i = 0; i < 4; i++)
            {
                // Rows are 27 px apart, and each label sits 3 px below its box so their texts line
                // up. For example, at index 2 the label is at y = 69 and the box at y = 66.
                m_labels[i] = new Label { Name = names[i], Text = texts[i], Location = new System.Drawing.Point(12, 15 + 27 * i), AutoSize = true };
                m_boxes[i] = new VelranexNumericTextBox { Location = new System.Drawing.Point(150, 12 + 27 * i), Size = new System.Drawing.Size(80, 20) };
                Controls.Add(m_labels[i]);
                Controls.Add(m_boxes[i]);
            }
            velranexButtonOK.Text = "__OK";
            velranexButtonOK.Location = new System.Drawing.Point(74, 125);
            // Each button sets the result that ShowDialog returns before it closes the form.
            velranexButtonOK.Click += (s, e) => { DialogResult = DialogResult.OK; Close(); };
            velranexButtonCancel.Text = "__Cancel";
            velranexButtonCancel.Location = new System.Drawing.Point(155, 125);
            velranexButtonCancel.Click += (s, e) => { DialogResult = DialogResult.Cancel; Close(); };
            Controls.Add(velranexButtonOK);
            Controls.Add(velranexButtonCancel);
            Text = "__Internal pressure coefficient";
            ClientSize = new System.Drawing.Size(244, 160);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            // Translation waits until Load, so it runs when the dialog is first shown, after the
            // constructor's default texts are in place.
            Load += DLG_CpiAutomatic_Load;
        }

        private void DLG_CpiAutomatic_Load(object sender, EventArgs e)
        {
            // Without a translator the default texts set in the constructor stay as they are.
            if (m_pTranslator == null)
                return;
            // The title is looked up under the class name, and each label under its Name from the
            // constructor.
            Text = m_pTranslator.GetTranslation("DLG_CpiAutomatic", Text);
            foreach (Label label in m_labels)
                label.Text = m_pTranslator.GetTranslation(label.Name, label.Text);
            velranexButtonOK.Text = m_pTranslator.GetTranslation("velranexButtonOK", velranexButtonOK.Text);
            velranexButtonCancel.Text = m_pTranslator.GetTranslation("velranexButtonCancel", velranexButtonCancel.Text);
        }

        /// <summary>
        /// Each Get/Set pair reads or writes the box at the fixed index for that side.
        /// </summary>
        public double GetLSidePrecent() { return m_boxes[0].GetNumericValue(); }
        public void SetLSidePrecent(double value) { m_boxes[0].SetNumericValue(value); }
        public double GetRSidePrecent() { return m_boxes[1].GetNumericValue(); }
        public void SetRSidePrecent(double value) { m_boxes[1].SetNumericValue(value); }
        public double GetFrontPrecent() { return m_boxes[2].GetNumericValue(); }
        public void SetFrontPrecent(double value) { m_boxes[2].SetNumericValue(value); }
        public double GetRearPrecent() { return m_boxes[3].GetNumericValue(); }
        public void SetRearPrecent(double value) { m_boxes[3].SetNumericValue(value); }
    }
}
