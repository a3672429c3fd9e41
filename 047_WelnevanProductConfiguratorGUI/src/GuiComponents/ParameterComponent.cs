/*
 * Base for screen components tied to a named parameter. The constructor stores the parameter index
 * and its reference string. During the GUI's post-processing pass, the component registers that
 * index with the ProductGui and keeps the returned text as ParameterValue. Cloning duplicates the
 * index through the DuplicationContext and copies the value and reference string as they stand.
 */
using System;
using Welnevan.ProductModeling;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Utils;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public abstract class ParameterComponent : ScreenComponent, IEquatable<ParameterComponent>
    {
        internal NamedParameterIndex ParameterIndex { get; private set; }
        public string ParameterValue { get; private set; }
        public string ParamRefString { get; private set; }

        public ParameterComponent()
        {
        }

        public ParameterComponent(NamedParameterIndex parameterIndex, int x, int y, int width, int height)
            : base(x, y, width, height)
        {
            ParameterIndex = parameterIndex;
            ParamRefString = ParameterIndex.GetParamRefString();
        }

        protected override void OnPostProcessing(ProductGui gui)
        {
            // Until PostProcess reaches this node, ParameterValue stays null for a newly
            // constructed component.
            ParameterValue = gui.RegisterReferencedParameter(ParameterIndex);
        }

        protected override void CopyDataIntoClone(GuiObject original, DuplicationContext context)
        {
            base.CopyDataIntoClone(original, context);
            var source = (ParameterComponent)original;
            this.ParameterIndex = context.Duplicate(source.ParameterIndex);
            this.ParameterValue = source.ParameterValue;
            this.ParamRefString = source.ParamRefString;
        }

        public bool Equals(ParameterComponent other)
        {
            // base.Equals here resolves to ScreenComponent's overload, so position and size must
            // also match.
            return ParameterIndex.Equals(other.ParameterIndex)
                && ParameterValue == other.ParameterValue
                && base.Equals(other);
        }
    }
}
