/*
 * Startup entry point of the add-in. OnStartup first points ButtonIconsFolder at an "images"
 * folder beside the assembly, then builds a ribbon panel with export and import buttons that load
 * their icons from that folder, and then subscribes to document events. The first document created
 * or opened supplies the static Revit application handle that other code reads through
 * RevitApplication. OnShutdown removes those handlers and disconnects the single shared server
 * connection, and Show is the common exception popup used here and by the commands.
 */
using System;
using System.Reflection;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Diagnostics;
using System.IO;
using System.Text;

using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;

using RennoTix;

namespace QuateRex
{
    [Transaction(TransactionMode.Automatic)]
    [Regeneration(RegenerationOption.Automatic)]
    [Journaling(JournalingMode.NoCommandData)]
    public class DRAVATRORevitApp : IExternalApplication
    {
        /// <summary>
        /// Stays null after startup until a document created or opened event fills it, so readers
        /// of RevitApplication can get null before any document exists.
        /// </summary>
        static Autodesk.Revit.ApplicationServices.Application m_revitApp = null;
        static string AssemblyPath = typeof(DRAVATRORevitApp).Assembly.Location;
        /// <summary>
        /// Empty until OnStartup fills it; icon loading depends on that order.
        /// </summary>
        static string ButtonIconsFolder = "";

        static public Autodesk.Revit.ApplicationServices.Application RevitApplication
        {
            get { return DRAVATRORevitApp.m_revitApp; }
            set { m_revitApp = value; }
        }

        static public DRAVATROServerConnection DRAVATROService
        {
            get { return m_connection; }
        }
        /// <summary>
        /// Static, so every caller of DRAVATROService gets this one instance for the life of the
        /// session.
        /// </summary>
        static private DRAVATROServerConnection m_connection = new DRAVATROServerConnection();

        static public void Show(Exception ex)
        {
            // The text holds the message, the full exception type name and the stack trace, each
            // separated by blank lines.
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}\r\n", ex.Message);
            sb.AppendFormat("\r\nException Type:{0}\r\n", ex.GetType().FullName);
            sb.AppendFormat("\r\nin:\r\n{0}", ex.StackTrace);

            // The caption uses the assembly's file name without its extension, so it reads
            // "Exception in" followed by that name.
            string sCaption
                 = string.Format("Exception in {0}"
                 , Path.GetFileNameWithoutExtension(typeof(DRAVATRORevitApp).Assembly.Location));

            System.Windows.Forms.MessageBox.Show(sb.ToString(), sCaption);
        }

        public Result OnStartup(UIControlledApplication application)
        {
            Result ret = Result.Failed;
            try
            {
                // For an assembly stored in folder D this gives D\images, where the button bitmaps
                // are looked up.
                ButtonIconsFolder = Path.Combine(Path.GetDirectoryName(AssemblyPath), "images");
                m_revitApp = null;

                // Must run after ButtonIconsFolder is set, because it loads the button icons from
                // that folder.
                CreateDRAVATROPanel(application);

                application.ControlledApplication.DocumentCreated += new EventHandler<DocumentCreatedEventArgs>(application_DocumentCreated);
                application.ControlledApplication.DocumentOpened += new EventHandler<DocumentOpenedEventArgs>(application_DocumentOpened);
                application.ControlledApplication.DocumentClosed += new EventHandler<DocumentClosedEventArgs>(application_DocumentClosed);

                ret = Result.Succeeded;
            }
            catch (Exception ex)
            {
                Show(ex);
                return Result.Failed;
            }
            return ret;
        }

        private void application_DocumentClosed(object sender, DocumentClosedEventArgs e)
        {
        }

        private void application_DocumentOpened(object sender, DocumentOpenedEventArgs e)
        {
            // Only the first document event sets the handle; later documents leave it unchanged.
            if (DRAVATRORevitApp.m_revitApp == null)
                DRAVATRORevitApp.m_revitApp = e.Document.Application;
        }

        void application_DocumentCreated(object sender, DocumentCreatedEventArgs e)
        {
            if (DRAVATRORevitApp.m_revitApp == null)
                DRAVATRORevitApp.m_revitApp = e.Document.Application;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            // Removing a newly created delegate still works, because delegates compare equal when
            // their target and method match.
            application.ControlledApplication.DocumentCreated -= new EventHandler<DocumentCreatedEventArgs>(application_DocumentCreated);
            application.ControlledApplication.DocumentOpened -= new EventHandler<DocumentOpenedEventArgs>(application_DocumentOpened);
            application.ControlledApplication.DocumentClosed -= new EventHandler<DocumentClosedEventArgs>(application_DocumentClosed);

            m_connection.DisconnectFromDRAVATROServer();

            return Result.Succeeded;
        }

        private void CreateDRAVATROPanel(UIControlledApplication application)
        {
            string tabName = "DRAVATRO";
            // CreateRibbonPanel with one argument puts the panel on the Add-Ins tab; "DRAVATRO"
            // becomes the panel title, not a tab.
            RibbonPanel ribbonPanel = application.CreateRibbonPanel(tabName);

            // Revit runs the class named by the fourth argument, loading it from AssemblyPath; the
            // first argument is the internal button name and must be unique in the panel.
            PushButton btnExportConstruction = ribbonPanel.AddItem(new PushButtonData("Konstruktion exportieren", "Konstruktion exportieren", DRAVATRORevitApp.AssemblyPath, "QuateRex.CmdExportRawProject")) as PushButton;
            btnExportConstruction.ToolTip = "Konstruktion in Wictop Datei speichern";
            btnExportConstruction.LargeImage = this.GetImageSourceFromFile("ExportCurtainSystemLarge.bmp");

            // "QuateRex.CmdImportProject" has to match that class's namespace and name exactly, or
            // the button fails when clicked.
            PushButton btnImportConstruction = ribbonPanel.AddItem(new PushButtonData("Konstruktion importieren", "Konstruktion importieren", DRAVATRORevitApp.AssemblyPath, "QuateRex.CmdImportProject")) as PushButton;
            btnImportConstruction.ToolTip = "Konstruktion aus Wictop Datei importieren";
            btnImportConstruction.LargeImage = this.GetImageSourceFromFile("ImportCurtainSystemLarge.bmp");
        }

        public ImageSource GetImageSourceFromFile(string imageName)
        {
            // UriKind.Absolute needs a rooted path, so this only works once OnStartup has set
            // ButtonIconsFolder.
            Uri ImageLocation = new Uri(Path.Combine(ButtonIconsFolder, imageName), UriKind.Absolute);
            return new BitmapImage(ImageLocation);
        }
    }
}
