/*
 * Exposes an array parameter to Ruby scripts as a buffered list. ScriptParameterReferenceArray is
 * the script-facing object: it holds references to existing elements (Data) plus pending values
 * the script appended or assigned (AddedElements). ParameterReferenceArray owns it, and
 * DoFinalUpdate writes the buffer back to the ParameterInstance: it first clears the array if a
 * whole value was assigned, then extends the stored array and sets each appended element with
 * UserProgrammatic priority. Script changes reach the parameter only when DoFinalUpdate runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IronRuby.Builtins;

namespace Welnevan.RubyScripting.ParameterManagement
{
    public class ParameterReferenceArray
        : ParameterReferenceBase
    {
        public ParameterReferenceArray(ParameterInstance parameter)
            : base(parameter)
        {
        }

        public override ParameterIndex Index
        {
            // Always refers to the whole array, never to one element.
            get { return ParameterIndex.Simple; }
        }

        public override void SetValue(object value, ValueChangeType changeType)
        {
            // Assigning a whole array is deferred: a clear is recorded with the given priority,
            // and the script reference drops its element references and buffers the new items as
            // additions.
            _needClear = true;
            _clearPriority = changeType;
            ScriptParamRef.__SetDataImpl(value);
        }

        public override void SetScriptObjectValue(object value)
        {
            throw new InvalidOperationException();
        }

        internal override void DoFinalUpdate()
        {
            if (_needClear)
            {
                // Clearing first makes the buffered items replace the old elements rather than
                // follow them.
                Parameter.TrySetValue(Enumerable.Empty<object>(), _clearPriority);
            }

            var addedElements = ScriptParamRef.AddedElements;

            if (addedElements.Count > 0)
            {
                // Example: with a stored length of 2 and 3 additions, the stored array is extended
                // to 5 and indices 2, 3 and 4 are set.
                var arr = (object[])Parameter.GetValue(Index);
                int oldlength = arr.Length;

                arr = arr.Concat(addedElements).ToArray();
                Parameter.ExtendValueArray(arr.Length);
                for (int i = 0; i < addedElements.Count; i++)
                {
                    var curIdx = Index.GetExtended(oldlength + i);
                    Parameter.TrySetValue(curIdx, addedElements[i], ValueChangeType.UserProgrammatic, false);
                }
            }
        }

        internal new ScriptParameterReferenceArray ScriptParamRef
        {
            // The cast assumes the base reference was set to an array reference.
            get { return (ScriptParameterReferenceArray)base.ScriptParamRef; }
            set { base.ScriptParamRef = value; }
        }

        private bool _needClear;

        /// <summary>
        /// Overwritten by each SetValue; used only when _needClear is set.
        /// </summary>
        private ValueChangeType _clearPriority = ValueChangeType.UserProgrammatic;
    }

    public class ScriptParameterReferenceArray
        : ScriptParameterReferenceBase
    {
        public static readonly string FullRubyName = Utils.ScriptUtils.GetFullRubyTypeName(typeof(ScriptParameterReferenceArray));

        public ScriptParameterReferenceArray(ParameterReferenceBase[] data)
        {
            Data = data;
        }

        public new ParameterReferenceArray __FrameworkParameterReference
        {
            get { return (ParameterReferenceArray)base.__FrameworkParameterReference; }
            internal set { base.__FrameworkParameterReference = value; }
        }

        internal ParameterReferenceBase[] Data { get; private set; }

        internal IList<object> AddedElements
        {
            get
            {
                return _addedElements;
            }
        }

        private List<object> _addedElements = new List<object>();

        /// <summary>
        /// data must be an IEnumerable&lt;object&gt;; afterwards count equals its item count.
        /// </summary>
        internal void __SetDataImpl(object data)
        {
            Data = new ParameterReferenceBase[0];
            _addedElements.Clear();
            var arr = (IEnumerable<object>)data;
            _addedElements.AddRange(arr);
        }

        public object clone()
        {
            // Returns a fresh RubyArray built by __ScriptObject on each call.
            return __ScriptObject;
        }

        public void clear()
        {
            // Goes through SetValue, so clearing is buffered the same way as an assignment.
            __FrameworkParameterReference.SetValue(Enumerable.Empty<object>(), ValueChangeType.UserProgrammatic);
        }

        public int count
        {
            get
            {
                // count, size and length all give the same total of existing and added elements.
                return Data.Length + _addedElements.Count;
            }
        }

        public int size
        {
            get
            {
                return Data.Length + _addedElements.Count;
            }
        }

        public int length
        {
            get
            {
                return Data.Length + _addedElements.Count;
            }
        }

        public void push(object value)
        {
            // Only buffers the value; it reaches the parameter at DoFinalUpdate.
            _addedElements.Add(value);
        }

        /// <summary>
        /// Data comes first, then the buffer: with 2 element references and 1 addition, idx 2 reads
        /// _addedElements[0]. Reading an existing element returns its script reference, and writing
        /// one forwards to that element's SetValue.
        /// </summary>
        public object this[int idx]
        {
            get
            {
                object result = null;
                ExecuteOnIndex(idx, () => { result = Data[idx].ScriptParamRef; }, () => { result = _addedElements[idx - Data.Length]; });
                return result;
            }
            set
            {
                ExecuteOnIndex(idx, () => { Data[idx].SetValue(value, ValueChangeType.UserProgrammatic); }, () => { _addedElements[idx - Data.Length] = value; });
            }
        }

        private void ExecuteOnIndex(int idx, Action paramRefDataAction, Action addedElementsAction)
        {
            if (idx < Data.Length)
            {
                paramRefDataAction();
                return;
            }
            else
            {
                // The shifted idx is used only for the range check; the actions compute their own
                // offset from the captured idx.
                idx -= Data.Length;
                if (idx >= _addedElements.Count)
                {
                    throw new Exception("Index was out of range, when indexing " + __FrameworkParameterReference.Parameter.Name);
                }
            }
            addedElementsAction();
        }

        public override object __ScriptObject
        {
            get
            {
                // Capacity is preset to the combined count.
                RubyArray result = new RubyArray(Data.Length + _addedElements.Count);
                for (int i = 0; i < Data.Length; i++)
                {
                    result.Add(Data[i].ScriptParamRef.__ScriptObject);
                }
                for (int i = 0; i < _addedElements.Count; i++)
                {
                    result.Add(_addedElements[i]);
                }
                return result;
            }

            internal set
            {
                throw new InvalidOperationException();
            }
        }

        public override string ToString()
        {
            // Shows the stored parameter value, so buffered additions do not appear until
            // DoFinalUpdate.
            return __FrameworkParameterReference.Parameter.GetValueString(ParameterIndex.Simple);
        }
    }
}
