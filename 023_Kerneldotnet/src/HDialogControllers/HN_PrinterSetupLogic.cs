namespace HDialogControllers
{
    /// <summary>
    /// The printer the CAD module prints drawings on, its paper and orientation.
    /// </summary>
    public class HN_PrinterSetupLogic : HN_UserSettingsLogic
    {
        public HN_PrinterSetupLogic() : base("PrinterSetup")
        {
        }

        /// <summary>The printer's name; "" for the system's default printer.</summary>
        public string PrinterName
        {
            get { return Get("PrinterName", string.Empty); }
            set { Set("PrinterName", value ?? string.Empty); }
        }

        /// <summary>The name of the paper size; "" for the printer's default.</summary>
        public string PaperSize
        {
            get { return Get("PaperSize", string.Empty); }
            set { Set("PaperSize", value ?? string.Empty); }
        }

        public bool Landscape
        {
            get { return Get("Landscape", true); }
            set { Set("Landscape", value); }
        }
    }
}
