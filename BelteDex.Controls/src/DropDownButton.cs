/*
 * A toggle button that opens its DropDown context menu below itself when clicked. Its checked
 * state is bound to the menu's IsOpen, so the button appears pressed while the menu is open.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace BelteDex.Controls
{
    public class DropDownButton : ToggleButton
    {
        public static readonly DependencyProperty DropDownProperty;

        static DropDownButton()
        {
            DropDownButton.DropDownProperty = DependencyProperty.Register("DropDown", typeof(ContextMenu), typeof(DropDownButton), new UIPropertyMetadata(null));
            // Keeps the ToggleButton default style key, so the button uses the standard toggle
            // button look.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DropDownButton), new FrameworkPropertyMetadata(typeof(ToggleButton)));
        }

        public DropDownButton()
        {
            // The path runs through DropDown, so IsChecked follows whichever menu is assigned,
            // including one set after construction.
            var b = new Binding("DropDown.IsOpen");
            b.Source = this;
            this.SetBinding(ToggleButton.IsCheckedProperty, b);
        }

        public ContextMenu DropDown
        {
            get { return (ContextMenu)GetValue(DropDownProperty); }
            set { SetValue(DropDownProperty, value); }
        }

        protected override void OnClick()
        {
            // base.OnClick is never called, so the button does not toggle itself or raise Click;
            // with no menu set, a click does nothing.
            if (DropDown != null)
            {
                DropDown.PlacementTarget = this;
                DropDown.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                DropDown.IsOpen = true;
            }
        }
    }
}
