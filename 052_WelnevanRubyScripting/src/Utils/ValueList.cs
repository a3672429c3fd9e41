using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.RubyScripting.Utils
{
    /// <summary>
    /// The values a parameter may take, in order, each with the name and image a list shows for
    /// it. The value at DefaultIndex, the first unless set, is the default.
    /// </summary>
    public class ValueList : IEnumerable<ValueList.Item>
    {
        public class Item
        {
            public Item(object value, string displayName, string imageRef)
            {
                Value = value;
                DisplayName = displayName;
                ImageRef = imageRef;
            }

            public object Value { get; private set; }
            public string DisplayName { get; private set; }
            public string ImageRef { get; private set; }
        }

        private static int _lastId;
        private readonly List<Item> _items = new List<Item>();

        public ValueList()
        {
            Id = Interlocked.Increment(ref _lastId);
        }

        public int Id { get; private set; }

        public bool IsEmpty
        {
            get { return _items.Count == 0; }
        }

        public int DefaultIndex { get; set; }

        public object DefaultValue
        {
            get { return DefaultIndex < _items.Count ? _items[DefaultIndex].Value : null; }
        }

        public void Add(Item item)
        {
            _items.Add(item);
        }

        /// <summary>
        /// Whether a value of the list equals the given value once both are values of the type.
        /// </summary>
        public bool ContainsValue(object value, TypeDescriptor type, ScriptInterpreter scriptInterpreter)
        {
            return value != null && _items.Any(i => i.Value != null && type.FrameworkObjectsAreEqual(value, type.ConvertToFrameworkObject(i.Value, scriptInterpreter)));
        }

        public IEnumerator<Item> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A value list as scripts build it: add(value, name, image) appends a value.
    /// </summary>
    public class ScriptValueList : IScriptObject
    {
        private readonly ValueList _valueList;

        public ScriptValueList()
            : this(new ValueList())
        {
        }

        public ScriptValueList(ValueList valueList)
        {
            _valueList = valueList;
        }

        public ScriptValueList add(object value, object displayName = null, object imageRef = null)
        {
            _valueList.Add(new ValueList.Item(value, ScriptUtils.TryGetString(displayName) ?? ScriptUtils.TryGetString(value) ?? value?.ToString(), ScriptUtils.TryGetString(imageRef)));
            return this;
        }

        public object __ExtractFrameworkObject(ScriptInterpreter scriptInterpreter)
        {
            return _valueList;
        }
    }
}
