namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;

/// <summary>
/// Parameter object for dialog ResetPassword
/// </summary>
public class ResetPasswordArgs : ViewModelArgs
{
    public ResetPasswordArgs(string email)
    {
        // Email used to pre-fill the password reset request.
        Email = email;
    }

    /// <summary>
    /// Email address
    /// </summary>
    public string Email { get; set; }
}
