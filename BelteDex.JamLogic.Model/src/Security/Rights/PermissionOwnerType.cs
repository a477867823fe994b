/*
 * Kind of permission owner, stored in one byte. No member is 0, so an unset value has no name.
 */
namespace BelteDex.JamLogic.Model.Security.Rights;

public enum PermissionOwnerType : byte
{
	Application = 1,
	Enterprise = 2,
	Group = 3,
	User = 4
}
