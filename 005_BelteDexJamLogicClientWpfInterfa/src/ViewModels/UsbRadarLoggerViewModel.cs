using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reactive;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model.TaskParams;
using ReactiveUI;
using TaskDialogInterop;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Imports the .log files of a USB radar logger: each chosen file is sent to the server as the
    /// raw logs of an import task.
    /// </summary>
    public class UsbRadarLoggerViewModel : ReactiveObject, IViewModel
    {
        public UsbRadarLoggerViewModel()
        {
            AddFile = ReactiveCommand.Create(() =>
            {
                if (JlContext.MessageBox.OpenFile("Log files (*.log)|*.log", out var filePath) && !Files.Contains(filePath))
                {
                    // Only a file that decodes as a USB logger log (JLHB or STHB header) is taken.
                    if (UsbLoggerFileDecodeObject.Decode(filePath) == null)
                    {
                        JlContext.MessageBox.Show($"{Path.GetFileName(filePath)}: not a USB logger log file.", LocalizationResource.Error,
                            TaskDialogCommonButtons.Close, TaskDialogIcon.Error);
                        return;
                    }

                    Files.Add(filePath);
                }
            });
            var canImport = this.WhenAnyValue(x => x.Files.Count, count => count > 0);
            Import = ReactiveCommand.CreateFromTask(async () =>
            {
                foreach (var file in Files.ToList())
                {
                    await JlContext.Client.LaunchTask(new ImportUsbRadarLogsTaskParam { RawLogs = File.ReadAllBytes(file) });
                    Files.Remove(file);
                }
                Window.Result = true;
            }, canImport);
            Cancel = ReactiveCommand.Create(() => Window.CloseWindow());
        }

        public IWindow Window { get; set; }

        public ObservableCollection<string> Files { get; } = new ObservableCollection<string>();

        public ReactiveCommand<Unit, Unit> AddFile { get; }
        public ReactiveCommand<Unit, Unit> Import { get; }
        public ReactiveCommand<Unit, Unit> Cancel { get; }
    }
}
