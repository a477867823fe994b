/*
 * Unlike the other argument classes, this one does not derive from ViewModelArgs. It carries a
 * device, a folder, an optional server action type, and pairs of a string and a Guid.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using System;
using System.Collections.Generic;
using Model.Constants;
using Model.Containers;

public class ScheduleEditorArgs
{
    public Device Device { get; set; }
    public int Folder { get; set; }
    public ServerActionScheduleType? ServerActionType { get; set; }
    public List<Tuple<string, Guid>> SwzWizardProgramSets { get; set; }
}
