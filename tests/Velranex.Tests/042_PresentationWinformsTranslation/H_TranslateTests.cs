/*
 * Tests H_Translate against a dictionary engine placed in the static Translation fields. Form
 * controls are translated through the engine's label overload or its control overload. Messages
 * get their numbered placeholders filled from the values passed in. Dispose, which xUnit calls
 * after each test, puts the saved syrotec engine back.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using EvnoroComponents;
using Presentation.Winforms.Translation;
using Xunit;

namespace Velranex.Tests.Translation042
{
    public class H_TranslateTests : System.IDisposable
    {
        /// <summary>
        /// Read when xUnit creates the instance for a test, so each test returns that field to the
        /// engine it found.
        /// </summary>
        private readonly Translation previous = Translation.syrotecTranslationInterface;

        public void Dispose() { Translation.syrotecTranslationInterface = previous; }

        /// <summary>
        /// Engine holding one dictionary per name, as the program's engine is installed on the
        /// shared Translation field; labels are told apart from other controls.
        /// </summary>
        private class DictionaryEngine : Translation
        {
            /// <summary>
            /// Maps a dictionary name to its code-to-text entries.
            /// </summary>
            private readonly Dictionary<string, Dictionary<int, string>> dictionaries;
            /// <summary>
            /// Set by Begin and cleared by End; the component overloads look up this dictionary, so
            /// outside a Begin and End pair they throw.
            /// </summary>
            private string current;

            public DictionaryEngine(Dictionary<string, Dictionary<int, string>> dictionaries)
            {
                this.dictionaries = dictionaries;
            }

            public override void Begin(string dictionary) { current = dictionary; }
            public override void End() { current = null; }
            /// <summary>
            /// The prefix lets the test see that the label overload was chosen rather than the one
            /// for any Control.
            /// </summary>
            public override string TranslateComponent(VelranexLabel plabel, int pcode) { return "label:" + dictionaries[current][pcode]; }
            public override string TranslateComponent(Control pControl, int pcode) { return dictionaries[current][pcode]; }
            public override string TranslateMessage(string pLanguageText, int pcode, string pdefault)
            {
                string text;
                // Reads the dictionary named by pLanguageText and returns pdefault when the code
                // is missing; an unknown dictionary name throws.
                return dictionaries[pLanguageText].TryGetValue(pcode, out text) ? text : pdefault;
            }
        }

        /// <summary>
        /// Code 3 holds placeholders @(1), @(2) and @(10) for the message test.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<int, string>> Dictionaries = new Dictionary<string, Dictionary<int, string>>
        {
            { "DLG", new Dictionary<int, string> { { 1, "Breite" }, { 2, "Schliessen" }, { 3, "@(2) von @(1), @(10)" } } },
        };

        [Fact]
        public void TranslatesEachControlOfAFormFromTheDictionaryThroughItsOwnOverload()
        {
            Translation.amadeusTranslationInterface = new DictionaryEngine(Dictionaries);
            using (var form = new Form())
            {
                var label = new VelranexLabel { Text = "Width" };
                var panel = new Panel { Text = "Close" };
                form.Controls.Add(label);
                form.Controls.Add(panel);

                var translate = new H_Translate("DLG");
                translate.Begin();
                // label is typed VelranexLabel, so the compiler picks the label overload; the
                // Panel goes through the Control overload.
                label.Text = translate.TranslateComponent(label, 1);
                panel.Text = translate.TranslateComponent(panel, 2);
                translate.End();

                Assert.Equal("label:Breite", label.Text);
                Assert.Equal("Schliessen", panel.Text);
            }
        }

        [Fact]
        public void FillsNumberedPlaceholdersFromOneAndFallsBackToTheDefault()
        {
            Translation.syrotecTranslationInterface = new DictionaryEngine(Dictionaries);
            var translate = new H_Translate("DLG");

            // "A" and "B" fill @(1) and @(2), giving "B von A, @(10)"; @(10) has no value, stays
            // as written, and is not read as @(1) followed by 0.
            Assert.Equal("B von A, @(10)", translate.TranslateMessageWithValues("DLG", 3, "", "A", "B"));
            // Code 9 is not in DLG, so the default "Cancel" is returned.
            Assert.Equal("Cancel", translate.TranslateMessage("DLG", 9, "Cancel"));
        }
    }
}
