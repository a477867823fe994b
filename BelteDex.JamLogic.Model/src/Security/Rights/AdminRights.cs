namespace BelteDex.JamLogic.Model.Security.Rights;

/// <summary>
/// SuperUserRead 0x100401 combines three bits, including UserManagement (1), so it is not a single
/// flag.
/// </summary>
[Flags]
public enum AdminRights : long
{
	UserManagement = 1,       // 0x00000001
	SuperUserRead = 1049601,  // 0x00100401
	UserLogs = 32,            // 0x00000020
	Alerts = 0x40,
	Licenses = 0x80,
	Automates = 0x100,
	// Free bits 1-4, 9, 11 and 12 for the rights the client checks.
	CATALOG_ADMIN = 0x2,
	ConfigureOPZ = 0x4,
	EditWorkflow = 0x8,
	EnterpriseAdmin = 0x10,
	RelayServerView = 0x200,
	RelayServerEdit = 0x800,
	webinfo_admin = 0x1000
}
