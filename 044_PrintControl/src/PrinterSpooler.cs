using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace PrintControl
{
    /// <summary>
    /// This Class simulates the Platform Windows Printer Spooler
    /// </summary>
    public class PrinterSpooler
    {
        #region Internal Properties

        /// <summary>
        /// Kept in a static field so that other classes can reach the open form through
        /// PrinterSpooler.Mainform.
        /// </summary>
        private static MainForm mMainform;

        internal static MainForm Mainform
        {
            get { return mMainform; }
        }
        #endregion

        #region Public Properties

        public string ErrorMessage
        {
            get { return mErrorMessage; }
        }

        public bool Next 
        { 
            get
            {
                // These throw if the form was never created, for example when the SVG path was
                // missing.
                return mMainform.Next;
            }
        }

        public bool Back
        {
            get
            {
                return mMainform.Back;
            }
        }
        #endregion

        #region Private Properties
        private string mErrorMessage = string.Empty;
        #endregion

        #region Ctor

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="pLocalizationXmlPath">Path of the Localization Xml file</param>
        /// <param name="pSvgPath">File path which contains Svg</param>
        public PrinterSpooler(string pLocalizationXmlPath, string pSvgPath)
        {
            XmlDocument p_xml = new XmlDocument();

            //Set language
            try
            {
                // A localization load failure only records an error message; the dialog still
                // opens with the empty document.
                p_xml.Load(pLocalizationXmlPath);
            }
            catch
            {
                mErrorMessage = "Localization Error";
            }

            if (File.Exists(pSvgPath))
            {
                try
                {
                    mMainform = new MainForm(p_xml, pSvgPath);
                    // A file that is no SVG has had its message: no preview opens, and none is
                    // left behind for the next one to redraw, as with a missing file.
                    if (MainForm.mSvgManager.Svg.GetSvgRoot() == null)
                        mMainform = null;
                    else
                        // The constructor blocks until the modal dialog closes.
                        mMainform.ShowDialog();
                }
                catch (InvalidPrinterException p_e)
                {
                    MessageBox.Show(p_e.Message);
                    // An invalid printer shows its message and ends the application.
                    Application.Exit();
                }
            }
            else
                mErrorMessage = "Svg file path is not a valid path";
        }

        #endregion
    }
}
