/*
 * Provides a disposable color-setting object; its one value-returning member gives a fixed opaque
 * color, and public Dispose forwards to the virtual Dispose(bool) that derived classes can
 * override.
 */
namespace HColorSetting
{
    using System;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class HN_ColorSetting : IDisposable
    {
        public HN_ColorSetting()
        {
        }

        private void InitializeDefaults()
        {
        }

        private void ResetDefaults()
        {
        }

        public void InitControlColor(Control.ControlCollection aCurrentCollection)
        {
        }

        public void SetButtonColorTable()
        {
        }

        public void loadXML(string sXMLFile)
        {
        }

        /// <summary>
        /// Alpha defaults to 255; red is 0xe3 (227), green and blue are 0x23 (35).
        /// </summary>
        public Color GetEnableNode() => 
            Color.FromArgb(0xe3, 0x23, 0x23);

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Skips finalization for this object after the explicit dispose.
            GC.SuppressFinalize(this);
        }
    }
}
