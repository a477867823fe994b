using System.Collections.Generic;
using System.Linq;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Security.Rights;

namespace BelteDex.JamLogic.gRPCJamLogicClient
{
    /// <summary>
    /// The rights the server granted the logged-in user (GetPermissions), asked by the views
    /// before they offer an action.
    /// </summary>
    public class ClientPermissions
    {
        private readonly List<Permission> _permissions;

        public ClientPermissions(IEnumerable<Permission> permissions)
        {
            _permissions = permissions.ToList();
        }

        /// <summary>
        /// True when one administrative grant holds every bit of rights.
        /// </summary>
        public bool HavePermissions(AdminRights rights)
        {
            return _permissions.Any(t => t.RightsType == RightsType.Admin && (t.Rights & (long)rights) == (long)rights);
        }

        /// <summary>
        /// True when a grant on containers of this type holds every bit of rights.
        /// </summary>
        public bool HavePermissions(ContainerType type, ContainerBaseRights rights)
        {
            return _permissions.Any(t => t.RightsType == RightsType.ContainerBase && t.ContainerType.HasFlag(type) &&
                                         (t.Rights & (long)rights) == (long)rights);
        }
    }
}
