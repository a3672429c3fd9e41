/*
 * An integer input component bound to a parameter. It never accepts children, compares its
 * parameter values as numbers, and gives scripts an InputFieldScriptGuiObject instead of the
 * default script wrapper.
 */
using System;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.ProductModeling;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public class IntegerField : DecimalComponentBase, IEquatable<IntegerField>
    {
        public IntegerField() : base() { }

        public IntegerField(NamedParameterIndex parameterRef, int x, int y, int width, int height, int decimalValue)
            : base(parameterRef, x, y, width, height, decimalValue)
        {
        }

        public override void AddChild(GuiObject child)
        {
            throw new Exception("IntegerField cannot have children.");
        }

        public override bool Equals(object obj)
        {
            IntegerField o = obj as IntegerField;
            return (o != null) && Equals(o);
        }

        public bool Equals(IntegerField other)
        {
            // Both values are parsed as integers, so "007" and "7" count as equal. Text that is
            // not a whole number, such as "1.5", makes Convert.ToInt32 throw a FormatException.
            return Convert.ToInt32(ParameterValue) == Convert.ToInt32(other.ParameterValue)
                && base.Equals(other);
        }

        public override int GetHashCode()
        {
            // Hashing by type alone keeps equal fields hashing alike.
            return GetType().GetHashCode();
        }

        protected override GuiObject CreateClone()
        {
            return new IntegerField();
        }

        protected override void CopyDataIntoClone(GuiObject original, DuplicationContext context)
        {
            base.CopyDataIntoClone(original, context);
        }

        public override ScriptGuiObject GetScriptObject()
        {
            return new InputFieldScriptGuiObject(this);
        }
    }
}
