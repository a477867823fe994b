using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BelteDex.Controls
{
    /// <summary>
    /// One row of a property grid: Header is the name, Content the value. A row with child
    /// properties can be expanded; its children are generated the first time it is expanded and
    /// again after Source changes. A plain row makes one child per public property of Source.
    /// Definitions holds row templates: a template matches a property by PropertyName, or by
    /// PropertyType when it has no name; a matching template that is not visible hides the
    /// property, and its ContentConverter converts the shown value.
    /// </summary>
    public class PropertyGridItem : HeaderedContentControl
    {
        static PropertyGridItem()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyGridItem), new FrameworkPropertyMetadata(typeof(PropertyGridItem)));
        }

        public PropertyGridItem()
        {
            Definitions = new PropertyGridItemCollection();
        }

        /// <summary>
        /// The object this row stands for; child rows are generated from it.
        /// </summary>
        public object Source
        {
            get { return GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(object), typeof(PropertyGridItem), new UIPropertyMetadata(null, OnSourceChanged));

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PropertyGridItem)d).ResetProperties();
        }

        public IValueConverter ContentConverter
        {
            get { return (IValueConverter)GetValue(ContentConverterProperty); }
            set { SetValue(ContentConverterProperty, value); }
        }

        public static readonly DependencyProperty ContentConverterProperty =
            DependencyProperty.Register("ContentConverter", typeof(IValueConverter), typeof(PropertyGridItem), new UIPropertyMetadata(null));

        public object ContentConverterParameter
        {
            get { return GetValue(ContentConverterParameterProperty); }
            set { SetValue(ContentConverterParameterProperty, value); }
        }

        public static readonly DependencyProperty ContentConverterParameterProperty =
            DependencyProperty.Register("ContentConverterParameter", typeof(object), typeof(PropertyGridItem), new UIPropertyMetadata(null));

        /// <summary>
        /// Tooltip of the value part of the row.
        /// </summary>
        public object ContentToolTip
        {
            get { return GetValue(ContentToolTipProperty); }
            set { SetValue(ContentToolTipProperty, value); }
        }

        public static readonly DependencyProperty ContentToolTipProperty =
            DependencyProperty.Register("ContentToolTip", typeof(object), typeof(PropertyGridItem), new UIPropertyMetadata(null));

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(PropertyGridItem), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsExpandedChanged));

        private static void OnIsExpandedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PropertyGridItem)d).EnsureProperties();
        }

        /// <summary>
        /// Whether the row can be expanded into child rows.
        /// </summary>
        public bool HasChildProperties
        {
            get { return (bool)GetValue(HasChildPropertiesProperty); }
            set { SetValue(HasChildPropertiesProperty, value); }
        }

        public static readonly DependencyProperty HasChildPropertiesProperty =
            DependencyProperty.Register("HasChildProperties", typeof(bool), typeof(PropertyGridItem), new UIPropertyMetadata(false, OnIsExpandedChanged));

        /// <summary>
        /// False shows only the header.
        /// </summary>
        public bool ShowContent
        {
            get { return (bool)GetValue(ShowContentProperty); }
            set { SetValue(ShowContentProperty, value); }
        }

        public static readonly DependencyProperty ShowContentProperty =
            DependencyProperty.Register("ShowContent", typeof(bool), typeof(PropertyGridItem), new UIPropertyMetadata(true));

        /// <summary>
        /// The child rows; null until the row is first expanded.
        /// </summary>
        public PropertyGridItemCollection Properties
        {
            get { return (PropertyGridItemCollection)GetValue(PropertiesProperty); }
            private set { SetValue(PropertiesPropertyKey, value); }
        }

        private static readonly DependencyPropertyKey PropertiesPropertyKey =
            DependencyProperty.RegisterReadOnly("Properties", typeof(PropertyGridItemCollection), typeof(PropertyGridItem), new UIPropertyMetadata(null));

        public static readonly DependencyProperty PropertiesProperty = PropertiesPropertyKey.DependencyProperty;

        /// <summary>
        /// Depth in the grid; top rows are 0.
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// Name of the property this row shows; in a template, the name it matches ("*" wildcards
        /// are allowed in NameValuePropertyGridItem).
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// Type of the property this row shows; in a template without a name, the type it matches.
        /// </summary>
        public Type PropertyType { get; set; }

        public PropertyGridItemCollection Definitions { get; set; }

        /// <summary>
        /// The row whose Definitions this row's children are matched against; null means this
        /// row's own.
        /// </summary>
        public PropertyGridItem ParentDefinitionsContainer { get; set; }

        protected void ResetProperties()
        {
            Properties = null;
            EnsureProperties();
        }

        private void EnsureProperties()
        {
            if (IsExpanded && HasChildProperties && Properties == null)
                Properties = GenerateProperties();
        }

        protected virtual PropertyGridItemCollection GenerateProperties()
        {
            PropertyGridItemCollection properties = new PropertyGridItemCollection();
            if (Source == null) return properties;
            PropertyGridItemCollection definitions = (ParentDefinitionsContainer ?? this).Definitions;
            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(Source))
            {
                PropertyGridItem define = definitions.FirstOrDefault(T => T.PropertyName == descriptor.Name)
                    ?? definitions.FirstOrDefault(T => string.IsNullOrEmpty(T.PropertyName) && T.PropertyType == descriptor.PropertyType);
                if (define != null && define.Visibility != Visibility.Visible) continue;
                PropertyGridItem property = new PropertyGridItem
                {
                    PropertyName = descriptor.Name,
                    PropertyType = descriptor.PropertyType,
                    Header = descriptor.DisplayName,
                    ParentDefinitionsContainer = ParentDefinitionsContainer ?? this,
                    Level = Level + 1,
                    DataContext = Source,
                    // Values that are objects of their own can be expanded in turn.
                    HasChildProperties = !descriptor.PropertyType.IsValueType && descriptor.PropertyType != typeof(string)
                };
                property.SetBinding(SourceProperty, new Binding(descriptor.Name) { Mode = BindingMode.OneWay });
                Binding content = new Binding(descriptor.Name) { Mode = BindingMode.OneWay };
                if (define != null)
                {
                    content.Converter = define.ContentConverter;
                    content.ConverterParameter = define.ContentConverterParameter;
                }
                property.SetBinding(ContentProperty, content);
                properties.Add(property);
            }
            return properties;
        }
    }
}
