namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using System.Collections.ObjectModel;
using Infrastructure;
using static SwzDesignViewModel;

/// <summary>
/// Parameter object for dialog SwzDesignPrograms
/// </summary>
public class SwzDesignProgramsArgs : ViewModelArgs
{
    /// <summary>
    /// Observable collection, so changes to the program sets reach bound views.
    /// </summary>
    public ObservableCollection<ProgramSetViewModel> ProgramSets { get; set; }
}
