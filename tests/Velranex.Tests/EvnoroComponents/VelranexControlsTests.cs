/*
 * Exercises three WinForms controls directly, without a form. It covers the numeric text box's
 * clamping, rounding and parsing, the picture box's recolouring of one colour, and the check group
 * box's enabling of its children.
 */
using System.Drawing;
using System.Windows.Forms;
using EvnoroComponents;
using Xunit;

namespace Velranex.Tests.Evnoro
{
    public class VelranexControlsTests
    {
        [Fact]
        public void NumericTextBoxKeepsItsValuePositiveInRangeOnTheMultipleAndShowsItsDigits()
        {
            using (var box = new VelranexNumericTextBox { Minimum = 0, Maximum = 100, Multiple = 0.5, NumberDigit = 1 })
            {
                // -7.3 comes out as 7.5: the sign is dropped, 7.3 goes to the nearest multiple of
                // 0.5 (14.6 halves round to 15), and the result is shown with one digit.
                box.SetNumericValue(-7.3);
                Assert.Equal("7.5", box.Text);
                box.SetNumericValue(250);
                Assert.Equal(100.0, box.GetNumericValue());
                // A comma is read as the decimal separator, so "3,25" gives 3.25. Text that is no
                // number reads as 0.
                box.Text = "3,25";
                Assert.Equal(3.25, box.GetNumericValue());
                box.Text = "abc";
                Assert.Equal(0.0, box.GetNumericValue());
                box.TextEmptyIfZero = true;
                box.SetNumericValue(0);
                Assert.Equal("", box.Text);
            }
        }

        [Fact]
        public void TransPictureBoxRecoloursOnlyThePixelsOfTheOldColour()
        {
            var image = new Bitmap(2, 1);
            image.SetPixel(0, 0, Color.Lime);
            image.SetPixel(1, 0, Color.Black);
            using (var picture = new VelranexTransPictureBox { Image = image, OldColor = Color.Lime })
            {
                picture.SetColor(Color.Blue);
                // The second SetColor still finds the pixel because the first one set OldColor to
                // blue. The lime pixel thus goes lime, blue, red, while the black one is never
                // touched.
                picture.SetColor(Color.Red);

                var shown = (Bitmap)picture.Image;
                Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), shown.GetPixel(1, 0).ToArgb());
                Assert.Equal(Color.Red, picture.OldColor);
            }
        }

        [Fact]
        public void CheckGroupBoxEnablesItsControlsOnlyWhileChecked()
        {
            using (var group = new VelranexCheckGroupBox { Text = "PDF" })
            {
                var path = new TextBox();
                group.Controls.Add(path);
                int changes = 0;
                group.CheckedChanged += (s, e) => changes++;

                // Unchecked at the start, the group disables a control as soon as it is added to
                // it.
                Assert.False(path.Enabled);
                group.Checked = true;
                Assert.True(path.Enabled);
                Assert.Equal(1, changes);
                Assert.Equal("PDF", group.Text);
            }
        }
    }
}
