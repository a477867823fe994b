/*
 * Publishes the current UTC time as a change-notifying property, refreshed by a dispatcher timer
 * every ten seconds.
 */
using System;
using System.Windows.Threading;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class TimerViewModel : ReactiveObject
    {
        readonly DispatcherTimer _timer = new();
        private DateTime _currentTime;

        public TimerViewModel()
        {
            _timer.Interval = TimeSpan.FromSeconds(10);
            // The tick handler runs on the dispatcher thread that created the timer.
            _timer.Tick += delegate(object sender, EventArgs args)
            {
                CurrentTime = DateTime.UtcNow;
            };
            _timer.Start();
            // Set immediately because the first tick arrives only after a full interval.
            CurrentTime = DateTime.UtcNow;
        }

        public DateTime CurrentTime
        {
            get => _currentTime;
            set => this.RaiseAndSetIfChanged(ref _currentTime, value);
        }
    }
}
