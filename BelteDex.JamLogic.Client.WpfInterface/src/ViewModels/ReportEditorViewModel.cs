using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.Utilities;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The report editor: the title columns (the row keys: device, organisation, time) and the
    /// data columns of a copy of a report schema, read from the server by Load and saved back to it. A data
    /// column reads TitleColumns to link its time to a time title column.
    /// </summary>
    public class ReportEditorViewModel : ReactiveObject, IViewModel
    {
        private ReportSchema _schema;

        public ReportEditorViewModel()
        {
            Save = ReactiveCommand.CreateFromTask(OnSave);
            Cancel = ReactiveCommand.Create(() => { Window.Result = false; });
        }

        public IWindow Window { get; set; }

        public ReportSchema Schema
        {
            get => _schema;
            private set => this.RaiseAndSetIfChanged(ref _schema, value);
        }

        public ObservableCollection<ReportTitleColumnModel> TitleColumns { get; } = new ObservableCollection<ReportTitleColumnModel>();

        public ObservableCollection<ReportDataColumnModel> DataColumns { get; } = new ObservableCollection<ReportDataColumnModel>();

        public ReactiveCommand<Unit, Unit> Save { get; }

        public ReactiveCommand<Unit, Unit> Cancel { get; }

        /// <summary>
        /// Reads the schema from the server and shows its columns.
        /// </summary>
        public async Task Load(int schemaId)
        {
            await JlContext.Client.GetContainers(new List<int> { schemaId });
            Schema = ((ReportSchema)JlContext.Client.Containers.Lookup(schemaId).Value).Clone();
            foreach (var column in Schema.TitleColumns)
                TitleColumns.Add(new ReportTitleColumnModel(this, column));
            foreach (var column in Schema.DataColumns)
                DataColumns.Add(new ReportDataColumnModel(this, column));
        }

        /// <summary>
        /// A column's data source is its editor's, which a change of source type replaces, and its
        /// filters are the edited ones; then the schema is saved.
        /// </summary>
        private async Task OnSave()
        {
            foreach (var column in TitleColumns.Concat<ReportColumnModel>(DataColumns))
            {
                column.Column.Data = column.DataSource.Data;
                column.ReconstructFilters();
            }
            await JlContext.Client.SaveContainer(Schema, SaveContainerOptions.SaveContainer);
            Window.Result = true;
        }
    }
}
