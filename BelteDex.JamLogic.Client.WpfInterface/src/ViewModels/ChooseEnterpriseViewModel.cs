/*
 * Builds the offered list once, preselects an entry and hands the choice back through the args on
 * Ok. When the args carry no Message, Ok also awaits the client's switch of the selected
 * enterprise before it closes the window accepted.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Security;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Picks one of the user's organizations, less those in Except; the choice goes back in
    /// ChooseEnterpriseArgs.SelectedEnterprise. Opened with no Message (the main window's Change
    /// organization), the choice also becomes the session's organization.
    /// </summary>
    public class ChooseEnterpriseViewModel : ReactiveObject, IViewModel
    {
        private readonly ChooseEnterpriseArgs _args;
        private Enterprise _selectedEnterprise;

        public ChooseEnterpriseViewModel(ChooseEnterpriseArgs args)
        {
            _args = args;
            Enterprises = Choices(JlContext.Client.Enterprises.Items, args.Except);
            // The caller's choice wins. Otherwise the session's current enterprise is preselected
            // if it is among those offered; if not, nothing is selected and Ok stays disabled.
            _selectedEnterprise = args.SelectedEnterprise ?? Enterprises.FirstOrDefault(t => t.Id == JlContext.Client.SelectedEnterprise?.Id);
            Ok = ReactiveCommand.CreateFromTask(OnOk, this.WhenAnyValue(t => t.SelectedEnterprise).Select(t => t != null));
            Cancel = ReactiveCommand.Create(() => { Window.Result = false; });
        }

        public IWindow Window { get; set; }

        public string Message => _args.Message;

        public List<Enterprise> Enterprises { get; }

        public Enterprise SelectedEnterprise
        {
            get => _selectedEnterprise;
            set => this.RaiseAndSetIfChanged(ref _selectedEnterprise, value);
        }

        public ReactiveCommand<Unit, Unit> Ok { get; }

        public ReactiveCommand<Unit, Unit> Cancel { get; }

        /// <summary>
        /// The organizations offered, by name, without the excluded ones.
        /// </summary>
        public static List<Enterprise> Choices(IEnumerable<Enterprise> enterprises, IEnumerable<Enterprise> except)
        {
            // Exclusion is by Id, and a null except excludes nothing; for example, Ids 1, 2 and 3
            // with Id 2 in except give 1 and 3, sorted by name.
            var excluded = new HashSet<int>((except ?? Enumerable.Empty<Enterprise>()).Select(t => t.Id));
            return enterprises.Where(t => !excluded.Contains(t.Id)).OrderBy(t => t.Name).ToList();
        }

        private async Task OnOk()
        {
            _args.SelectedEnterprise = SelectedEnterprise;
            // The switch is awaited before Result is set, so if the change throws, the window is
            // not closed as accepted.
            if (_args.Message == null)
                await JlContext.Client.ChangeSelectedEnterprise(SelectedEnterprise);
            Window.Result = true;
        }
    }
}
