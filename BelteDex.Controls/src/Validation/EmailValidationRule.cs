using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;

namespace BelteDex.Controls.Validation
{
    /// <summary>
    /// Accepts one e-mail address (local part, '@', dotted domain), e.g. "a.b@c.org"; rejects
    /// blanks, spaces and addresses without a domain dot.
    /// </summary>
    public class EmailValidationRule : ValidationRule
    {
        private static readonly Regex EmailPattern =
            new Regex(@"^[^@\s]+@[^@\s.]+(\.[^@\s.]+)+$", RegexOptions.Compiled);

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var text = value as string;
            return text != null && EmailPattern.IsMatch(text)
                ? ValidationResult.ValidResult
                : new ValidationResult(false, "Invalid e-mail address.");
        }
    }
}
