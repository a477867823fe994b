/*
 * Carries a view name, an EditLabelsMode and four string lists of labels. No list is created here,
 * so each starts null until a caller assigns it.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using System.Collections.Generic;
using Infrastructure;

public class EditLabelsArgs : ViewModelArgs
{
    public string ViewName { get; set; }
    public EditLabelsMode Mode { get; set; }

    public List<string> LabelLists { get; set; }

    public List<string> DeletedLabels { get; set; }

    public List<string> DeviceLabels { get; set; }

    public List<string> NewLabels { get; set; }
}
