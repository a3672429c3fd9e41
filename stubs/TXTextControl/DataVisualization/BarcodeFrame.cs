// TX Text Control stand-in (stubs/TXTextControl): a frame holding a barcode, and its event data.
using System;
using TXTextControl.Barcode;

namespace TXTextControl.DataVisualization
{
    public class BarcodeFrame : FrameBase
    {
        public BarcodeFrame(TXBarcodeControl barcode) { Barcode = barcode; }

        internal TXBarcodeControl Barcode { get; }
        public bool Sizeable { get; set; }
    }

    public class BarcodeEventArgs : EventArgs
    {
        public BarcodeEventArgs(BarcodeFrame barcodeFrame) { BarcodeFrame = barcodeFrame; }
        public BarcodeFrame BarcodeFrame { get; }
    }
}
