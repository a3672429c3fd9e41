using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Welnevan.ProductConfigurator.GUI.WinForm.Controls
{
    /// <summary>
    /// Layout helpers for the Windows Forms controls.
    /// </summary>
    public static class Utils
    {
        //Create a font instance based on a fonts original geometric properties, and the height we would
        //like the font to be expressed in. This does not adjust the fonts height or size - it creates a new font based
        //on the original one
        public static Font GetFontForTextBoxHeight(int TextBoxHeight, Font OriginalFont)
        {
            //this is a per font ratio that is used to calculate the correct font scale at a given font style.
            //It is specific to Microsoft's font rasterizing engine
            float heightRatio = 7;

            //which shouldn't be necessary under properly configured resolutions
            if (TextBoxHeight < 8) TextBoxHeight = 8;

            //attempt a new ffont to base width / height calcs from
            Font newFont = new Font(OriginalFont.FontFamily, OriginalFont.Size, OriginalFont.Style, GraphicsUnit.Pixel);

            //this is the maximum possible height of the font. Some characters will be smaller - but this is useful
            // to know because it provides a baseline and strict upper limit that we know will fit every character
            float emHeight = newFont.FontFamily.GetEmHeight(newFont.Style);

            //this is the standard distance between two lines of text
            float lineHeight = newFont.FontFamily.GetLineSpacing(newFont.Style);

            //calculate the relationship between these three metrics, that will give back the value
            //to store into newFont
            float newFontSize = ((TextBoxHeight - heightRatio) * emHeight) / lineHeight;

            //which we do here, required because the properties are get only
            newFont = new Font(newFont.FontFamily, newFontSize, newFont.Style, GraphicsUnit.Pixel);

            //send it back
            return newFont;
        }
    }
}
