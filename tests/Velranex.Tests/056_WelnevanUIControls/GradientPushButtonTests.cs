/*
 * Checks that the gradient push button turns a Space or Return key press into exactly one Click,
 * even when auto-repeat sends extra key-downs. The Key helper calls the protected Control key
 * handlers through reflection, so the test drives the button without a real keyboard. The button
 * is placed on a shown form before any key is sent.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Velranex.Tests.UIControlsTests
{
    public class GradientPushButtonTests
    {
        /// <summary>Passes a key to the button as a key press reaches it.</summary>
        private static void Key(Control control, string handler, Keys key)
        {
            // GetMethod looks the handler up on Control, and Invoke still runs the button's own
            // override through virtual dispatch. A handler name that doesn't exist gives null, and
            // the Invoke then throws.
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new KeyEventArgs(key) });
        }

        [Fact]
        public void SpaceOrAHeldReturnClicksTheButtonOnce()
        {
            using (var form = new Form())
            using (var button = new global::Welnevan.UIControls.GradientPushButton { Text = "Undo" })
            {
                form.Controls.Add(button);
                form.Show();
                var clicks = 0;
                button.Click += (s, e) => clicks++;

                Key(button, "OnKeyDown", Keys.Space);
                Key(button, "OnKeyUp", Keys.Space);
                Assert.Equal(1, clicks);

                // Auto-repeat sends a second key-down before the key is released.
                Key(button, "OnKeyDown", Keys.Return);
                // This is the repeated key-down. The count must go from 1 to 2, not 3, so the
                // repeat adds no click of its own.
                Key(button, "OnKeyDown", Keys.Return);
                Key(button, "OnKeyUp", Keys.Return);
                Assert.Equal(2, clicks);
            }
        }
    }
}
