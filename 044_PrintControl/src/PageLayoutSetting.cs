/*
 * Holds the print layout choices (which page decorations are printed, the overlap between tiled
 * pages and the margin) and announces each change. Every setter stores a new value only when it
 * differs from the old one and then raises its matching event. For the settings that change the
 * printable area, the setter also rebuilds the paper size and drawing size texts on
 * MainForm.PageLayoutForm from MainForm.PageManager. OverLapping turns the stored percentage into
 * the fraction that the page manager multiplies by.
 */
using System;

namespace PrintControl
{
    internal class PageLayoutSetting
    {
        #region Private Properties

        private bool mNeedOverLapping;
        private bool mNeedPageConnection;
        private bool mNeedCuttingSign;
        private bool mNeedFrame;
        private bool mNeedProjectInfo;
        private bool mNeedProjectName;
        private bool mNeedDrawingNo;
        private bool mNeedClientinfo;
        private bool mNeedDesigner;
        private bool mNeedDrawingOverview;
        /// <summary>
        /// Overlap as a percentage, 10.0 by default; it only takes effect while mNeedOverLapping is
        /// true.
        /// </summary>
        private double mOverlappingPercent;
        /// <summary>
        /// Margin in millimetres; the page manager converts it with 0.001 and subtracts it twice,
        /// once for each edge.
        /// </summary>
        private double mMargin;

        #endregion

        #region Events

        public event EventHandler NeedOverLappingChanged;
        public event EventHandler NeedPageConnectionChanged;
        public event EventHandler NeedCuttingSignChanged;
        public event EventHandler NeedFrameChanged;
        public event EventHandler NeedProjectInfoChanged;
        public event EventHandler NeedProjectNameChanged;
        public event EventHandler NeedDrawingNoChanged;
        public event EventHandler NeedClientinfoChanged;
        public event EventHandler NeedDesignerChanged;
        public event EventHandler NeedDrawingOverviewChanged;
        public event EventHandler OverlappingPercentChanged;
        public event EventHandler MarginChanged;

        #endregion

        #region Public Properties

        /// <summary>
        /// The setters compare before storing, so assigning the current value raises nothing and
        /// leaves the displayed sizes unchanged.
        /// </summary>
        public bool NeedOverLapping
        {
            get { return mNeedOverLapping; }
            set
            {
                if (mNeedOverLapping != value)
                {
                    mNeedOverLapping = value;
                    OnNeedOverLappingChanged(EventArgs.Empty);
                }
            }
        }

        public bool NeedPageConnection
        {
            get { return mNeedPageConnection; }
            set
            {
                if (mNeedPageConnection != value)
                {
                    mNeedPageConnection = value;
                    OnNeedPageConnectionChanged(EventArgs.Empty);
                }
            }
        }

        public bool NeedCuttingSign
        {
            get { return mNeedCuttingSign; }
            set
            {
                if (mNeedCuttingSign != value)
                {
                    mNeedCuttingSign = value;
                    OnNeedCuttingSignChanged(EventArgs.Empty);
                }
            }
        }

        public bool NeedFrame
        {
            get { return mNeedFrame; }
            set
            {
                if (mNeedFrame != value)
                {
                    mNeedFrame = value;
                    OnNeedFrameChanged(EventArgs.Empty);
                }
            }
        }

        public bool NeedProjectInfo
        {
            get { return mNeedProjectInfo; }
            set
            {
                if (mNeedProjectInfo != value)
                {
                    mNeedProjectInfo = value;
                    OnNeedProjectInfoChanged(EventArgs.Empty);
                }
            }
        }

        public bool NeedProjectName
        {
            get { return mNeedProjectName; }
            set
            {
                if (mNeedProjectName != value)
                {
                    mNeedProjectName = value;
                    OnNeedProjectNameChanged(EventArgs.Empty);
                }
            }
        }

        public bool NeedDrawingNo
        {
            get { return mNeedDrawingNo; }
            set
            {
                if (mNeedDrawingNo != value)
                {
                    mNeedDrawingNo = value;
                    OnNeedDrawingNoChanged(EventArgs.Empty);
                }
            }
        }

        public bool NeedClientinfo
        {
            get { return mNeedClientinfo; }
            set
            {
                if (mNeedClientinfo != value)
                {
                    mNeedClientinfo = value;
                    OnNeedClientinfoChanged(EventArgs.Empty);
                }
            }
        }

        public bool NeedDesigner
        {
            get { return mNeedDesigner; }
            set
            {
                if (mNeedDesigner != value)
                {
                    mNeedDesigner = value;
                    OnNeedDesignerChanged(EventArgs.Empty);
                }
            }
        }

        public bool NeedDrawingOverview
        {
            get { return mNeedDrawingOverview; }
            set
            {
                if (mNeedDrawingOverview != value)
                {
                    mNeedDrawingOverview = value;
                    OnNeedDrawingOverviewChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Changing the percentage refreshes the sizes even while NeedOverLapping is false; they
        /// stay the same then, because OverLapping yields 0.
        /// </summary>
        public double OverlappingPercent
        {
            get { return mOverlappingPercent; }
            set
            {
                if (mOverlappingPercent != value)
                {
                    mOverlappingPercent = value;
                    OnOverlappingPercentChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Returns the overlap as a fraction: the default 10.0 percent gives 0.1, and the result is
        /// 0 whenever NeedOverLapping is false. Each read also copies the flag and the percentage
        /// (not the fraction) into MainForm's static fields, so every size calculation that reads
        /// this property updates those fields as a side effect.
        /// </summary>
        public double OverLapping
        {
            get
            {
                MainForm.mNeedOverlapping = NeedOverLapping;
                MainForm.mOverlapping = NeedOverLapping ? mOverlappingPercent : 0;
                return NeedOverLapping ? mOverlappingPercent / 100.0 : 0;
            }
        }

        public double Margin
        {
            get
            {
                return mMargin;
            }
            set
            {
                if (mMargin != value)
                {
                    mMargin = value;
                    OnMarginChanged(EventArgs.Empty);
                }
            }
        }
        #endregion

        public PageLayoutSetting()
        {
            InitDefaults();
        }

        /// <summary>
        /// Writes the fields, not the properties. Going through the setters would raise events and
        /// call RefreshDrawingSize, which reads MainForm.PageManager and MainForm.PageLayoutForm.
        /// </summary>
        private void InitDefaults()
        {
            mNeedOverLapping = true;
            mOverlappingPercent = 10.0;
            mNeedPageConnection = true;
            mNeedCuttingSign = true;
            mNeedFrame = true;
            mNeedProjectInfo = true;
            mNeedProjectName = true;
            mNeedDrawingNo = true;
            mNeedClientinfo = true;
            mNeedDesigner = true;
            mNeedDrawingOverview = true;
            mMargin = 5.0;
        }

        /// <summary>
        /// Subscribers run before the displayed sizes are rebuilt, so a handler that reads
        /// MainForm.PageLayoutForm still sees the old texts.
        /// </summary>
        protected void OnNeedOverLappingChanged(EventArgs e)
        {
            if (NeedOverLappingChanged != null)
            {
                NeedOverLappingChanged(this, e);
            }
            RefreshDrawingSize();
        }

        protected void OnNeedPageConnectionChanged(EventArgs e)
        {
            if (NeedPageConnectionChanged != null)
            {
                NeedPageConnectionChanged(this, e);
            }
            RefreshDrawingSize();
        }

        protected void OnNeedCuttingSignChanged(EventArgs e)
        {
            if (NeedCuttingSignChanged != null)
            {
                NeedCuttingSignChanged(this, e);
            }
            RefreshDrawingSize();
        }

        /// <summary>
        /// The frame, project name, drawing number, client info and designer handlers only raise
        /// their event. PageManager's printable height and width do not read these flags, so the
        /// displayed sizes cannot change.
        /// </summary>
        protected void OnNeedFrameChanged(EventArgs e)
        {
            if (NeedFrameChanged != null)
            {
                NeedFrameChanged(this, e);
            }
        }

        /// <summary>
        /// Project info counts toward the extra strip that PageManager subtracts, so this change
        /// refreshes the sizes.
        /// </summary>
        protected void OnNeedProjectInfoChanged(EventArgs e)
        {
            if (NeedProjectInfoChanged != null)
            {
                NeedProjectInfoChanged(this, e);
            }
            RefreshDrawingSize();
        }

        protected void OnNeedProjectNameChanged(EventArgs e)
        {
            if (NeedProjectNameChanged != null)
            {
                NeedProjectNameChanged(this, e);
            }
        }

        protected void OnNeedDrawingNoChanged(EventArgs e)
        {
            if (NeedDrawingNoChanged != null)
            {
                NeedDrawingNoChanged(this, e);
            }
        }

        protected void OnNeedClientinfoChanged(EventArgs e)
        {
            if (NeedClientinfoChanged != null)
            {
                NeedClientinfoChanged(this, e);
            }
        }

        protected void OnNeedDesignerChanged(EventArgs e)
        {
            if (NeedDesignerChanged != null)
            {
                NeedDesignerChanged(this, e);
            }
        }

        /// <summary>
        /// On portrait pages the overview flag decides whether the extra strip is subtracted, so
        /// the sizes are refreshed.
        /// </summary>
        protected void OnNeedDrawingOverviewChanged(EventArgs e)
        {
            if (NeedDrawingOverviewChanged != null)
            {
                NeedDrawingOverviewChanged(this, e);
            }
            RefreshDrawingSize();
        }

        protected void OnOverlappingPercentChanged(EventArgs e)
        {
            if (OverlappingPercentChanged != null)
            {
                OverlappingPercentChanged(this, e);
            }
            RefreshDrawingSize();
        }

        protected void OnMarginChanged(EventArgs e)
        {
            if (MarginChanged != null)
            {
                MarginChanged(this, e);
            }
            RefreshDrawingSize();
        }

        /// <summary>
        /// Rebuilds both size labels from the page manager, whose values are in metres. Multiplying
        /// by 1000 and formatting with two decimals turns 0.210058 x 0.296926 into "210.06 x 296.93
        /// mm". The formatting uses the current culture, so the decimal separator follows it.
        /// </summary>
        private void RefreshDrawingSize()
        {
            string xSize = (MainForm.PageManager.PaperWidth * 1000).ToString("0.00");
            string ySize = (MainForm.PageManager.PaperHeight * 1000).ToString("0.00");
            MainForm.PageLayoutForm.PaperSize = xSize + " x " + ySize + " mm";

            // With the defaults on an 827 x 1169 portrait sheet this reads 170.91 x 226.69 mm. The
            // width loses 10.16 mm and two 5 mm margins, the height loses a further 24.892 mm, and
            // both are then scaled by 0.9.
            xSize = (MainForm.PageManager.XDrawingSize * 1000).ToString("0.00");
            ySize = (MainForm.PageManager.YDrawingSize * 1000).ToString("0.00");
            MainForm.PageLayoutForm.DrawingSize = xSize + " x " + ySize + " mm";
        }

    }
}
