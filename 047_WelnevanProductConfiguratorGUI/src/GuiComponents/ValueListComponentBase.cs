/*
 * Base for parameter components that offer a ValueList. The constructor hands the list to the
 * parameter reference unless the list is empty. In post-processing, ParameterComponent first
 * registers the parameter, and then the list is registered with the ProductGui. Equality needs the
 * very same list instance, and cloning swaps in the context's duplicate of the list.
 */
using System;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Utils;
using Welnevan.ProductModeling;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public class ValueListComponentBase : ParameterComponent, IEquatable<ValueListComponentBase>
    {
        private ValueList _valueList;
        public int ValueListId { get { return _valueList.Id; } }
        public ValueList GetValueList() { return _valueList; }

        public ValueListComponentBase()
        {
        }

        public ValueListComponentBase(ParameterReference parameterReference, ValueList valueList, int x, int y, int width, int height)
            : base(parameterReference.NamedIndex, x, y, width, height)
        {
            _valueList = valueList;
            if (!_valueList.IsEmpty)
                parameterReference.AssignValueList(_valueList);
        }

        protected override void OnPostProcessing(ProductGui gui)
        {
            base.OnPostProcessing(gui);
            gui.RegisterValueList(_valueList);
        }

        public bool Equals(ValueListComponentBase other)
        {
            // Because this is a reference comparison, two components whose lists have equal
            // content but are different instances are not equal.
            return ReferenceEquals(this._valueList, other._valueList)
                && base.Equals(other);
        }

        protected override GuiObject CreateClone()
        {
            return new ValueListComponentBase();
        }

        protected override void CopyDataIntoClone(GuiObject original, DuplicationContext context)
        {
            base.CopyDataIntoClone(original, context);
            var source = (ValueListComponentBase)original;
            _valueList = context.Duplicate(source.GetValueList());
        }
    }
}
