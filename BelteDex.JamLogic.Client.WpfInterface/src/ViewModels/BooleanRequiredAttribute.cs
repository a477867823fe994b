/*
 * Passes only when the value is a boxed true, so a null or false value fails the required check.
 */
using System.ComponentModel.DataAnnotations;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class BooleanRequiredAttribute : RequiredAttribute
    {
        public override bool IsValid(object? value)
        {
            return value != null && (bool)value;
        }
    }
}
