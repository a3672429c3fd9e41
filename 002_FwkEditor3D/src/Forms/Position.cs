using System;
using System.Windows.Forms;
using Welnevan.MathF.LinearAlgebra;

namespace FwkEditor3D.Forms
{
    /// <summary>
    /// The position panel of the selected node: its coordinates, editable, and an Apply button
    /// that asks the editor to move the selection by the difference from where it was (Origin).
    /// </summary>
    public class Position : UserControl
    {
        private readonly NumericUpDown[] fields = new NumericUpDown[3];
        private readonly Label[] captions = new Label[3];
        private readonly Button bt_apply = new Button();

        public event EventHandler Apply;

        public Position()
        {
            string[] names = { "X", "Y", "Z" };
            for (int i = 0; i < 3; i++)
            {
                captions[i] = new Label { AutoSize = true, Text = names[i], Location = new System.Drawing.Point(8, 11 + i * 28) };
                fields[i] = new NumericUpDown
                {
                    DecimalPlaces = 1,
                    Minimum = -1000000,
                    Maximum = 1000000,
                    Location = new System.Drawing.Point(32, 8 + i * 28),
                    Size = new System.Drawing.Size(120, 20)
                };
                Controls.Add(captions[i]);
                Controls.Add(fields[i]);
            }
            bt_apply.Text = "Apply";
            bt_apply.Location = new System.Drawing.Point(160, 64);
            bt_apply.Click += (sender, e) => Apply?.Invoke(this, EventArgs.Empty);
            Controls.Add(bt_apply);
        }

        /// <summary>
        /// Where the selection is; Translation is measured from it.
        /// </summary>
        public Vect3F Origin { get; set; }

        public double X
        {
            get { return (double)fields[0].Value; }
            set { fields[0].Value = (decimal)value; }
        }

        public double Y
        {
            get { return (double)fields[1].Value; }
            set { fields[1].Value = (decimal)value; }
        }

        public double Z
        {
            get { return (double)fields[2].Value; }
            set { fields[2].Value = (decimal)value; }
        }

        /// <summary>
        /// The move from Origin to the entered coordinates.
        /// </summary>
        public Vect3F Translation
        {
            get { return new Vect3F((float)X, (float)Y, (float)Z) - Origin; }
        }

        /// <summary>
        /// The translation ids of the panel's captions are not among the program's files, so the
        /// captions stay as written.
        /// </summary>
        public void Translate(Presentation.Winforms.Translation.H_Translate aTranslation)
        {
        }
    }
}
