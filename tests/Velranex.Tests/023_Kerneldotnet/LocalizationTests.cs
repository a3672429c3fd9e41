/*
 * Tests HN_Localization against a TranslateTxt.txt it finds in the current directory. The
 * constructor writes that file into a new temp folder and makes the folder current; Dispose
 * restores the old directory and deletes the folder. xUnit creates and disposes the class around
 * every test. The tests check lookup by context, language and id, fallback to a formatted default
 * text, search by text, and the recording of translations.
 */
using System;
using System.IO;
using Kernel.dotnet;
using Xunit;

namespace Velranex.Tests.Kerneldotnet
{
    public class LocalizationTests : IDisposable
    {
        /// <summary>
        /// Kept so Dispose can restore the directory other tests expect.
        /// </summary>
        private readonly string _old = Environment.CurrentDirectory;
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "loc" + Guid.NewGuid().ToString("N"));

        public LocalizationTests()
        {
            // The kernel's language texts: context, language number, id, text.
            Directory.CreateDirectory(_dir);
            File.WriteAllLines(Path.Combine(_dir, "TranslateTxt.txt"), new[]
            {
                "WU_MACHINE\t0\t102\tDieses Feld darf nicht leer sein!",
                "WU_MACHINE\t2\t102\tCe champ ne peut pas être vide !",
                "VAR_NAME\t27\t5\tLength {0}",
            });
            Environment.CurrentDirectory = _dir;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _old;
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void TranslatesTheLoadedIdAndFallsBackToTheDefaultText()
        {
            HN_Localization loc = new HN_Localization("WU_MACHINE", eLanguageCode.FRENCH);
            // Id 102 exists for the chosen language, so its text is returned and the default text
            // is unused.
            Assert.Equal("Ce champ ne peut pas être vide !", loc.Translate(102, "__This field could not be empty!"));
            // Id 7 is missing, so the default text is formatted with the argument 3.
            Assert.Equal("Layer 3", loc.Translate(7, "Layer {0}", 3));
            // NONE is the program language of the user.
            Assert.Equal("Dieses Feld darf nicht leer sein!", HN_Localization.Translate("WU_MACHINE", 102, "__x"));
            Assert.Equal(102, HN_Localization.SearchID("WU_MACHINE", "Dieses Feld darf nicht leer sein!", eLanguageCode.NONE));
        }

        [Fact]
        public void FallsBackToTheDeveloperLanguageOnlyWhenAsked()
        {
            // VAR_NAME 5 exists only under language 27. With the third argument true, the French
            // lookup may use that entry and formats it with 4.
            Assert.Equal("Length 4", new HN_Localization("VAR_NAME", eLanguageCode.FRENCH, true).Translate(5, "__Length", 4));
            // Without that flag the default text comes back unchanged, prefix included.
            Assert.Equal("__Length", new HN_Localization("VAR_NAME", eLanguageCode.FRENCH).Translate(5, "__Length"));
        }

        [Fact]
        public void RecordingCountsTheTranslatedIdsOfEachContext()
        {
            // Starts recording; Extract then returns one record per context, with counts per id.
            HN_Localization.Record();
            HN_Localization.Translate("WU_MACHINE", 102, "__This field could not be empty!");
            HN_Localization.Translate("WU_MACHINE", 999, "__unknown");
            CategoryRecord record = HN_Localization.Extract().Find(r => r.CategoryName == "WU_MACHINE");
            Assert.Equal(1, record.Translations[102].Occurrences);
            // A default text that differs from the loaded translation is kept for the CSV.
            Assert.Equal("__This field could not be empty!", Assert.Single(record.Translations[102].TranslationDiffs));
            // A missing id is recorded with "<???>" as its loaded text and is still counted.
            Assert.Equal("<???>", record.Translations[999].TranslateTxtTranslation);
            Assert.Equal(1, record.Translations[999].Occurrences);
        }
    }
}
