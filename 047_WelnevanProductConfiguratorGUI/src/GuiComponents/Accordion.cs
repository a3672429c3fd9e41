/*
 * Declares a GUI object with no data of its own, which clones as a fresh, empty instance.
 */
using Welnevan.ProductModeling;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public class Accordion : GuiObject
    {
        public Accordion()
        {
        }

        protected override GuiObject CreateClone()
        {
            return new Accordion();
        }
    }
}
