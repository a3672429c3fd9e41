// TX Text Control stand-in (stubs/TXTextControl): the document's object lists. Numbers count from one; GetItem()
// gives the object at the input position, which here is the one last added, until it is removed.
using System.Collections;
using System.Collections.Generic;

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

        public void Add(T item)
        {
            _items.Add(item);
            _current = item;
        }

        public void Remove(T item)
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
}
