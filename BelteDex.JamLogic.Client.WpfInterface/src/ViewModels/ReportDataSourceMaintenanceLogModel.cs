/*
 * Binds a new ReportDataSourceMaintenanceLog as the Data of this report data source model, adding
 * no other behaviour.
 */
using ReactiveUI;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class ReportDataSourceMaintenanceLogModel : ReportDataSourceModel
    {
        public ReportDataSourceMaintenanceLogModel()
        {
            Data = new ReportDataSourceMaintenanceLog();
        }
    }
}
