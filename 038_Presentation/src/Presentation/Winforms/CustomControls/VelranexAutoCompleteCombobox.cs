using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Presentation.Winforms.CustomControls
{
    /// <summary>
    /// A combo box that, as the user types, lists the entries of its auto-complete source whose
    /// text contains what was typed.
    /// </summary>
    public class VelranexAutoCompleteCombobox : ComboBox
    {
        private bool _filtering;

        /// <summary>Every entry the box can offer; the list shows those that match the text.</summary>
        public List<object> AutoCompleteListSource { get; } = new List<object>();

        /// <summary>Selects the first matching entry while the user types.</summary>
        public bool AlwaysSelectedFirst { get; set; }

        /// <summary>Image shown beside an entry that completes the text.</summary>
        public Image ImageCompletion { get; set; }

        /// <summary>Images of the entries.</summary>
        public ImageList ImageItems { get; set; }

        /// <summary>How many matching entries are listed at most; -1 for all.</summary>
        public int MaxAutoCompleteListItems { get; set; } = -1;

        protected override void OnTextUpdate(EventArgs e)
        {
            base.OnTextUpdate(e);
            if (_filtering)
            {
                return;
            }
            _filtering = true;
            try
            {
                string typed = Text;
                int caret = SelectionStart;
                List<object> matches = AutoCompleteListSource.FindAll(item => Convert.ToString(item).IndexOf(typed, StringComparison.CurrentCultureIgnoreCase) >= 0);
                if (MaxAutoCompleteListItems >= 0 && matches.Count > MaxAutoCompleteListItems)
                {
                    matches.RemoveRange(MaxAutoCompleteListItems, matches.Count - MaxAutoCompleteListItems);
                }
                BeginUpdate();
                Items.Clear();
                Items.AddRange(matches.ToArray());
                EndUpdate();
                if (AlwaysSelectedFirst && matches.Count > 0)
                {
                    SelectedIndex = 0;
                }
                else
                {
                    Text = typed;
                    SelectionStart = caret;
                }
            }
            finally
            {
                _filtering = false;
            }
        }
    }
}
