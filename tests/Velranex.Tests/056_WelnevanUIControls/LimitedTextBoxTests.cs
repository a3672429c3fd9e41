/*
 * Checks that an integer-only LimitedTextBox bounded to -100..100 shows a negative value with its
 * minus sign. A Return sent to the protected OnKeyDown by reflection must then parse that text
 * back to the same value.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Velranex.Tests.UIControlsTests
{
    public class LimitedTextBoxTests
    {
        [Fact]
        public void AnIntegerBoxShowsANegativeValueWithItsSignAndKeepsItOnReturn()
        {
            using (var box = new global::Welnevan.UIControls.LimitedTextBox(-100, 100) { OnlyInteger = true })
            {
                box.IntValue = -5;
                Assert.Equal("-5", box.Text);

                // Return commits the shown text, as the user's key press does.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyEventArgs(Keys.Return) });
                Assert.Equal(-5, box.IntValue);
            }
        }
    }
}
