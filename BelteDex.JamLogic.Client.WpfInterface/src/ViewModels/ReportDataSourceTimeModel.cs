/*
 * Binds a new ReportDataSourceTime as the Data of this report data source model, adding no other
 * behaviour.
 */
using ReactiveUI;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class ReportDataSourceTimeModel : ReportDataSourceModel
    {
        public ReportDataSourceTimeModel()
        {
            Data = new ReportDataSourceTime();
        }
    }
}
