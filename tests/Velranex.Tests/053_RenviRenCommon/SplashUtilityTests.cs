using System;
using System.Threading;
using System.Windows.Forms;
using RenviRen.Common.Forms;
using Xunit;

namespace Velranex.Tests.RenviRenCommonTests
{
    public class SplashUtilityTests
    {
        public class Splash : Form, ISplashForm
        {
            public static volatile bool Closed;

            public bool IsOpen { get; private set; }

            public void SetStatusText(string text) { }

            protected override void OnShown(EventArgs e)
            {
                base.OnShown(e);
                IsOpen = true;
            }

            protected override void OnFormClosed(FormClosedEventArgs e)
            {
                IsOpen = false;
                Closed = true;
                base.OnFormClosed(e);
            }
        }

        /// <summary>
        /// A splash closed straight after it is asked for, before its form is up, goes away once
        /// the form is shown.
        /// </summary>
        [Fact]
        public void ASplashClosedBeforeItsFormIsShownClosesOnceItIs()
        {
            SplashUtility<Splash>.Show();
            SplashUtility<Splash>.Close();

            Assert.True(SpinWait.SpinUntil(() => Splash.Closed, 10000));
        }
    }
}
