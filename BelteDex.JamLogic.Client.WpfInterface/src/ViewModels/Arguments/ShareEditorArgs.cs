/*
 * Hands the share editor the list of containers given to its constructor.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using System.Collections.Generic;
using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog ShareEditor
/// </summary>
public class ShareEditorArgs : ViewModelArgs
{
    public ShareEditorArgs(List<ContainerBase> containers)
    {
        Containers = containers;
    }

    /// <summary>
    /// The private setter fixes the list reference after construction, but the list contents can
    /// still change.
    /// </summary>
    public List<ContainerBase> Containers { get; private set; }
}
