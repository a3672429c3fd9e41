/*
 * Sets the country id to 2 and hides the method selector, so only the standard-method view is
 * shown, filling the control.
 */
using System.Windows.Forms;


namespace WindLoad
{
    internal class H_GermanECPropertiesView : DLG_GermanPropertiesView
    {
        public H_GermanECPropertiesView()
        {
            this.mm_iCountryId = 2;
            this.velranexGroupBoxCalcMethod.Visible = false;
            this.panelTop.Visible = false;
            this.panelMain.Dock = DockStyle.Fill;
        }

    }
}
