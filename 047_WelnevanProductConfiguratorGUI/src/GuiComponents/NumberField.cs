/*
 * A decimal number input bound to a parameter. It never accepts children, adds no fields of its
 * own, and gives scripts an InputFieldScriptGuiObject rather than the default wrapper.
 */
using System;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.ProductModeling;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public class NumberField : DecimalComponentBase, IEquatable<NumberField>
    {
        public NumberField()
            : base()
        {

        }

        public NumberField(NamedParameterIndex parameterReference, int x, int y, int width, int height, int decimalValue)
            : base(parameterReference, x, y, width, height, decimalValue)
        {

        }

        public override void AddChild(GuiObject child)
        {
            throw new Exception("NumberField cannot have children.");
        }

        protected override GuiObject CreateClone()
        {
            return new NumberField();
        }

        protected override void CopyDataIntoClone(GuiObject original, DuplicationContext context)
        {
            // Nothing beyond the base data needs copying, because NumberField declares no state of
            // its own.
            base.CopyDataIntoClone(original, context);
        }

        public override bool Equals(object obj)
        {
            NumberField o = obj as NumberField;
            return (o != null) && Equals(o);
        }

        public bool Equals(NumberField other)
        {
            // With no fields of its own, equality is whatever the base classes decide.
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            // Hashing by type keeps NumberFields that compare equal hashing alike.
            return GetType().GetHashCode();
        }

        public override ScriptGuiObject GetScriptObject()
        {
            return new InputFieldScriptGuiObject(this);
        }
    }
}
