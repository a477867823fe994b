/*
 * Binds a new ReportDataSourceFormula as the Data of this report data source model, adding no
 * other behaviour.
 */
using ReactiveUI;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class ReportDataSourceFormulaModel : ReportDataSourceModel
    {
        public ReportDataSourceFormulaModel()
        {
            Data = new ReportDataSourceFormula();
        }
    }
}
