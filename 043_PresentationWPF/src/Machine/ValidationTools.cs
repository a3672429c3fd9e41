namespace Presentation.WPF.Machine
{
    using System.Reflection;
    using System.Windows.Data;

    /// <summary>
    /// Lets rules that run with ValidationStep set to read a binding expression still see the plain
    /// source value.
    /// </summary>
    public static class ValidationTools
    {
        /// <summary>
        /// Call this method in the <see cref="System.Windows.Controls.ValidationRule"/>derived classes 
        /// to get the actual instead of the binding expression.
        /// It uses reflection to retrieve the property. Usage:
        /// string enteredValue = ValidationTools.GetBoundValue(value) as string;
        /// </summary>
        /// <param name="value">if not a binding, return the value.</param>
        public static object GetBoundValue(object value)
        {
            var expression = value as BindingExpression;

            if (expression != null)
            {
                // ResolvedSourcePropertyName and ResolvedSource are read by name through
                // reflection; if either is missing, the chained GetValue call throws.
                var propertyName = expression.GetType().GetProperty("ResolvedSourcePropertyName",
                BindingFlags.Public |
                BindingFlags.Instance |
                BindingFlags.DeclaredOnly)
                .GetValue(expression, null).ToString();

                var source = expression.GetType().GetProperty("ResolvedSource",
                BindingFlags.Public |
                BindingFlags.Instance |
                BindingFlags.DeclaredOnly)
                .GetValue(expression, null);

                var propertyValue = GetPropertyValue(source, propertyName);
                return propertyValue;
            }

            return value;
        }

        /// <summary>
        /// Gets the property value via reflection. Supports sub-properties 
        /// such as Employee.Name, Customer.Address.City etc.
        /// </summary>
        public static object GetPropertyValue(object obj, string propertyName)
        {
            // Walks a dotted path one segment at a time; for "Customer.Address.City" each value
            // found becomes the object for the next segment.
            foreach (string part in propertyName.Split('.'))
            {
                // A null anywhere along the path, or an unknown property name, gives null rather
                // than an exception.
                if (obj == null) { return null; }

                System.Type type = obj.GetType();
                PropertyInfo info = type.GetProperty(part);
                if (info == null) { return null; }

                obj = info.GetValue(obj, null);
            }
            return obj;
        }
    }
}
