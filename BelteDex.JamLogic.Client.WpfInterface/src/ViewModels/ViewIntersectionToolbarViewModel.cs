/*
 * Exposes two fixed lists of routed commands for an intersection toolbar, both filled once in the
 * constructor and never changed by this class afterwards.
 */
using ReactiveUI;
using System.Collections.Generic;
using System.Windows.Input;
using BelteDex.JamLogic.Client.WpfInterface.Commands;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels;

public class ViewIntersectionToolbarViewModel : ReactiveObject, IUserControlViewModel
{
    public ViewIntersectionToolbarViewModel()
    {
        // Phase-plan, default-mode, schedule, bank manager and statistics commands, kept in the
        // order written.
        PtssCommands = new List<RoutedCommand>
        {
            JamLogicCommands.EditPhasePlan
            , JamLogicCommands.ActivatePhasePlan
            , JamLogicCommands.SendPhasePlan
            , JamLogicCommands.ActivateDefaultMode
            , JamLogicCommands.EditSchedule
            , JamLogicCommands.SendPtssSchedule
            , JamLogicCommands.BankManager
            , JamLogicCommands.ViewStatistics
        };

        DadCommands = new List<RoutedCommand>
        {
            JamLogicCommands.SetDadActive
            , JamLogicCommands.SetDadOff
            , JamLogicCommands.ConfigureDad
        };
    }

    public IEnumerable<RoutedCommand> PtssCommands
    {
        get;
        // Protected, so only this class or a subclass can swap in another list; consumers see just
        // an IEnumerable.
        protected set;
    }

    public IEnumerable<RoutedCommand> DadCommands
    {
        get;
        protected set;
    }
}
