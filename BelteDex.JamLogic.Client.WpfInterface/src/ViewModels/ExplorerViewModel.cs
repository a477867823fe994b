using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using DynamicData.Kernel;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Opens a container of ExplorerArgs.VisibleType among those the client holds. It browses the
    /// folders from ExplorerArgs.Folder (the roots when the client holds no such folder): a folder
    /// shows its sub-folders and its containers of that type, the roots their folders only, as a
    /// caller needs the folder of the container chosen; with FilterPhasePlan only the phase
    /// plans of PtssPattern and DrivingSide. OK hands the chosen container back in SelectedFile and
    /// the folder shown in SelectedFolder.
    /// </summary>
    public class ExplorerViewModel : ReactiveObject, IViewModel
    {
        private readonly ExplorerArgs _args;
        private Folder _currentFolder;
        private ContainerBase _selected;

        public ExplorerViewModel(ExplorerArgs args)
        {
            _args = args;
            Up = ReactiveCommand.Create(() => Browse(Lookup(CurrentFolder.Parent) as Folder), this.WhenAnyValue(t => t.CurrentFolder).Select(t => t != null));
            Open = ReactiveCommand.Create(() =>
            {
                if (Selected is Folder folder)
                    Browse(folder);
                else
                    Accept();
            }, this.WhenAnyValue(t => t.Selected).Select(t => t != null));
            Ok = ReactiveCommand.Create(Accept, this.WhenAnyValue(t => t.Selected).Select(t => t != null && t is not Folder));
            Cancel = ReactiveCommand.Create(() => { Window.Result = false; });
            Browse(Lookup(args.Folder) as Folder);
        }

        public IWindow Window { get; set; }

        /// <summary>
        /// The folder shown; null for the roots.
        /// </summary>
        public Folder CurrentFolder
        {
            get => _currentFolder;
            private set => this.RaiseAndSetIfChanged(ref _currentFolder, value);
        }

        /// <summary>
        /// The folder's sub-folders, then its containers of the visible type, each by name.
        /// </summary>
        public ObservableCollection<ContainerBase> Items { get; } = new ObservableCollection<ContainerBase>();

        public ContainerBase Selected
        {
            get => _selected;
            set => this.RaiseAndSetIfChanged(ref _selected, value);
        }

        public ReactiveCommand<Unit, Unit> Up { get; }

        /// <summary>
        /// Shows the selected folder, or takes the selected container as OK does.
        /// </summary>
        public ReactiveCommand<Unit, Unit> Open { get; }

        public ReactiveCommand<Unit, Unit> Ok { get; }

        public ReactiveCommand<Unit, Unit> Cancel { get; }

        private void Browse(Folder folder)
        {
            CurrentFolder = folder;
            Selected = null;
            Items.Clear();
            foreach (var item in JlContext.Client.Containers.Items.Where(t => t.Parent == (folder?.Id ?? 0) && (t is Folder || folder != null && Shows(t)))
                         .OrderBy(t => t is Folder ? 0 : 1).ThenBy(t => t.Name))
                Items.Add(item);
        }

        private bool Shows(ContainerBase container)
        {
            if ((container.Type & _args.VisibleType) == 0)
                return false;
            return !_args.FilterPhasePlan || container switch
            {
                TrafficLightPhasePlan plan => plan.Pattern == _args.PtssPattern && plan.DrivingSide == _args.DrivingSide,
                TldPhasePlan plan => plan.Pattern == _args.PtssPattern && plan.DrivingSide == _args.DrivingSide,
                _ => true
            };
        }

        private void Accept()
        {
            _args.SelectedFile = Selected;
            _args.SelectedFolder = CurrentFolder;
            Window.Result = true;
        }

        private static ContainerBase Lookup(int id)
        {
            return JlContext.Client.Containers.Lookup(id).ValueOrDefault();
        }
    }
}
