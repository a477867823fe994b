/*
 * Decides whether the client may delete a container. It refuses outright on the -100 id check,
 * then combines the client's Delete right for the container's type, type-specific rules about the
 * container's children, and a positive Id.
 */
using System.Linq;

using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Security.Permissions;
using BelteDex.JamLogic.Model.Security.Rights;

namespace BelteDex.JamLogic.Client.WpfInterface.Commands;

public partial class JamLogicCommandSet
{
    public static bool CanDeleteContainer(ContainerBase container)
    {
        // A container whose own Id or Parent is -100 is refused before any permission lookup.
        if (container.Id == -100 || container.Parent == -100)
        {
            return false;
        }

        // Folder and the two folders of files are deletable only when empty, so a Folder with one
        // child gives false. A RelayServer also needs both relay admin rights and exactly one
        // child, which must be a RelayServerContainer. Other types need only the Delete right and
        // Id above zero.
        return JlContext.Client.ClientPermissions.HavePermissions(container.Type, ContainerBaseRights.Delete) &&
               ((container.Type != ContainerType.Folder &&
                 container.Type != ContainerType.RelayServer &&
                 container.Type != ContainerType.FolderOfFilesByEquipmentType &&
                 container.Type != ContainerType.FolderOfFilesByEvent) ||
                ((container.Type == ContainerType.Folder
                                                         || container.Type == ContainerType.FolderOfFilesByEquipmentType || container.Type == ContainerType.FolderOfFilesByEvent) &&
                 !((Folder) container).Childs.Any()) ||
                (container.Type == ContainerType.RelayServer &&
                 HavePermission(new ClientPermission(AdminRights.RelayServerView | AdminRights.RelayServerEdit)) &&
                 ((Folder) container).Childs.Count() == 1 &&
                 ((Folder) container).Childs.First().Item1 == ContainerType.RelayServerContainer)) &&
               container.Id > 0;
    }
}
