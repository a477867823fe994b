using BelteDex.JamLogic.Model.Security.Rights;

namespace BelteDex.JamLogic.Model.Security.Permissions;

/// <summary>
/// An administrative permission the client asks about before it offers an action
/// (JamLogicCommandSet.HavePermission).
/// </summary>
public class ClientPermission
{
    public ClientPermission(AdminRights rights)
    {
        Rights = rights;
    }

    public AdminRights Rights { get; }
}
