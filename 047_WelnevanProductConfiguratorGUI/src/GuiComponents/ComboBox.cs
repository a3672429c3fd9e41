/*
 * Defines a leaf GUI element that shows a parameter's value list, with the parameter reference,
 * list, position and size passed straight to the base constructor. It refuses children.
 * Duplication builds an empty ComboBox that CopyDataIntoClone fills through the base copy alone,
 * since the type adds no fields.
 */
using System;
using Welnevan.ProductModeling;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Utils;

namespace Welnevan.ProductConfigurator.GUI.GuiComponents
{
    public class ComboBox : ValueListComponentBase
    {
        
        public ComboBox()
        {
        }

        public ComboBox(ParameterReference parameterReference, ValueList list, int x, int y, int width, int height)
            : base(parameterReference, list, x, y, width, height)
        {
        }

        public override void AddChild(GuiObject child)
        {
            throw new Exception("ComboBox cannot have children.");
        }

        #region Duplication

        protected override GuiObject CreateClone()
        {
            return new ComboBox();
        }

        protected override void CopyDataIntoClone(GuiObject original, DuplicationContext context)
        {
            base.CopyDataIntoClone(original, context);
        }

        #endregion
    }
}
