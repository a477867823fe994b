/*
 * Wraps one TypeOfWork model for editing. After the work type name and architectural-change flag
 * are copied into reactive properties, later changes to either are written straight back into the
 * same model instance.
 */
using ReactiveUI;
using BelteDex.JamLogic.Model.WZDx.Database;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels;

public class TypeOfWorkViewModel : ReactiveObject
{
    private TypeOfWork _typesOfWork;
    private WorkTypeName _workTypeName;
    private bool? _isArchitecturalChange;

    public TypeOfWorkViewModel(TypeOfWork typesOfWork)
    {
        TypesOfWork = typesOfWork;

        WorkTypeName = typesOfWork.TypeName;
        IsArchitecturalChange = typesOfWork.IsArchitecturalChange;

        // Subscribing only after the initial assignments keeps those first values from being
        // pushed back into the model. The nullable flag is passed through as is, so null stays
        // null.
        RxHelpers.SubscribeEx(
            this.ObservableForProperty(t => t.WorkTypeName, t => t),
            t => { TypesOfWork.TypeName = WorkTypeName; }
        );

        RxHelpers.SubscribeEx(
            this.ObservableForProperty(t => t.IsArchitecturalChange, t => t),
            t => { TypesOfWork.IsArchitecturalChange = IsArchitecturalChange; }
        );
    }

    public TypeOfWork TypesOfWork
    {
        get => _typesOfWork;
        set => this.RaiseAndSetIfChanged(ref _typesOfWork, value);
    }

    public WorkTypeName WorkTypeName
    {
        get => _workTypeName;
        set => this.RaiseAndSetIfChanged(ref _workTypeName, value);
    }

    public bool? IsArchitecturalChange
    {
        get => _isArchitecturalChange;
        set => this.RaiseAndSetIfChanged(ref _isArchitecturalChange, value);
    }
}
