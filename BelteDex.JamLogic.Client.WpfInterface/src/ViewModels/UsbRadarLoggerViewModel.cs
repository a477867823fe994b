using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.TaskParams;
using ReactiveUI;
using TaskDialogInterop;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Imports the .log files of a USB radar logger. Each chosen file shows as a row: the device of
    /// the file's type whose sub-address is the file's card id. The rows share the window's Add and
    /// Import: Add saves a new device for each row whose device the client does not hold, Import
    /// sends each file not yet imported to the server as the raw logs of an import task.
    /// </summary>
    public class UsbRadarLoggerViewModel : ReactiveObject, IViewModel
    {
        private readonly Dictionary<DeviceListItemRowViewModel, UsbLoggerFileDecodeObject> _files = new Dictionary<DeviceListItemRowViewModel, UsbLoggerFileDecodeObject>();

        public UsbRadarLoggerViewModel()
        {
            AddFile = ReactiveCommand.Create(() =>
            {
                if (JlContext.MessageBox.OpenFile("Log files (*.log)|*.log", out var filePath) && _files.Values.All(t => t.FilePath != filePath))
                {
                    // Only a file that decodes as a USB logger log (JLHB or STHB header) is taken.
                    var file = UsbLoggerFileDecodeObject.Decode(filePath);
                    if (file == null)
                    {
                        JlContext.MessageBox.Show($"{Path.GetFileName(filePath)}: not a USB logger log file.", LocalizationResource.Error,
                            TaskDialogCommonButtons.Close, TaskDialogIcon.Error);
                        return;
                    }

                    AddRow(file);
                }
            });
            var anyRow = this.WhenAnyValue(x => x.Rows.Count, count => count > 0);
            AddDevice = ReactiveCommand.CreateFromTask(AddDevices, anyRow);
            Import = ReactiveCommand.CreateFromTask(ImportLogs, anyRow);
            Cancel = ReactiveCommand.Create(() => Window.CloseWindow());
        }

        public IWindow Window { get; set; }

        public ObservableCollection<DeviceListItemRowViewModel> Rows { get; } = new ObservableCollection<DeviceListItemRowViewModel>();

        public ReactiveCommand<Unit, Unit> AddFile { get; }
        public ReactiveCommand<Unit, Unit> AddDevice { get; }
        public ReactiveCommand<Unit, Unit> Import { get; }
        public ReactiveCommand<Unit, Unit> Cancel { get; }

        /// <summary>
        /// The row of a decoded file, with the device the client holds for it (none when it holds
        /// none).
        /// </summary>
        public void AddRow(UsbLoggerFileDecodeObject file)
        {
            var row = new DeviceListItemRowViewModel(FindDevice(file), AddDevice, Import, file.DeviceType);
            _files[row] = file;
            Rows.Add(row);
        }

        private static IUsbRadarLoggerDevice FindDevice(UsbLoggerFileDecodeObject file)
        {
            return JlContext.Client.Containers.Items.OfType<IUsbRadarLoggerDevice>()
                .FirstOrDefault(t => ((ContainerBase)t).Type == file.DeviceType && t.SubAddress == file.CardId);
        }

        /// <summary>
        /// A new device, named and addressed by the file's card id, for each row whose device the
        /// client does not hold. Of the files' two device types only the USB radar logger is a
        /// device with a sub-address.
        /// </summary>
        private async Task AddDevices()
        {
            foreach (var row in Rows.Where(t => t.Device == null && t.DeviceType == ContainerType.UsbRadarLogger))
            {
                var file = _files[row];
                var device = FindDevice(file);
                if (device == null)
                {
                    var added = new UsbRadarLoggerDevice { Name = file.CardId, SubAddress = file.CardId };
                    added.Id = await JlContext.Client.SaveContainer(added, SaveContainerOptions.Full);
                    device = added;
                }
                row.Device = device;
            }
        }

        /// <summary>
        /// Each file not yet imported goes to the server as the raw logs of an import task, for its
        /// row's device when the client holds it.
        /// </summary>
        private async Task ImportLogs()
        {
            foreach (var row in Rows.Where(t => !t.IsImported))
            {
                await JlContext.Client.LaunchTask(new ImportUsbRadarLogsTaskParam
                {
                    DeviceId = (row.Device as ContainerBase)?.Id ?? 0,
                    RawLogs = File.ReadAllBytes(_files[row].FilePath)
                });
                row.IsImported = true;
            }
        }
    }
}
