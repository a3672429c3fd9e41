using System;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace RenviRen.Common.TypeSafeBinding
{
    /// <summary>
    /// Data bindings and property-changed names written as lambdas, so that a renamed property is
    /// caught by the compiler.
    /// </summary>
    public static class BindingHelper
    {
        /// <summary>
        /// Binds the control's property to the data source's property.
        /// </summary>
        public static Binding Bind<TControl, TData>(TControl control, Expression<Func<TControl, object>> controlProperty,
            TData dataSource, Expression<Func<TData, object>> dataProperty) where TControl : Control
        {
            return control.DataBindings.Add(MemberName(controlProperty.Body), dataSource, MemberName(dataProperty.Body));
        }

        /// <summary>
        /// The name of the property the lambda reads.
        /// </summary>
        public static string Name(Expression<Func<object>> property)
        {
            return MemberName(property.Body);
        }

        private static string MemberName(Expression body)
        {
            // A value-typed property is read through a boxing conversion.
            var unary = body as UnaryExpression;
            if (unary != null)
                body = unary.Operand;
            return ((MemberExpression)body).Member.Name;
        }
    }
}
