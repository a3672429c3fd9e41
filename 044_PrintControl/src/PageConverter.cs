/*
 * Converts a printer paper size into page dimensions in metres and swaps them for landscape,
 * giving the page extent along X and Y. Paper size, resolution and orientation are stored as
 * passed to the constructor or the setters, and every size is recomputed on each read, so a change
 * to PaperSize or Landscape shows up at once.
 */
using System.Drawing.Printing;

namespace PrintControl
{
    class PageConverter
    {
        /// <summary>
        /// PaperSize is given in hundredths of an inch, so one unit is 0.000254 m; 827 units give
        /// 0.210058 m.
        /// </summary>
        private const double INCH2METER = 0.000254;
        private const double INCH2MILLIMETER = 0.254;

        #region private properties
        PaperSize mPaperSize;
        PrinterResolution mPrinterResolution;
        bool mLandscape;

        double Height
        {
            get
            {
                return mPaperSize.Height * INCH2METER;
            }
        }

        double Width
        {
            get
            {
                return mPaperSize.Width * INCH2METER;
            }
        }

        #endregion

        #region public properties

        public PageConverter(PaperSize pPaperSize, PrinterResolution pPrinterResolution, bool pLandscape)
        {
            mPaperSize = pPaperSize;
            mPrinterResolution = pPrinterResolution;
            mLandscape = pLandscape;
        }

        public PaperSize PaperSize
        {
            get
            {
                return mPaperSize;
            }
            set
            {
                mPaperSize = value;
            }
        }

        public PrinterResolution PrinterResolution
        {
            get
            {
                return mPrinterResolution;
            }
            set
            {
                mPrinterResolution = value;
            }
        }

        public bool Landscape
        {
            get
            {
                return mLandscape;
            }
            set
            {
                mLandscape = value;
            }
        }

        /// <summary>
        /// In landscape the paper's height lies along X, so an 827 x 1169 sheet gives an
        /// XDrawingSize of 0.296926 m instead of 0.210058 m.
        /// </summary>
        public double XDrawingSize
        {
            get
            {
                if (mLandscape == false)
                    return Width;
                else
                    return Height;
            }
        }

        public double YDrawingSize
        {
            get
            {
                if (mLandscape == false)
                    return Height;
                else
                    return Width;
            }
        }
        #endregion


    }
}
