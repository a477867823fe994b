using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Containers;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Watches a corridor's incidents; Refresh reads the corridor again from the server.
    /// </summary>
    public class WatchCorridorViewModel : ReactiveObject, IViewModel
    {
        private CorridorDevice _corridor;

        public WatchCorridorViewModel(WatchCorridorArgs args)
        {
            Corridor = args.Corridor;
            Refresh = ReactiveCommand.CreateFromTask(async () =>
            {
                // Fetches the corridor again, then reads the fetched copy back from the client's
                // containers.
                await JlContext.Client.GetContainers(new List<int> { Corridor.Id });
                var latest = JlContext.Client.Containers.Lookup(Corridor.Id);
                // If the corridor is gone or is no longer a CorridorDevice, the previous one stays
                // shown.
                if (latest.HasValue && latest.Value is CorridorDevice corridor)
                {
                    Corridor = corridor;
                }
            });
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
        }

        public IWindow Window { get; set; }

        public CorridorDevice Corridor
        {
            get => _corridor;
            private set
            {
                // IncidentsTime and Incidents derive from Corridor, so they are raised on every
                // set. They are raised even when the same instance is set again.
                this.RaiseAndSetIfChanged(ref _corridor, value);
                this.RaisePropertyChanged(nameof(IncidentsTime));
                this.RaisePropertyChanged(nameof(Incidents));
            }
        }

        /// <summary>
        /// When the corridor's incidents were computed; null before the first computation.
        /// </summary>
        public DateTime? IncidentsTime => Corridor?.Incidents?.First;

        /// <summary>
        /// Never null: without incidents, each read returns a new empty list.
        /// </summary>
        public List<IncidentLog> Incidents => Corridor?.Incidents?.Second ?? new List<IncidentLog>();

        public ReactiveCommand<Unit, Unit> Refresh { get; }
        public ReactiveCommand<Unit, Unit> Close { get; }
    }
}
