/*
 * Binds a new ReportDataSourceActionLog as the Data of this report data source model, adding no
 * other behaviour.
 */
using ReactiveUI;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class ReportDataSourceActionLogModel : ReportDataSourceModel
    {
        public ReportDataSourceActionLogModel()
        {
            Data = new ReportDataSourceActionLog();
        }
    }
}
