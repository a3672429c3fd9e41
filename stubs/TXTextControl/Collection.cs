// TX Text Control stand-in (stubs/TXTextControl): the document's object lists. Numbers count from one; GetItem()
// gives the object at the input position, which here is the one last added, until it is removed. The fields
// are runs of the control's text: adding one inserts its text at the input position.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TXTextControl
{
    public class TextObjectCollection<T> : IEnumerable<T> where T : class
    {
        private readonly List<T> _items = new List<T>();
        private T _current;

        public int Count => _items.Count;
        public T this[int number] => _items[number - 1];

        public T GetItem() => _current;
        public T GetItem(int number) => this[number];

        public virtual void Add(T item)
        {
            _items.Add(item);
            _current = item;
        }

        public virtual void Remove(T item)
        {
            _items.Remove(item);
            if (_current == item) _current = null;
        }

        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class TableCollection : TextObjectCollection<Table>
    {
        public bool GridLines { get; set; }
    }

    public class PageCollection : TextObjectCollection<Page>
    {
    }

    public class TextFieldCollection : TextObjectCollection<TextField>
    {
        private readonly RichTextBox _box;

        internal TextFieldCollection(RichTextBox box) { _box = box; }

        /// <summary>Inserts the field's text at the input position; a field without an ID gets the next free one.</summary>
        public override void Add(TextField item)
        {
            if (item.ID == 0) item.ID = this.Select(f => f.ID).DefaultIfEmpty(0).Max() + 1;
            int start = _box.SelectionStart;
            string text = item.Text;
            _box.Select(start, 0);
            _box.SelectedText = text;
            Shift(start, text.Length);
            item.Start = start + 1;
            item.Owner = this;
            base.Add(item);
            (_box as TextControl)?.OnTextFieldCreated(item);
        }

        /// <summary>The field is no longer a field; its text stays.</summary>
        public override void Remove(TextField item)
        {
            item.Owner = null;
            base.Remove(item);
            (_box as TextControl)?.OnTextFieldDeleted(item);
        }

        /// <summary>Adds a field read with a document over the text it already holds.</summary>
        internal void Attach(TextField item, int start, int length)
        {
            item.Start = start;
            item.SetText(_box.Text.Substring(start - 1, length));
            item.Owner = this;
            base.Add(item);
        }

        internal void Clear()
        {
            foreach (TextField field in this.ToList()) base.Remove(field);
        }

        internal void Replace(TextField field, string text)
        {
            _box.Select(field.Start - 1, field.Length);
            _box.SelectedText = text;
            int delta = text.Length - field.Length;
            field.SetText(text);
            Shift(field.Start - 1 + field.Length - delta, delta, field);
        }

        private void Shift(int position, int delta, TextField except = null)
        {
            foreach (TextField other in this)
                if (other != except && other.Start - 1 >= position) other.Start += delta;
        }
    }
}
