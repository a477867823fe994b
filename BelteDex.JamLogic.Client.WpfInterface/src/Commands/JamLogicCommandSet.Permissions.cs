using BelteDex.JamLogic.Model.Security.Permissions;

namespace BelteDex.JamLogic.Client.WpfInterface.Commands;

public partial class JamLogicCommandSet
{
    /// <summary>
    /// True when the logged-in user holds every right of the permission; false with no client.
    /// </summary>
    public static bool HavePermission(ClientPermission permission)
    {
        return JlContext.Client != null && JlContext.Client.ClientPermissions.HavePermissions(permission.Rights);
    }
}
