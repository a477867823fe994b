/*
 * Holds bindable display settings for one control: visibility, a numeric range, enabled state,
 * text and a current value. Each property stores into its own field and raises a change
 * notification through ReactiveUI when the new value differs.
 */
using ReactiveUI;
using System.Windows;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class ControlProps : ReactiveObject
    {
        Visibility _visible;
        /// <summary>
        /// Defaults are assigned through the setters, so every field starts filled, and Text starts
        /// empty rather than null.
        /// </summary>
        public ControlProps()
        {
            //These are all defaults
            Visible = Visibility.Visible;
            Minimum = 1;
            Maximum = 255;
            Enable = true;
            Text = "";
            Value = 0;
        }
        public Visibility Visible 
        { 
            get { return _visible; }
            // RaiseAndSetIfChanged compares, stores and notifies; assigning an equal value raises
            // no notification.
            set { this.RaiseAndSetIfChanged(ref _visible, value); }
        }
        int _minimum;
        public int Minimum
        {
            get { return _minimum; }
            // No setter checks Minimum against Maximum or limits Value to that range.
            set { this.RaiseAndSetIfChanged(ref _minimum, value); }
        }
        int _maximum;
        public int Maximum
        {
            get { return _maximum; }
            set { this.RaiseAndSetIfChanged(ref _maximum, value); }
        }
        bool _enable;
        public bool Enable
        {
            get { return _enable; }
            set { this.RaiseAndSetIfChanged(ref _enable, value); }
        }
        string _text;
        public string Text
        {
            get { return _text; }
            set { this.RaiseAndSetIfChanged(ref _text, value); }
        }
        int _value;
        public int Value
        {
            get { return _value; }
            set { this.RaiseAndSetIfChanged(ref _value, value); }
        }
    }
}
