/*
 * A decimal-valued input component that adds a ButtonStyle setting, which is carried over when the
 * field or a subclass such as TextField is cloned.
 */
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.ProductModeling;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public class InputField : DecimalComponentBase
    {
        public string ButtonStyle { get; set; }

        public InputField()
            : base()
        {
        }

        public InputField(NamedParameterIndex parameterRef, int x, int y, int width, int height, int decimalValue)
            : base(parameterRef, x, y, width, height, decimalValue)
        {
        }

        protected override GuiObject CreateClone()
        {
            return new InputField();
        }

        protected override void CopyDataIntoClone(GuiObject original, DuplicationContext context)
        {
            base.CopyDataIntoClone(original, context);
            // TextField clones also pass through here, so ButtonStyle is kept for them as well.
            var orig = original as InputField;
            ButtonStyle = orig.ButtonStyle;
        }
    }
}
