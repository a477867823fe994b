/*
 * Holds a never/always/custom threshold choice and a speed range for a WPF view, raising change
 * notifications from each property setter so bindings refresh.
 */
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class ThresholdConfigViewModel : ReactiveObject
    {
        private bool _never;
        private bool _always;
        private bool _custom;
        private ControlProps _speed;

        public ThresholdConfigViewModel(bool never, bool always, bool custom, bool moreThan2Digits)
        {
            // Clears all flags so at most one ends up set; never outranks always, which outranks
            // custom, and with no flag passed all stay false.
            Never = Custom = Always = false;

            if (never)
            {
                Never = true;
            }
            else if (always)
            {
                Always = true;
            }
            else if (custom)
            {
                Custom = true;
            }

            // Speed spans 0 to 99, or 0 to 199 when moreThan2Digits is true, starting at 0.
            Speed = new ControlProps { Minimum = 0, Maximum = moreThan2Digits ? 199 : 99, Value = 0 };
        }

        public bool Never
        {
            get => _never;
            set => this.RaiseAndSetIfChanged(ref _never , value);
        }

        public bool Always
        {
            get => _always;
            set => this.RaiseAndSetIfChanged(ref _always, value);
        }

        public bool Custom
        {
            get => _custom;
            set => this.RaiseAndSetIfChanged(ref _custom, value);
        }

        public ControlProps Speed
        {
            get => _speed;
            set => this.RaiseAndSetIfChanged(ref _speed, value);
        }
    }
}
