// TX Text Control stand-in (stubs/TXTextControl): a barcode's settings, kept as set (nothing is drawn).
namespace TXTextControl.Barcode
{
    public enum BarcodeType { Code128 }

    public class TXBarcodeControl
    {
        public BarcodeType BarcodeType { get; set; }
        public int UpperTextLength { get; set; }
        public string Text { get; set; }
    }
}
