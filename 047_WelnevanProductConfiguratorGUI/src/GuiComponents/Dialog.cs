/*
 * Models a titled screen element with position and size, plus a button width and button text that
 * only code in the same assembly can set. Equality compares the title and then the base data,
 * ignoring both button settings. Duplication copies the title and both button settings.
 * GetScriptObject wraps this instance in a DialogScriptGuiObject.
 */
using System;
using Welnevan.ProductModeling;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public class Dialog : ScreenComponent, IEquatable<Dialog>
    {
        public string Title
        {
            get;
            private set;
        }

        public int ButtonWidth
        {
            get;
            internal set;
        }

        public string ButtonText
        {
            get;
            internal set;
        }

        public Dialog()
        {
        }

        public Dialog(string title, int x, int y, int width, int height) : base(x, y, width, height)
        {
            Title = title;
        }

        public override bool Equals(object obj)
        {
            var other = obj as Dialog;
            return other != null && Equals(other);
        }

        public bool Equals(Dialog other)
        {
            return Title == other.Title && base.Equals(other);
        }

        public override int GetHashCode()
        {
            // Every Dialog hashes to the hash of its type, so all dialogs share one hash value;
            // this stays consistent with Equals whatever the title.
            return GetType().GetHashCode();
        }

        protected override GuiObject CreateClone()
        {
            return new Dialog();
        }

        protected override void CopyDataIntoClone(GuiObject original, DuplicationContext context)
        {
            base.CopyDataIntoClone(original, context);
            var source = (Dialog)original;
            Title = source.Title;
            ButtonWidth = source.ButtonWidth;
            ButtonText = source.ButtonText;
        }

        public override ScriptGuiObject GetScriptObject()
        {
            return new DialogScriptGuiObject(this);
        }
    }
}
