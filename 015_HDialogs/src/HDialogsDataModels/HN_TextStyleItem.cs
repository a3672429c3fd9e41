namespace HDialogsDataModels
{
    /// <summary>
    /// A text style of the drawings, as the dimension style page lists it: its name, font and
    /// height.
    /// </summary>
    public class HN_TextStyleItem
    {
        public HN_TextStyleItem()
        {
        }

        public HN_TextStyleItem(string styleName, string fontName, double height)
        {
            StyleName = styleName;
            FontName = fontName;
            Height = height;
        }

        public string StyleName { get; set; }
        public string FontName { get; set; }
        public double Height { get; set; }

        public override string ToString()
        {
            return StyleName;
        }
    }
}
