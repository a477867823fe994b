/*
 * Declares Value as a nullable DateTime that binds two-way by default. Its change callback is
 * turned into a bubbling routed ValueChanged event, so handlers higher in the tree also see each
 * old and new value.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace BelteDex.Controls
{
    /// <summary>
    /// Edits one date-time. Its template (Themes/Generic.xaml) shows Value as text that the user
    /// can edit. Every change of Value raises ValueChanged with the old and the new value.
    /// </summary>
    public class DateTimePicker : Control
    {
        static DateTimePicker()
        {
            // Points the default-style lookup at this type, so that the theme style keyed by
            // DateTimePicker is applied.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DateTimePicker), new FrameworkPropertyMetadata(typeof(DateTimePicker)));
        }

        /// <summary>
        /// A null default means no date is set. Binding two-way by default means a binding on Value
        /// receives user edits without setting Mode.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(DateTime?), typeof(DateTimePicker), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));
        [Category("Common Properties"), Bindable(true)]
        public DateTime? Value { get { return (DateTime?)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(DateTimePicker));
        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Both values are boxed as object to fit the handler type, and an empty value arrives
            // as null.
            var args = new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue) { RoutedEvent = ValueChangedEvent };
            ((DateTimePicker)d).RaiseEvent(args);
        }
    }
}
