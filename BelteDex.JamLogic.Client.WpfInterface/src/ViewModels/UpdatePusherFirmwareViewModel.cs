/*
 * Lets the user choose a firmware from the offered list. The choice reaches the caller only
 * through the args object, which Ok updates and Cancel leaves as it was.
 */
using System.Collections.Generic;
using System.Reactive;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Picks one of the offered firmwares; Ok writes it back to the Args' SelectedFirmware.
    /// </summary>
    public class UpdatePusherFirmwareViewModel : ReactiveObject, IViewModel
    {
        private string _selectedFirmware;

        public UpdatePusherFirmwareViewModel(UpdatePusherFirmwareArgs args)
        {
            // A null list from the args becomes an empty one, so the view always has a list to
            // bind.
            AvailableFirmwares = args.AvailableFirmwares ?? new List<string>();
            // The preselected value is taken as it is, even when it is not in AvailableFirmwares.
            SelectedFirmware = args.SelectedFirmware;
            // Ok stays disabled while the choice is null or empty.
            var canOk = this.WhenAnyValue(x => x.SelectedFirmware, f => !string.IsNullOrEmpty(f));
            Ok = ReactiveCommand.Create(() =>
            {
                args.SelectedFirmware = SelectedFirmware;
                Window.Result = true;
            }, canOk);
            Cancel = ReactiveCommand.Create(() => Window.CloseWindow());
        }

        public IWindow Window { get; set; }

        public List<string> AvailableFirmwares { get; }

        public string SelectedFirmware
        {
            get => _selectedFirmware;
            set => this.RaiseAndSetIfChanged(ref _selectedFirmware, value);
        }

        public ReactiveCommand<Unit, Unit> Ok { get; }
        public ReactiveCommand<Unit, Unit> Cancel { get; }
    }
}
