/*
 * Declares a contract whose only member is a settable integer, CurrentStep.
 */
namespace BelteDex.WpfInterface.TMG
{
    public interface IStepIncrementer
    {
        int CurrentStep { get; set; }
    }
}
