using ReactiveUI;
using BelteDex.JamLogic.Model.Security;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// A security group offered to users in the security manager (SecurityData.Groups).
    /// </summary>
    public class GroupViewModel : ReactiveObject
    {
        public GroupViewModel(Group model)
        {
            Model = model;
        }

        public Group Model { get; }

        public int Id => Model.Id;

        public string Name => Model.Name;

        public override string ToString() => Name;
    }
}
