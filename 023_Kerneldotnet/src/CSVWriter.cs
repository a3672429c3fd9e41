/*
 * Exports translation records to a semicolon-separated CSV file using static state. SetOutputPath
 * stores the target path, and Write later opens a StreamWriter on it. Write then emits a sep= line
 * naming the separator and a header, followed by one row per translation and one row per diff text
 * under it. All callers share the one path and writer because they are static fields, so
 * SetOutputPath must be called before Write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;


namespace Kernel.dotnet
{
    public class CsvWriter
    {
        private static string _outputPath = "";
        private static StreamWriter _streamWriter = null;
        private static string _CsvSeparator = ";";
        private static string generateHeader()
        {
            return string.Format("Category{0}TranslationID{0}Nb Occurrences{0}TranslateTxtTranslation{0}Fallback Translation", _CsvSeparator);
        }

        /// <summary>
        /// Quotes a field by the usual CSV rule so separators and quotes inside it survive: a"b
        /// becomes "a""b" with the outer quotes added. A null argument throws on Replace.
        /// </summary>
        private static string sanitize(string baseString)
        {

            // Replacing a single " by a double "
            string sanitized=baseString.Replace("\"","\"\"");

            // Wrapping the sanitized string with ""
            return string.Format("\"{0}\"", sanitized);

        }


        public static void SetOutputPath(string newPath)
        {
            _outputPath = newPath;
        }


        public static void Write(List<CategoryRecord> categories,bool hideWhenCountIsZero)
        {
            // The new writer overwrites any existing file at the path; an empty path makes the
            // StreamWriter constructor throw.
            _streamWriter = new StreamWriter(_outputPath);

            StringBuilder stringBuilder = new StringBuilder();

            _streamWriter.WriteLine(string.Format("sep={0}",_CsvSeparator));
            _streamWriter.WriteLine(generateHeader());
            foreach (CategoryRecord category in categories)
            {
                foreach (var kvp in category.Translations)
                {
                    // Rows with zero occurrences are skipped only when the flag is set, and their
                    // diff rows are skipped with them.
                    if (hideWhenCountIsZero && 0 == kvp.Value.Occurrences)
                        continue;

                    stringBuilder.Clear();
                    stringBuilder.Append(sanitize(category.CategoryName));
                    stringBuilder.Append(_CsvSeparator);
                    // The key and the count are appended without sanitize, so only the category
                    // and translation texts are quoted.
                    stringBuilder.Append(kvp.Key);
                    stringBuilder.Append(_CsvSeparator);
                    stringBuilder.Append(kvp.Value.Occurrences);
                    stringBuilder.Append(_CsvSeparator);
                    stringBuilder.Append(sanitize(kvp.Value.TranslateTxtTranslation));

                    _streamWriter.WriteLine(stringBuilder.ToString());

                    // Each diff row starts with four separators, so its text lands in the fifth
                    // column, Fallback Translation, directly below the row it belongs to.
                    foreach (string translationDiffs in kvp.Value.TranslationDiffs)
                    {
                        stringBuilder.Clear();
                        stringBuilder.Append(_CsvSeparator);
                        stringBuilder.Append(_CsvSeparator);
                        stringBuilder.Append(_CsvSeparator);
                        stringBuilder.Append(_CsvSeparator);
                        stringBuilder.Append(sanitize(translationDiffs));
                        stringBuilder.Append(_CsvSeparator);

                        _streamWriter.WriteLine(stringBuilder.ToString());
                    }
                }


            }

            _streamWriter.Close();
        }




    }
}
