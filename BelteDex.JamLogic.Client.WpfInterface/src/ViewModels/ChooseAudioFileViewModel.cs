/*
 * Fills AudioFiles from the server in the background and lets the user pick one. Ok copies the
 * pick into the args and closes the window accepted; Cancel closes it without touching the args.
 */
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Picks one of the HAR audio files the server holds; the choice goes back in
    /// ChooseAudioFileArgs.AudioFile.
    /// </summary>
    public class ChooseAudioFileViewModel : ReactiveObject, IViewModel
    {
        private readonly ChooseAudioFileArgs _args;
        private string _selectedAudioFile;

        public ChooseAudioFileViewModel(ChooseAudioFileArgs args)
        {
            _args = args;
            // The previous choice is preselected even before the list arrives.
            _selectedAudioFile = args.AudioFile;
            RxHelpers.SubscribeEx(Observable.StartAsync(async () =>
            {
                // A null answer from the server is treated as an empty list; files are added after
                // ObserveOn, on JlContext.Scheduler.
                foreach (var file in await JlContext.Client.GetHarAudioFiles() ?? new string[0])
                    AudioFiles.Add(file);
            }).ObserveOn(JlContext.Scheduler));
            // Ok is enabled only while a file is selected, so Ok never writes a null AudioFile
            // back.
            Ok = ReactiveCommand.Create(() =>
            {
                _args.AudioFile = SelectedAudioFile;
                Window.Result = true;
            }, this.WhenAnyValue(t => t.SelectedAudioFile).Select(t => t != null));
            Cancel = ReactiveCommand.Create(() => { Window.Result = false; });
        }

        public IWindow Window { get; set; }

        public ObservableCollection<string> AudioFiles { get; } = new ObservableCollection<string>();

        public string SelectedAudioFile
        {
            get => _selectedAudioFile;
            set => this.RaiseAndSetIfChanged(ref _selectedAudioFile, value);
        }

        public ReactiveCommand<Unit, Unit> Ok { get; }

        public ReactiveCommand<Unit, Unit> Cancel { get; }
    }
}
