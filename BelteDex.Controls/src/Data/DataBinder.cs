using System;
using System.ComponentModel;

namespace BelteDex.Controls.Data
{
    /// <summary>
    /// Reads property values by name at run time, as SelectedValuePath and DisplayMemberPath name
    /// them.
    /// </summary>
    public static class DataBinder
    {
        /// <summary>
        /// Value of the property propName of container. An empty name gives the container itself,
        /// as an empty binding path does. A name the container lacks throws ArgumentException.
        /// </summary>
        public static object GetPropertyValue(object container, string propName)
        {
            if (container == null) throw new ArgumentNullException(nameof(container));
            if (string.IsNullOrEmpty(propName)) return container;
            PropertyDescriptor property = TypeDescriptor.GetProperties(container).Find(propName, true);
            if (property == null)
                throw new ArgumentException($"'{container.GetType().FullName}' does not contain a property with the name '{propName}'.", nameof(propName));
            return property.GetValue(container);
        }

        /// <summary>
        /// Follows a dotted path, e.g. "Address.City". A null part on the way gives null.
        /// </summary>
        public static object Eval(object container, string expression)
        {
            if (string.IsNullOrEmpty(expression)) return container;
            object value = container;
            foreach (string part in expression.Split('.'))
            {
                if (value == null) return null;
                value = GetPropertyValue(value, part.Trim());
            }
            return value;
        }
    }
}
