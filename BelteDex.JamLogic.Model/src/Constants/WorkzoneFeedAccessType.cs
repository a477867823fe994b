/*
 * Who may read a work zone feed: anyone, users of the organization, or a user list.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum WorkzoneFeedAccessType {
	Public = 0,
	UsersOfOrganization = 1,
	UserList = 2
}
