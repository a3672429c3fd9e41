/*
 * A text input built on InputField, so it keeps ButtonStyle and passes a decimal value of 1 unless
 * one is given. It never accepts children, compares parameter values as plain strings, and gives
 * scripts an InputFieldScriptGuiObject.
 */
using System;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.ProductModeling;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public class TextField : InputField, IEquatable<TextField>
    {
        public TextField()
        {

        }

        public TextField(NamedParameterIndex parameterRef, int x, int y, int width, int height, int decimalValue = 1)
            : base(parameterRef, x, y, width, height, decimalValue)
        {
        }

        public override void AddChild(GuiObject child)
        {
            throw new Exception("TextField cannot have children.");
        }

        protected override GuiObject CreateClone()
        {
            return new TextField();
        }

        protected override void CopyDataIntoClone(GuiObject original, DuplicationContext context)
        {
            base.CopyDataIntoClone(original, context);
        }

        public override bool Equals(object obj)
        {
            TextField o = obj as TextField;
            return (o != null) && Equals(o);
        }

        public bool Equals(TextField other)
        {
            // Unlike IntegerField, the values are compared as text, so "007" and "7" differ, and
            // the base-class equality must also hold.
            return ParameterValue == other.ParameterValue
                && base.Equals(other);
        }

        public override int GetHashCode()
        {
            // Hashing by type keeps equal TextFields hashing alike.
            return GetType().GetHashCode();
        }

        public override ScriptGuiObject GetScriptObject()
        {
            return new InputFieldScriptGuiObject(this);
        }
    }

}
