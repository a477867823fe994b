using System.IO;
using System.Reactive;
using System.Text;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.Utilities;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Writes the setup of a USB radar logger to its memory stick: the header its log files carry
    /// ("JLHB", version, type, card id, speed unit, stamp period, sensitivity, big-endian).
    /// </summary>
    public class UsbRadarLoggerSetupViewModel : ReactiveObject, IViewModel
    {
        /// <summary>
        /// Written at the root of the folder the user picks.
        /// </summary>
        public const string SetupFileName = "SETUP.LOG";
        private ushort _cardId;
        private ushort _speedUnit;
        /// <summary>
        /// The stamp period starts at 1; the other fields start at 0.
        /// </summary>
        private ushort _stampPeriod = 1;
        private ushort _sensitivity;

        public UsbRadarLoggerSetupViewModel()
        {
            Save = ReactiveCommand.Create(() =>
            {
                // Cancelling the folder dialog writes nothing and leaves Result unset.
                if (!JlContext.MessageBox.OpenFolder(LocalizationResource.ExportToUsbMemoryStick, out var folder))
                {
                    return;
                }
                // An exception from writing the file propagates out of Save before Result is set.
                WriteSetup(Path.Combine(folder, SetupFileName));
                Window.Result = true;
            });
            Cancel = ReactiveCommand.Create(() => Window.CloseWindow());
        }

        public IWindow Window { get; set; }

        public ushort CardId
        {
            get => _cardId;
            set => this.RaiseAndSetIfChanged(ref _cardId, value);
        }

        public ushort SpeedUnit
        {
            get => _speedUnit;
            set => this.RaiseAndSetIfChanged(ref _speedUnit, value);
        }

        public ushort StampPeriod
        {
            get => _stampPeriod;
            set => this.RaiseAndSetIfChanged(ref _stampPeriod, value);
        }

        public ushort Sensitivity
        {
            get => _sensitivity;
            set => this.RaiseAndSetIfChanged(ref _sensitivity, value);
        }

        public ReactiveCommand<Unit, Unit> Save { get; }
        public ReactiveCommand<Unit, Unit> Cancel { get; }

        public void WriteSetup(string filePath)
        {
            // File.Create replaces an existing file. The header is 16 bytes: 4 ASCII bytes, then
            // six 2-byte values (4 + 6 × 2).
            using var writer = new BinaryWriter(File.Create(filePath));
            writer.Write(Encoding.ASCII.GetBytes("JLHB"));
            // Format version, always 1.
            writer.WriteUInt16BigEndian(1);
            writer.WriteUInt16BigEndian((ushort)UsbLoggerLogType.Houston);
            writer.WriteUInt16BigEndian(CardId);
            writer.WriteUInt16BigEndian(SpeedUnit);
            writer.WriteUInt16BigEndian(StampPeriod);
            writer.WriteUInt16BigEndian(Sensitivity);
        }
    }
}
