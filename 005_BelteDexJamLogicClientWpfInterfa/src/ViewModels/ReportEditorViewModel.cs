using System.Collections.ObjectModel;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The report editor: the title columns (the row keys: device, organisation, time) and the
    /// data columns of a report schema. A data column reads TitleColumns to link its time to a
    /// time title column.
    /// </summary>
    public class ReportEditorViewModel : ReactiveObject, IViewModel
    {
        public IWindow Window { get; set; }

        public ObservableCollection<ReportTitleColumnModel> TitleColumns { get; } = new ObservableCollection<ReportTitleColumnModel>();
    }
}
