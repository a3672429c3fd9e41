/*
 * Tracks change metadata for an array-valued parameter as a tree: one ElementParameterData for the
 * array as a whole plus one child per element, created from the element TypeDescriptor. A
 * ParameterIndex is routed by peeling off its first component at each level until it is simple,
 * and then the local data answers. EnsureCapacity must see the current value array so the child
 * list grows to match before indexed calls reach new elements. ReplaceValuesOfLessOrEqualPriority
 * merges another instance into this one by change priority, rebuilding the value array and the
 * child list together. ParameterDataHelper reads only the change type for an index.
 */
using System;
using System.Linq;
using System.Text;
using Welnevan.RubyScripting.Typing;
using Welnevan.ProductModeling;
using Welnevan.Serialization.Attributes;

namespace Welnevan.RubyScripting.ParameterManagement
{
    internal class ArrayParameterData : IParameterDataInternal, IEquatable<IParameterData>, IDuplicatable
    {
        /// <summary>
        /// Leaves _elementType null until Restore assigns it, so EnsureCapacity cannot create new
        /// children before then.
        /// </summary>
        protected ArrayParameterData()
        {
        }

        public ArrayParameterData(TypeDescriptor elementType)
        {
            _elementType = elementType;
        }

        /// <summary>
        /// A simple index answers from the array's own state. Otherwise index.First selects the
        /// element child and the rest of the index is passed down; a First at or beyond the child
        /// count throws IndexOutOfRangeException.
        /// </summary>
        public void GetData(ParameterIndex index, out ValueChangeType changeType, out bool changed)
        {
            if (index.IsSimple)
            {
                _localData.GetData(index, out changeType, out changed);
            }
            else
            {
                _elementsData[index.First].GetData(index.WithoutFirst(), out changeType, out changed);
            }
        }

        public bool CheckIfContainsUserGUIChange()
        {
            // True if the array itself or any element at any depth was last set from the GUI; Any
            // stops at the first match.
            return _localData.CheckIfContainsUserGUIChange()
                || _elementsData.Any(ed => ed.CheckIfContainsUserGUIChange());
        }

        public void NotifyValueChanged(
            ParameterIndex index,
            ValueChangeType changeType)
        {
            if (index.IsSimple)
            {
                // Assigning the whole array also stamps every existing element, recursively, with
                // the same change type, so after a UserGUI assignment each child reports UserGUI
                // with changed true.
                _localData.NotifyValueChanged(index, changeType);
                ((IParameterDataInternal)this).NotifyAllChanged(changeType);
            }
            else
            {
                _elementsData[index.First].NotifyValueChanged(index.WithoutFirst(), changeType);
            }
        }

        /// <summary>
        /// Clears only the changed flags; change types stay as they are.
        /// </summary>
        public void ResetChangedFlags()
        {
            ((IParameterDataInternal)_localData).ResetChangedFlags();
            foreach (var ed in _elementsData)
            {
                ed.ResetChangedFlags();
            }
        }


        /// <summary>
        /// Passes the change type to every element child, and nested arrays forward it to their own
        /// children.
        /// </summary>
        void IParameterDataInternal.NotifyAllChanged(ValueChangeType changeType)
        {
            for (int i = 0; i < _elementsData.Length; i++)
            {
                _elementsData[i].NotifyAllChanged(changeType);
            }
        }

        /// <summary>
        /// valueObject must be an object[]. Children are added but never removed: with a 3-element
        /// value and 1 child, children 1 and 2 are created from _elementType and then all three
        /// recurse with their element value. With a shorter value the extra children are kept.
        /// </summary>
        public void EnsureCapacity(object valueObject)
        {
            var array = (object[])valueObject;

            int oldSize = _elementsData.Length;

            // EnsureCapacity...
            if (array.Length > oldSize)
            {
                var newArr = new IParameterDataInternal[array.Length];
                // Copying keeps the existing children, so their change state survives growth.
                Array.Copy(_elementsData, newArr, oldSize);
                for (int i = oldSize; i < newArr.Length; i++)
                {
                    newArr[i] = _elementType.CreateParameterData();
                }
                _elementsData = newArr;
            }

            for (int i = 0; i < array.Length; i++)
            {
                _elementsData[i].EnsureCapacity(array[i]);
            }
        }

        public override bool Equals(object obj)
        {
            var other = obj as IParameterData;
            if (other == null) return false;
            return Equals(other);
        }

        /// <summary>
        /// Equal only to another ArrayParameterData with the same child count, equal local state
        /// and pairwise equal children.
        /// </summary>
        public bool Equals(IParameterData other)
        {
            var oterData = other as ArrayParameterData;
            if (oterData == null || _elementsData.Length != oterData._elementsData.Length || _localData.Equals(oterData._localData) == false)
            {
                return false;
            }
            for (int i = 0; i < _elementsData.Length; i++)
            {
                if (_elementsData[i].Equals(oterData._elementsData[i]) == false)
                {
                    return false;
                }
            }
            return true;
        }

        // bei ungleichen Dimensionen können unterschiedliche hashcodes herauskommen
        public override int GetHashCode()
        {
            // Uses only the type, the child count and the first child, all of which equal
            // instances share; two empty arrays hash from the type and 0 alone.
            int hc = GetType().GetHashCode() * 31 + _elementsData.Length;
            if (_elementsData.Length != 0)
                hc = hc * 31 + _elementsData[0].GetHashCode();

            return hc;
        }

        private static void CheckNotSimple(ParameterIndex index)
        {
            if (index.IsSimple)
            {
                throw new InvalidOperationException("Can't use simple index here!");
            }
        }

        /// <summary>
        /// Produces text like "(l:(changeType:Locked changed:False)|a,b)", where a and b are the
        /// children's ToString.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("(l:");
            sb.Append(_localData.ToString());
            sb.Append('|');
            for (int i = 0; i < _elementsData.Length; i++)
            {
                sb.Append(_elementsData[i]);
                if (i < _elementsData.Length - 1)
                {
                    sb.Append(',');
                }
            }

            sb.Append(')');
            return sb.ToString();

        }

        /// <summary>
        /// value holds this side's object[] and otherValue the other side's, each index-aligned
        /// with its own child list. The array-level priority picks the length: if this side's
        /// priority is not higher, the longer length wins. Example: this side is DynamicDefault (1)
        /// with 2 elements and the other is UserGUI (3) with 4, so takeFromOther is true, the new
        /// length is 4, indices 0–1 merge recursively and indices 2–3 come from the other side.
        /// </summary>
        void IParameterDataInternal.ReplaceValuesOfLessOrEqualPriority(IParameterData otherData, object otherValue, ref object value)
        {
            var other = (ArrayParameterData)otherData;
            var thisArray = (object[])value;
            var otherArray = (object[])otherValue;

            bool takeFromOther = ParameterDataHelper.GetChangeType(_localData, ParameterIndex.Simple).Priority() <= ParameterDataHelper.GetChangeType(other._localData, ParameterIndex.Simple).Priority();

            int newLength = (takeFromOther) ? System.Math.Max(otherArray.Length, thisArray.Length) : thisArray.Length;
            var arr = new object[newLength];
            var newChildArr = new IParameterDataInternal[newLength];
            for (int i = 0; i < newLength; i++)
            {
                // Both sides have this index, so the child decides per element and may overwrite
                // thisArray[i] through tempValue.
                if (i < thisArray.Length && i < otherArray.Length)
                {
                    var childOther = other._elementsData[i];
                    var childOtherValue = otherArray[i];

                    object tempValue = thisArray[i];

                    _elementsData[i].ReplaceValuesOfLessOrEqualPriority(childOther, childOtherValue, ref tempValue);
                    thisArray[i] = tempValue;

                    arr[i] = thisArray[i];
                    newChildArr[i] = _elementsData[i];
                }
                else if (takeFromOther && i < otherArray.Length)
                {
                    // Extra elements take the other side's value and the same child data instance,
                    // not a copy.
                    arr[i] = otherArray[i];
                    newChildArr[i] = other._elementsData[i];
                }
                else
                {
                    // Reached only when the other side has no element at this index.
                    arr[i] = thisArray[i];
                    newChildArr[i] = _elementsData[i];
                }
            }
            // Both are written back together so children and values stay index-aligned.
            _elementsData = newChildArr;
            value = arr;
        }

        // Copy Konstruktoren für IDuplicatables
        public object Duplicate(DuplicationContext context)
        {
            // The element type descriptor is carried over by reference, while children and local
            // data are copied through the shared DuplicationContext.
            return new ArrayParameterData(this._elementType)
            {
                // When thorought this refactoring didn't take place the duplication will when restored always contain the element count of the
                // base type, which may be 0-dimensional, or have inaccurate dimension lengths
                _elementsData = context.Duplicate(this._elementsData),
                _localData = context.Duplicate(_localData),
            };
        }

        /// <summary>
        /// typeDescriptor must be a GenericArrayType. Each child restores with the element type, so
        /// nested arrays pick up their own element type in turn.
        /// </summary>
        public void Restore(TypeDescriptor typeDescriptor)
        {
            var elementType = (typeDescriptor as GenericArrayType).ElementType;
            this._elementType = elementType;
            foreach (var elementData in _elementsData)
            {
                elementData.Restore(elementType);
            }
        }

        /// <summary>
        /// Marked to be skipped by serialization, which is why Restore has to set it.
        /// </summary>
        [SkipAttribute]
        private TypeDescriptor _elementType;
        /// <summary>
        /// Starts empty and is replaced when EnsureCapacity grows it or a merge rebuilds it.
        /// </summary>
        private IParameterDataInternal[] _elementsData = new IParameterDataInternal[0];
        /// <summary>
        /// Change state of the array as a whole, separate from its elements.
        /// </summary>
        private ElementParameterData _localData = new ElementParameterData();
    }

    public static class ParameterDataHelper
    {
        public static ValueChangeType GetChangeType(this IParameterData parameterData, ParameterIndex index)
        {
            // GetData must assign its out parameters, so Locked is only an initial value and the
            // changed flag is discarded.
            var change = ValueChangeType.Locked;
            bool changed;
            parameterData.GetData(index, out change, out changed);
            return change;
        }

    }
}
