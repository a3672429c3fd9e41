// TX Text Control stand-in (stubs/TXTextControl): the enumerations 041 names. Where 041 casts numbers to them, the
// values are the ones its casts imply ((BinaryStreamType)2, (AppendSettings)8, (ImageSaveMode)1, the underline
// styles 16912 and 20992).
namespace TXTextControl
{
    public enum StreamType { InternalUnicodeFormat, RichTextFormat, AdobePDF, WordprocessingML }
    public enum BinaryStreamType { AdobePDF = 0, WordprocessingML = 1, InternalUnicodeFormat = 2 }
    public enum AppendSettings { DoPageBreak = 8 }
    public enum ImageSaveMode { AsBitmap = 1 }
    public enum FontUnderlineStyle { Single = 16912, None = 20992 }
    public enum TextFrameInsertionMode { AsCharacter }
    public enum ImageInsertionMode { AsCharacter }
    public enum TextFieldPosition { InsideTextField, Outside }
    public enum ViewMode { PageLayout, Draft }
    public enum EditMode { ReadWrite, ReadOnly }
    public enum HorizontalAlignment { Left, Center, Right, Justify }
    public enum VerticalAlignment { Middle, Bottom }
}
