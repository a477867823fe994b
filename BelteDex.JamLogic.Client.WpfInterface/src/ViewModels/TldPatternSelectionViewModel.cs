/*
 * Offers every pattern except Undefined for selection; Select is enabled only once a real pattern
 * is chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model.Constants;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Picks an intersection pattern; the caller reads SelectedPattern from the window's data
    /// context when Result is true.
    /// </summary>
    public class TldPatternSelectionViewModel : ReactiveObject, IViewModel
    {
        private Pattern _selectedPattern;

        public TldPatternSelectionViewModel()
        {
            // Re-evaluated on every change of SelectedPattern, so setting the choice back to
            // Undefined disables Select again.
            var canSelect = this.WhenAnyValue(x => x.SelectedPattern, p => p != Pattern.Undefined);
            Select = ReactiveCommand.Create(() => { Window.Result = true; }, canSelect);
            Cancel = ReactiveCommand.Create(() => Window.CloseWindow());
        }

        public IWindow Window { get; set; }

        /// <summary>
        /// Built once per instance from the enum, with Undefined left out so it cannot be picked
        /// from the list.
        /// </summary>
        public IEnumerable<Pattern> Patterns { get; } = Enum.GetValues<Pattern>().Where(p => p != Pattern.Undefined).ToList();

        public Pattern SelectedPattern
        {
            get => _selectedPattern;
            set => this.RaiseAndSetIfChanged(ref _selectedPattern, value);
        }

        public ReactiveCommand<Unit, Unit> Select { get; }
        public ReactiveCommand<Unit, Unit> Cancel { get; }
    }
}
