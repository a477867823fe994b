using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace BelteDex.Utilities
{
    /// <summary>
    /// Shows enum values with text from a resource: the key of a value is "EnumName_ValueName"; a
    /// value without a key shows its own name. Text read back maps to the value it was made from.
    /// </summary>
    public class ResourceEnumConverter : EnumConverter
    {
        private readonly ResourceManager _resourceManager;

        public ResourceEnumConverter(Type type, ResourceManager resourceManager) : base(type)
        {
            _resourceManager = resourceManager;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && value.GetType() == EnumType)
            {
                var name = value.ToString();
                return _resourceManager.GetString(EnumType.Name + "_" + name, culture) ?? name;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                foreach (var item in Enum.GetValues(EnumType))
                {
                    if ((string)ConvertTo(context, culture, item, typeof(string)) == text)
                    {
                        return item;
                    }
                }
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
}
