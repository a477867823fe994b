using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The administrator's form of the smart work zone configuration: the same folder and
    /// workflow, saved the same way, with the settings only an administrator changes (uniform
    /// device parameters, workflow periodicity and work zone creation) shown by its window.
    /// </summary>
    public class ConfigureSwzAdminViewModel : ConfigureSwzViewModel
    {
        public ConfigureSwzAdminViewModel(ConfigureSwzArgs args)
            : base(args)
        {
        }
    }
}
