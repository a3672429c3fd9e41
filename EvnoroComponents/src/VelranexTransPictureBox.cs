using System.Drawing;
using System.Windows.Forms;

namespace EvnoroComponents
{
    /// <summary>
    /// A PictureBox with a transparent background that draws its image over its parent, and
    /// recolours it: SetColor paints every pixel of OldColor in the new colour, which becomes
    /// OldColor for the next call.
    /// </summary>
    public class VelranexTransPictureBox : PictureBox
    {
        public VelranexTransPictureBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }

        public Color OldColor { get; set; }

        public void SetColor(Color color)
        {
            Bitmap source = Image as Bitmap;
            if (source != null && color.ToArgb() != OldColor.ToArgb())
            {
                Bitmap recoloured = new Bitmap(source);
                int old = OldColor.ToArgb();
                for (int y = 0; y < recoloured.Height; y++)
                    for (int x = 0; x < recoloured.Width; x++)
                        if (recoloured.GetPixel(x, y).ToArgb() == old)
                            recoloured.SetPixel(x, y, color);
                Image = recoloured;
            }
            OldColor = color;
            Invalidate();
        }
    }
}
