/*
 * Tracks the chosen printer, page settings and layout options, and derives from them the paper
 * size and the area left for drawing, all in metres. The printer and page setters copy paper size,
 * margins and orientation out of the .NET print settings and, when a main form exists, tell it
 * what kind of change happened. PrintableHeight and PrintableWidth subtract fixed strips and twice
 * the layout margin, Height and Width then remove the overlap, and the X/Y properties swap the two
 * for landscape. Every size is computed on each read, so it always reflects the current layout
 * settings.
 */
using System.Drawing.Printing;

namespace PrintControl
{
    class PageManager
    {
        //Constants
        #region Private Properties

        private const double INCH2METER = 0.000254;
        private const double MM2METER = 0.001;
        private const double METER2MM = 1000;
        private PrinterSettings mPrinterSetting;
        private PageSettings mPageSetting;
        private PageLayoutSetting mPageLayoutSetting;
        private PaperSize mPaperSize;
        private Margins mMargins;
        private bool mLandscape;

        #endregion

        #region Public Properties
        internal PageLayoutSetting PageLayoutSetting
        {
            get
            {
                return mPageLayoutSetting;
            }
        }

        internal PrinterSettings PrinterSetting
        {
            get
            {
                return mPrinterSetting;
            }
            set
            {
                if (mPrinterSetting != value)
                {
                    mPrinterSetting = value;

                    // A new printer brings its default page settings. Landscape is set through the
                    // property, so the main form's orientation controls update as well.
                    mPaperSize = mPrinterSetting.DefaultPageSettings.PaperSize;
                    mMargins = mPrinterSetting.DefaultPageSettings.Margins;
                    Landscape = mPrinterSetting.DefaultPageSettings.Landscape;
                    if (PrinterSpooler.Mainform != null)
                    {
                        PrinterSpooler.Mainform.ActionType = MainForm.ActionTypes.PageSetting;
                    }
                }
            }
        }

        public PageSettings PageSetting
        {
            get
            {
                return mPageSetting;
            }
            set
            {
                if (mPageSetting != value)
                {
                    mPageSetting = value;

                    mPaperSize = mPageSetting.PaperSize;
                    mMargins = mPageSetting.Margins;
                    // Unlike in the printer setter, the orientation is written to the field here,
                    // so SetPageOrientationControls is not called.
                    mLandscape = mPageSetting.Landscape;

                    if (PrinterSpooler.Mainform != null)
                    {
                        PrinterSpooler.Mainform.ActionType = MainForm.ActionTypes.PageSetting;
                    }
                }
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
                // Only a real change notifies the main form, so setting the same orientation again
                // leaves ActionType as it is.
                if (mLandscape != value)
                {
                    mLandscape = value;
                    if (PrinterSpooler.Mainform != null)
                    {
                        PrinterSpooler.Mainform.SetPageOrientationControls(value);
                        PrinterSpooler.Mainform.ActionType = MainForm.ActionTypes.Landscape;
                    }
                }
            }

        }

        public double PaperHeight
        {
            get
            {
                // PaperSize is given in hundredths of an inch; 1169 units become 0.296926 m.
                return mPaperSize.Height * INCH2METER ;
            }
        }

        public double PaperWidth
        {
            get
            {
                return mPaperSize.Width * INCH2METER;
            }
        }

        /// <summary>
        /// Example with the defaults on an 827 x 1169 portrait sheet: 0.296926 - 0.01016 - 0.010 -
        /// 0.024892 = 0.251874 m.
        /// </summary>
        private double PrintableHeight
        {
            get
            {
                double printableheight = PaperHeight;
                // Either page-joining decoration reserves one strip of 0.01016 m.
                if (mPageLayoutSetting.NeedPageConnection || mPageLayoutSetting.NeedCuttingSign)
                {
                    printableheight -= 0.010159999999999999;
                }
                if (mLandscape == false)
                {
                    // In portrait the extra strip comes off the height. With the overview or
                    // project info on, the margins plus 0.024892 m are removed; otherwise only the
                    // margins are.
                    if (mPageLayoutSetting.NeedDrawingOverview || mPageLayoutSetting.NeedProjectInfo)
                    {
                        printableheight -= (2 * mPageLayoutSetting.Margin) * MM2METER;
                        printableheight -= 0.024892;
                    }
                    else if (mPageLayoutSetting.NeedProjectInfo || mPageLayoutSetting.NeedDrawingOverview)
                    {
                        printableheight -= (2 * mPageLayoutSetting.Margin) * MM2METER;
                        printableheight -= 0.0050799999999999994;
                    }
                    else
                    {
                        printableheight -= (2 * mPageLayoutSetting.Margin) * MM2METER;
                    }
                }
                else
                {
                    printableheight -= (2 * mPageLayoutSetting.Margin) * MM2METER;
                }
                return printableheight;
            }
        }

        private double PrintableWidth
        {
            get
            {
                double printablewidth = PaperWidth;
                if (mPageLayoutSetting.NeedPageConnection || mPageLayoutSetting.NeedCuttingSign)
                {
                    printablewidth -= 0.010159999999999999;
                }
                // Mirrors PrintableHeight: in landscape the extra strip for the overview or
                // project info is taken from the paper's width instead.
                if (mLandscape == true)
                {
                    if (mPageLayoutSetting.NeedDrawingOverview || mPageLayoutSetting.NeedProjectInfo)
                    {
                        printablewidth -= (2 * mPageLayoutSetting.Margin) * MM2METER;
                        printablewidth -= 0.024892;
                    }
                    else if (mPageLayoutSetting.NeedProjectInfo || mPageLayoutSetting.NeedDrawingOverview)
                    {
                        printablewidth -= (2 * mPageLayoutSetting.Margin) * MM2METER;
                        printablewidth -= 0.0050799999999999994;
                    }
                    else
                    {
                        printablewidth -= (2 * mPageLayoutSetting.Margin) * MM2METER;
                    }
                }
                else
                {
                    printablewidth -= (2 * mPageLayoutSetting.Margin) * MM2METER; 
                }
                return printablewidth;
            }
        }

        private double Height
        {
            get
            {
                // Overlap shrinks each page's effective area: a printable 0.251874 m with 10
                // percent overlap yields 0.2266866 m.
                return PrintableHeight * (1.0 - mPageLayoutSetting.OverLapping);
            }
        }

        private double Width
        {
            get
            {
                return PrintableWidth *(1.0 - mPageLayoutSetting.OverLapping);
            }
        }

        /// <summary>
        /// Height and Width follow the paper's own axes; in landscape they are swapped, so X runs
        /// across the rotated page.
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

        /// <summary>
        /// The same values in millimetres, converted with METER2MM.
        /// </summary>
        public double XDrawingSizeInMM
        {
            get
            {
                if (mLandscape == false)
                    return Width * METER2MM;
                else
                    return Height * METER2MM;
            }
        }

        public double YDrawingSizeInMM
        {
            get
            {
                if (mLandscape == false)
                    return Height * METER2MM;
                else
                    return Width * METER2MM;
            }
        }
        #endregion

        #region Ctor

        /// <summary>
        /// Order matters here. PageSetting is built from the printer just assigned, and the layout
        /// object is created last, so the size properties must not be read before
        /// mPageLayoutSetting exists.
        /// </summary>
        public PageManager()
        {
            PrinterSetting = new PrinterSettings();
            PageSetting = new PageSettings(PrinterSetting);
            mPageLayoutSetting = new PageLayoutSetting();
        }

        /// <summary>
        /// Same steps for a given printer: its DefaultPageSettings supply the first paper size and
        /// orientation before PageSetting replaces them.
        /// </summary>
        public PageManager(PrinterSettings pPrinterSetting)
        {
            PrinterSetting = pPrinterSetting;
            PageSetting = new PageSettings(PrinterSetting);
            mPageLayoutSetting = new PageLayoutSetting();
        }
        #endregion
    }
}
