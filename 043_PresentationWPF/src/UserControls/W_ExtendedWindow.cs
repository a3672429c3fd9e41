/*
 * A Window base class that, when ShowTitleAndBorderOnly is true at load time, strips the Win32
 * system-menu style from its native window, so the title bar shows no system menu or caption
 * buttons while the caption and border remain. The constructor hooks Loaded because the native
 * handle exists only once the window has been created. The style is read with GetWindowLong and
 * written back with the WS_SYSMENU bit cleared.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Presentation.WPF.UserControls
{
    public class W_ExtendedWindow : Window
    {
        private const Int32 GWL_STYLE = -16;
        private const Int32 WS_SYSMENU = 0x00080000;

        // Properties -------------------------------
        [Category("Common")]
        public bool ShowTitleAndBorderOnly
        {
            get { return (bool)GetValue(ShowTitleAndBorderOnlyProperty); }
            set { SetValue(ShowTitleAndBorderOnlyProperty, value); }
        }

        // Dependency Properties
        public static readonly DependencyProperty ShowTitleAndBorderOnlyProperty =
            DependencyProperty.Register(
                "ShowTitleAndBorderOnly"
                , typeof(bool)
                , typeof(W_ExtendedWindow)
                );

        //~Dependency Properties

        [DllImport("user32.dll", SetLastError = true)]
        static extern Int32 GetWindowLong(IntPtr hWnd, Int32 nIndex);

        [DllImport("user32.dll")]
        static extern Int32 SetWindowLong(IntPtr hWnd, Int32 nIndex, Int32 dwNewLong);
        //~Properties------------------------------

        // Contructor
        public W_ExtendedWindow()
        {
            Loaded += evWindowLoaded;
        }

        // Methods Windows Form Events --------------
        private void evWindowLoaded(object sender, RoutedEventArgs e)
        {
            var helper = new WindowInteropHelper(this);

            // Read only at load, so changing the property afterwards does not touch the native
            // style.
            if (ShowTitleAndBorderOnly)
            {
                var windowHandle = helper.Handle;
                var currentMode = GetWindowLong(windowHandle, GWL_STYLE);

                // Example: a style with the system-menu bit 0x00080000 set loses just that bit,
                // and every other style bit is kept.
                SetWindowLong(windowHandle, GWL_STYLE, currentMode & ~WS_SYSMENU);
            }
        }
    }
}
