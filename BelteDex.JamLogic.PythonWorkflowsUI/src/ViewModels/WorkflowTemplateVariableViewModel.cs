/*
 * Holds one workflow template variable as a view model with change-notifying properties and
 * attribute-driven validation. Name, Constant and Values are checked by methods named in their
 * attributes. These checks depend on the Type string and, for names and values, on whether
 * VariablesDictionary is set. Changes inside the Values collection are turned into property-change
 * notifications so that its validation re-runs.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using DynamicData.Binding;
using ReactiveUI;

namespace BelteDex.JamLogic.PythonWorkflowsUI.ViewModels;

public class WorkflowTemplateVariableViewModel : ReactiveValidatedObject
{
    private int _id;
    private SimulatedWorkflowVariable? _currentValue;
    /// <summary>
    /// The subscription is attached to the collection present at construction.
    /// </summary>
    public WorkflowTemplateVariableViewModel() =>
        //Add Values Property Changed Support
        Values.ObserveCollectionChanges()
            .SubscribeEx(_ =>
                {
                    // Assigning the same instance directly would be ignored as unchanged; going
                    // through null makes RaiseAndSetIfChanged report two changes, so listeners and
                    // the AreValuesValid check see the update.
                    var backup = Values;
                    Values = null!;
                    Values = backup;
                }
            );

    public int Id
    {
        get => _id;
        set => this.RaiseAndSetIfChanged(ref _id, value);
    }

    private string _name = string.Empty;

    [Required(AllowEmptyStrings = false)]
    [ValidatesViaMethod(Name = nameof(IsVariableNameUnique))]
    public string Name
    {
        get => _name;
        set => this.RaiseAndSetIfChanged(ref _name, value);
    }

    private string _constant = string.Empty;

    [ValidatesViaMethod(Name = nameof(IsConstantValid), AllowBlanks = true, AllowNull = true)]
    public string Constant
    {
        get => _constant;
        set => this.RaiseAndSetIfChanged(ref _constant, value);
    }

    private string _type = string.Empty;

    [Required(AllowEmptyStrings = false)]
    public string Type
    {
        get => _type;
        set => this.RaiseAndSetIfChanged(ref _type, value);
    }

    private string _description = string.Empty;
    public string Description
    {
        get => _description;
        set => this.RaiseAndSetIfChanged(ref _description, value);
    }

    private ObservableCollectionExtended<SimulatedWorkflowVariable> _values = new();

    [ValidatesViaMethod(Name = nameof(AreValuesValid))]
    public ObservableCollectionExtended<SimulatedWorkflowVariable> Values
    {
        get => _values;
        set => this.RaiseAndSetIfChanged(ref _values, value);
    }

    public SimulatedWorkflowVariable? CurrentValue
    {
        get => _currentValue;
        set => this.RaiseAndSetIfChanged(ref _currentValue, value);
    }

    public IEnumerable<WorkflowTemplateVariableViewModel>? VariablesDictionary { get; set; }
    public IEnumerable<int>? Lanes { get; set; }

    /// <summary>
    /// Int32 and Double parse with the invariant culture, so "1.5" passes for Double and "1,5"
    /// fails. Boolean accepts "true" or "False" in any case, HarAudio needs any non-empty text, and
    /// every other type accepts any value.
    /// </summary>
    public bool IsConstantValid(string value)
    {
        var good = true;
        switch (_type)
        {
            case "System.Int32":
                good = int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out _);
                break;
            case "System.Double":
                good = double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
                break;
            case "HarAudio":
                good = !string.IsNullOrEmpty(value);
                break;
            case "System.Boolean":
                good = bool.TryParse(value, out _);
                break;
        }
        return good;
    }

    /// <summary>
    /// Message needs exactly one value, and the listed device-like types need at least one. Any
    /// other type accepts any count, including zero.
    /// </summary>
    public bool AreValuesValid(ObservableCollectionExtended<SimulatedWorkflowVariable> value)
    {
        //if in collection mode then always valid
        if (VariablesDictionary != null) return true;
        var good = true;
        switch (_type)
        {
            case "Message":
                good = value.Count == 1;
                break;
            case "FolderAQW":
            case "Har":
            case "Vms":
            case "Route":
            case "Radar":
            case "Device":
                good = value.Count > 0;
                break;
        }

        return good;

    }

    //check to make sure variable dictionary contains name
    public bool IsVariableNameUnique(string value)
    {
        var good = true;
        // Requires exactly one entry with this name, so both zero and two matches fail; the
        // comparison is case-sensitive. Without VariablesDictionary every name passes.
        if (VariablesDictionary != null)
            good = VariablesDictionary.Count(t => t.Name == value) == 1;

        return good;
    }

}
