using System;
using System.Reactive;
using System.Reactive.Linq;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Shows the update the application found and its download progress; Restart applies it once
    /// the download is complete.
    /// </summary>
    public class UpdateViewModel : ReactiveObject, IViewModel, IDisposable
    {
        private readonly IDisposable _progressSubscription;
        private int _progress;

        public UpdateViewModel()
        {
            var updateInfo = JlContext.Application.UpdateInfo;
            // A null at any step (no update info, release or version) leaves NewVersion null.
            NewVersion = updateInfo?.TargetFullRelease?.Version?.ToString();
            // Progress is set on JlContext.Scheduler because its change notification feeds the
            // view.
            _progressSubscription = JlContext.Application.UpdateProgress
                .ObserveOn(JlContext.Scheduler)
                .Subscribe(p => Progress = p);
            // updateInfo is captured once here, so an update found after the window opened is
            // never applied. Restart needs both 100 percent and an update.
            var canRestart = this.WhenAnyValue(x => x.Progress, p => p >= 100 && updateInfo != null);
            Restart = ReactiveCommand.Create(() => JlContext.Application.UpdateManager.ApplyUpdatesAndRestart(updateInfo), canRestart);
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
        }

        public IWindow Window { get; set; }

        /// <summary>
        /// Null when no update was found.
        /// </summary>
        public string NewVersion { get; }

        public int Progress
        {
            get => _progress;
            set => this.RaiseAndSetIfChanged(ref _progress, value);
        }

        public ReactiveCommand<Unit, Unit> Restart { get; }
        public ReactiveCommand<Unit, Unit> Close { get; }

        public void Dispose()
        {
            // Without this, the progress subscription outlives the window.
            _progressSubscription.Dispose();
        }
    }
}
