
/*
 * Holds a template's id and name, plus a flag saying whether it is locked.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class TemplateLockViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; } = null!;
        public bool IsLocked { get; set; }
    }
}
