/*
 * Models a leaf GUI element bound to a named parameter, carrying a button flag, a display name and
 * an alternate display name, all fixed at construction. AddChild rejects every child. Equality
 * compares these three values and then defers to the base comparison. Duplication creates an empty
 * instance through CreateClone, which CopyDataIntoClone then fills from the original.
 */
using System;
using Welnevan.ProductModeling;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Utils;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public class CheckBox : ParameterComponent
    {
        public bool IsButton
        {
            get;
            private set;
        }

        public string DisplayName
        {
            get;
            private set;
        }

        public string AltDisplayName
        {
            get;
            private set;
        }

        public CheckBox()
        {
        }

        public CheckBox(NamedParameterIndex parameterRef, int x, int y, int width, int height, bool isButton, string displayName, string altDisplayName)
            : base(parameterRef, x, y, width, height)
        {
            IsButton = isButton;
            DisplayName = displayName;
            AltDisplayName = altDisplayName;
        }

        public override void AddChild(GuiObject child)
        {
            throw new Exception("CheckBox cannot have children.");
        }

        public override bool Equals(object obj)
        {
            var other = obj as CheckBox;
            return other != null && Equals(other);
        }

        public bool Equals(CheckBox other)
        {
            return IsButton == other.IsButton
                && DisplayName == other.DisplayName
                && AltDisplayName == other.AltDisplayName
                && base.Equals(other);
        }

        public override int GetHashCode()
        {
            // The hash leaves out AltDisplayName and the base data, but objects equal under Equals
            // still share a hash because both hashed values are compared there. string.Format
            // turns a null DisplayName into an empty string, so GetHashCode is never called on
            // null.
            return IsButton.GetHashCode() ^ string.Format("{0}", DisplayName).GetHashCode();
        }

        protected override GuiObject CreateClone()
        {
            return new CheckBox();
        }

        protected override void CopyDataIntoClone(GuiObject original, DuplicationContext context)
        {
            base.CopyDataIntoClone(original, context);
            // The base data is copied first; the cast throws InvalidCastException if original is
            // not a CheckBox.
            var source = (CheckBox)original;
            IsButton = source.IsButton;
            DisplayName = source.DisplayName;
            AltDisplayName = source.AltDisplayName;
        }
    }
}
