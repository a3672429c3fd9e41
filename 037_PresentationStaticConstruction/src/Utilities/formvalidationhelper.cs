/*
 * Static checks for Windows Forms input: the key-press filters decide per typed character whether
 * a text box accepts it, and the validators inspect a finished text box value, attach a translated
 * message through the given ErrorProvider when it fails, and return whether it passed. The
 * validators only ever set errors and never clear them, so an earlier message stays on the control
 * until the caller clears it. Each validator reports only the first condition that fails.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Linq;
using Presentation.Winforms.Translation;

namespace Presentation.StaticConstruction.Utilities
{
    /// <summary>
    /// Has no instance state; every member is static and works only on its arguments.
    /// </summary>
    public class FormValidationHelper
    {
        #region scan input

        //ok como caracter
        public static bool IsNumeric(KeyPressEventArgs e)
        {
            // Accepts digits, backspace (character code 8) so the user can still delete, and both
            // '.' and ',' so either decimal separator can be typed; a sign or exponent cannot be
            // typed here, although the number validator would parse one.
            if (Char.IsDigit(e.KeyChar) || e.KeyChar == 8 || e.KeyChar == '.' || e.KeyChar == ',') return true;
            return false;
        }

        public static bool IsInteger(KeyPressEventArgs e)
        {
            if (Char.IsDigit(e.KeyChar) || e.KeyChar == 8) return true;
            return false;
        }

        public static bool IsDistances(KeyPressEventArgs e)
        {
            // Allows what a distance list needs: digits, backspace, spaces and ';' between
            // entries, matching what IsDistanceTextBoxValid strips and splits on.
            if (Char.IsDigit(e.KeyChar) || e.KeyChar == 8 || e.KeyChar == ' ' || e.KeyChar == ';') return true;
            return false;
        }

        #endregion

        // checka se numerico dentro de um range
        public static bool IsNumberTextBoxValid(ErrorProvider errorProvider, TextBox textBox, double minVal = Double.MinValue, double maxVal = Double.MaxValue, bool canBeEmpty = false)
        {
            bool valid=false;
           
            // Emptiness is judged by character count, so a box holding only spaces is not empty
            // and goes on to fail the parse with the not-a-number message.
            if (textBox.Text.Count() == 0)
            {
                if (!canBeEmpty)
                    errorProvider.SetError(textBox, Translation.amadeusTranslationInterface.TranslateMessage("STT_CSR", 183,
                        "__Field cannot be empty"));
                else
                    valid = true;
            }
            else
            {
                double d;
                // Parses with the current culture's decimal separator; NumberStyles.Float allows
                // surrounding white space, a leading sign, a decimal point and an exponent, but
                // not thousands separators.
                if (!Double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
                {
                    errorProvider.SetError(textBox, Translation.amadeusTranslationInterface.TranslateMessage("STT_CSR", 184, 
                                    "__It is not a number"));
                }
                else if (d < minVal)
                {
                    errorProvider.SetError(textBox, Translation.amadeusTranslationInterface.TranslateMessage("STT_CSR", 185, "__Value is too small"));
                }
                else if (d > maxVal)
                {
                    errorProvider.SetError(textBox, Translation.amadeusTranslationInterface.TranslateMessage("STT_CSR", 186, "Value is too large"));
                }
                else
                {
                    valid = true;
                }
            }
            return valid;
        }

        // checka se alfanumerico dentro de um range de nmr de caracteres
        public static bool IsTextBoxValid(ErrorProvider errorProvider, TextBox textBox, int minChars = 0, int maxChars = int.MaxValue, bool canBeEmpty = false)
        {
            bool valid=false;
            
            int chars = textBox.Text.Count();

            // An empty box with canBeEmpty set skips this branch but still meets the length
            // checks, so with minChars of 1 or more it fails with the too-short message.
            if (chars == 0 && !canBeEmpty)
            {
                errorProvider.SetError(textBox, Translation.amadeusTranslationInterface.TranslateMessage("STT_CSR", 183, 
                                "__Field cannot be empty"));
            }
            else if (chars < minChars)
            {
                errorProvider.SetError(textBox, Translation.amadeusTranslationInterface.TranslateMessage("STT_CSR", 187, "__Content too short"));
            }
            else if (chars > maxChars)
            {
                errorProvider.SetError(textBox, Translation.amadeusTranslationInterface.TranslateMessage("STT_CSR", 188,
                                "__Content too long"));
            }
            else
            {
                valid = true;
            }
            return valid;
        }


        public static bool IsAngleTextBoxValid(ErrorProvider errorProvider, TextBox textBox, bool allow90=true, bool allowMoreThan90=true, bool allow180=true)
        {
            bool valid = false;
            
            if (textBox.Text.Count() == 0)
            {
                errorProvider.SetError(textBox, Translation.amadeusTranslationInterface.TranslateMessage("STT_CSR", 183, 
                                "__Field cannot be empty"));
            }
            else
            {
                double d;
                if (!Double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
                {
                    errorProvider.SetError(textBox, Translation.amadeusTranslationInterface.TranslateMessage("STT_CSR", 184, 
                                    "__It is not a number"));
                }
                else
                {
                    // The multiple checks run only when 90 or 180 is disallowed, and only for text
                    // that also parses as a whole number; a fractional entry goes straight to the
                    // more-than-90 test.
                    if (!allow90 || !allow180)
                    {
                        int i;
                        if (int.TryParse(textBox.Text, out i))
                        {
                            // Any multiple of 90 is rejected here, so with allow90 false, 0, 180
                            // and -270 fail too; this test comes first, so 180 is reported as 90
                            // when both are disallowed.
                            if (!allow90 && i % 90 == 0)
                            {
                                errorProvider.SetError(textBox, Translation.amadeusTranslationInterface.TranslateMessage("STT_CSR", 189,
                                                "__Angle can not be") + " 90°");
                                return valid;
                            }
                            if (!allow180 && i % 180 == 0)
                            {
                                errorProvider.SetError(textBox, Translation.amadeusTranslationInterface.TranslateMessage("STT_CSR", 189,
                                                 "__Angle can not be") + " 180°");
                                return valid;
                            }
                        }
                    }
                   

                    // The limit is exclusive: 90 passes this test while 90.5 fails it.
                    if (!allowMoreThan90 && d > 90)
                        errorProvider.SetError(textBox, Translation.amadeusTranslationInterface.TranslateMessage("STT_CSR", 189, "__Angle can not be more than") + " 90°");
                    else
                        valid = true;
                }
            }

            return valid;
        }

        public static bool IsDistanceTextBoxValid(ErrorProvider errorProvider, TextBox textBox, int minDistance, double maxSize)
        {
            // Spaces are removed before splitting, so "100; 200" and "100;200" are read alike;
            // text that is empty or all spaces is accepted with no error set.
            string distances = textBox.Text.Replace(" ","");

            if (string.IsNullOrEmpty(distances)) return true;

            int total = minDistance;

            string[] dists = distances.Split(';');
            int i;

            for (int c = 0; c < dists.Length; c++)
            {
                // Any entry that is not an integer fails, including the empty entry produced by a
                // trailing or doubled ';'.
                if (!int.TryParse(dists[c], out i))
                {
                    errorProvider.SetError(textBox, Translation.amadeusTranslationInterface.TranslateMessage("STT_CSR", 214,
                                 "__Incorrect distance format"));
                    return false;
                }
                else
                {
                    if (i < minDistance)
                    {
                        // The message is prefixed with the 1-based position of the offending
                        // entry, e.g. "[2]: " for the second.
                        errorProvider.SetError(textBox, "[" + (c + 1).ToString() + "]: " + Translation.amadeusTranslationInterface.TranslateMessage("STT_CSR", 185,
                                    "__Value is too small"));
                        return false;
                    }
                    total += i;

                    // The total starts at minDistance rather than zero. Example: minDistance 100,
                    // maxSize 1000 and "200;300;400" give totals 300, 600 and 1000; the third
                    // reaches maxSize, and reaching it counts as too large, so validation stops
                    // there.
                    if (total >= maxSize)
                    {
                        errorProvider.SetError(textBox, Translation.amadeusTranslationInterface.TranslateMessage("STT_CSR", 186,
                                    "Value is too large"));
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
