/*
 * Holds the change state of one scalar parameter value: the source that last set it and whether
 * that counts as a change since the last reset. It is the leaf of the parameter-data tree and also
 * the array-level state inside ArrayParameterData. ValueChangeTypeUtil ranks change types so
 * merges can decide which side wins.
 */
using System;
using Welnevan.RubyScripting.Typing;
using Welnevan.ProductModeling;
using Welnevan.Serialization.Attributes;

namespace Welnevan.RubyScripting.ParameterManagement
{
    internal class ElementParameterData : IParameterDataInternal, IEquatable<IParameterData>, IDuplicatable
    {
        // Der ChangedType und der Changed-Flag 
        private ValueChangeType _changeType = ValueChangeType.Locked;
        /// <summary>
        /// True after a notify with any type other than Locked or Callobject; ResetChangedFlags
        /// clears it.
        /// </summary>
        private bool _changed;

        #region IParameterData Members

        /// <summary>
        /// The index is ignored here, so every index returns the same state.
        /// </summary>
        public void GetData(ParameterIndex index, out ValueChangeType changeType, out bool changed)
        {
            changeType = _changeType;
            changed = _changed;
        }

        public bool CheckIfContainsUserGUIChange()
        {
            return _changeType == ValueChangeType.UserGUI;
        }

        public void NotifyValueChanged(ParameterIndex index, ValueChangeType changeType)
        {
            CheckIndexIsSimple(index);
            _changeType = changeType;
            // Example: DynamicDefault sets changed to true, while Callobject records the type but
            // leaves changed false.
            _changed = changeType != ValueChangeType.Locked && changeType != ValueChangeType.Callobject;
        }

        void IParameterDataInternal.NotifyAllChanged(ValueChangeType changeType)
        {
            _changeType = changeType;
            _changed = changeType != ValueChangeType.Locked && changeType != ValueChangeType.Callobject;
        }

        void IParameterDataInternal.ResetChangedFlags()
        {
            _changed = false;
        }

        #endregion

        private static void CheckIndexIsSimple(ParameterIndex index)
        {
            if (!index.IsSimple)
            {
                throw new Exception("ParameterData: index must be simple!");
            }
        }

        /// <summary>
        /// A scalar has no children, so there is nothing to grow.
        /// </summary>
        public void EnsureCapacity(object valueObject)
        {
            //noop
        }

        #region IEquatable<IParameterData> Members

        public override int GetHashCode()
        {
            // Leaves out _changed, which is fine because Equals also compares it, so equal
            // instances still hash alike.
            return GetType().GetHashCode() * 31 + _changeType.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var other = obj as IParameterData;
            if (other == null) return false;
            return Equals(other);
        }

        public bool Equals(IParameterData other)
        {
            var otherData = other as ElementParameterData;
            return otherData != null &&
                _changeType == otherData._changeType &&
                _changed == otherData._changed;
        }

        #endregion

        public override string ToString()
        {
            return String.Format("(changeType:{0} changed:{1})", _changeType, _changed);
        }

        /// <summary>
        /// Ties go to the other side: if both are rank 3 (UserGUI or UserProgrammatic), the value,
        /// change type and flag are all taken from other. If this side is Locked (4) and the other
        /// is UserGUI (3), this side keeps its own value.
        /// </summary>
        void IParameterDataInternal.ReplaceValuesOfLessOrEqualPriority(IParameterData otherData, object otherValue, ref object value)
        {
            var other = (ElementParameterData)otherData;

            if (_changeType.Priority() <= other._changeType.Priority())
            {
                value = otherValue;
                _changeType = other._changeType;
                _changed = other._changed;
            }
        }

        public object Duplicate(DuplicationContext context)
        {
            return new ElementParameterData()
            {
                _changeType = this._changeType,
                _changed = this._changed,
            };
        }

        public void Restore(TypeDescriptor effectivetype)
        {
            //noop
        }
    }

    public static class ValueChangeTypeUtil
    {
        /// <summary>
        /// UserGUI and UserProgrammatic share rank 3, so under the less-or-equal merge rule each
        /// overrides the other; any unlisted member throws.
        /// </summary>
        public static int Priority(this ValueChangeType changeType)
        {
            switch (changeType)
            {
                case ValueChangeType.StaticDefault: return 0;
                case ValueChangeType.DynamicDefault: return 1;
                case ValueChangeType.Callobject: return 2;
                case ValueChangeType.UserGUI: return 3;
                case ValueChangeType.UserProgrammatic: return 3;
                case ValueChangeType.Locked: return 4;
                default:
                    throw new Exception("Unknown changeType!");
            }
        }
    }
}
