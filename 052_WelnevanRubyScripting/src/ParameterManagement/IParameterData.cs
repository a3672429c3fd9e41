/*
 * Declares the public contract of parameter value data, which reads the change type and changed
 * flag at an index and checks for user GUI changes. It also declares an internal extension for
 * resetting flags, raising change notifications, sizing storage for a value, replacing values by
 * priority and restoring for a type.
 */
using Welnevan.ProductModeling;
using Welnevan.RubyScripting.Typing;
using System;

namespace Welnevan.RubyScripting.ParameterManagement
{
    internal interface IParameterDataInternal : IParameterData
    {
        void ResetChangedFlags();
        void NotifyValueChanged(ParameterIndex index, ValueChangeType changeType);
        void EnsureCapacity(object valueObject);
        void NotifyAllChanged(ValueChangeType changeType);
        /// <summary>
        /// The value is passed by reference, so an implementer can replace it in place.
        /// </summary>
        void ReplaceValuesOfLessOrEqualPriority(IParameterData otherData, object otherValue, ref object value);
        void Restore(TypeDescriptor effectivetype);
    }

    public interface IParameterData : IEquatable<IParameterData>, IDuplicatable
    {
        void GetData(ParameterIndex index, out ValueChangeType changeType, out bool changed);
        bool CheckIfContainsUserGUIChange();
    }
}
