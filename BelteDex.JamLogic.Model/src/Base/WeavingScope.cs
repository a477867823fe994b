// PropertyChanged.Fody weaves every class that implements INotifyPropertyChanged unless told
// otherwise. The model's setters raise their own changes, so weaving them would raise each change
// twice; only the AFAD objects, which ask for the interface with [AddINotifyPropertyChangedInterface],
// are woven.
[assembly: PropertyChanged.FilterType("BelteDex.JamLogic.Model.VIP16.Afad.")]
