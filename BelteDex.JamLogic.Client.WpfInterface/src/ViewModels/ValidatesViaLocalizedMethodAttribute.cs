/*
 * Uses the localized resource message when both a resource type and a resource name are set.
 * Otherwise it falls back to the base attribute's standard message.
 */
using ReactiveUI;
using System.ComponentModel.DataAnnotations;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class ValidatesViaLocalizedMethodAttribute : ValidatesViaMethodAttribute
    {
        protected override ValidationResult? getStandardMessage(ValidationContext ctx)
        {
            ValidationResult? standardMessage = null;
            if (ErrorMessageResourceType != null && !string.IsNullOrWhiteSpace(ErrorMessageResourceName))
            {
                // FormatErrorMessage reads the string from the resource settings and fills any {0}
                // placeholder with an empty name.
                standardMessage = new ValidationResult(FormatErrorMessage(string.Empty));
            }

            if (standardMessage == null) standardMessage = base.getStandardMessage(ctx);

            return standardMessage;
        }
    }
}
