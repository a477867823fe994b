/*
 * Generic picker parameters over plain objects: the item list, the selected items, a filter
 * predicate, and a search predicate that takes an item and a search string.
 */
using System;
using System.Collections.Generic;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

/// <summary>
/// Parameter object for dialog PickerViewModel
/// </summary>
public class PickerArgs : ViewModelArgs
{
    public PickerArgs()
    {
    }

    public List<object> Items { get; set; }

    public List<object> SelectedItems { get; set; }

    public Func<object, bool> Criterion { get; set; }

    public Func<object, string, bool> SearchCriterion { get; set; }
}
