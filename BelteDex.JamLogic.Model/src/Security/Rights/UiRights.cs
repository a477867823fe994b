/*
 * UI feature rights, one bit each from bit 0 to bit 14, combined in a long.
 */
namespace BelteDex.JamLogic.Model.Security.Rights;

[Flags]
public enum UiRights : long
{
	FilteredList = 1,
	SimpleMessageSelector = 2,
	MaintenanceLog = 4,
	NtcipMessageNode = 8,
	ActivatePushNotification = 16, // 0x0000000000000010
	MailingListEditor = 32, // 0x0000000000000020
	/// <summary>
	/// The SmartWorkzoneWizard members take bit 6 and bits 9 to 14. Holding the wizard bit and one
	/// sub-feature sets both, for example 64 | 512 = 576.
	/// </summary>
	SmartWorkzoneWizard = 64, // 0x0000000000000040
	WriteRouteAllTypes = 128, // 0x0000000000000080
	ManualReverseGeocoding = 256, // 0x0000000000000100
	SmartWorkzoneWizardSpeed = 512, // 0x0000000000000200
	SmartWorkzoneWizardDistance = 1024, // 0x0000000000000400
	SmartWorkzoneWizardExtendedConditions = 2048, // 0x0000000000000800
	SmartWorkzoneWizardWorkerPresence = 4096, // 0x0000000000001000
	SmartWorkzoneWizardSchedule = 8192, // 0x0000000000002000
	SmartWorkzoneWizardTravelTime = 16384, // 0x0000000000004000
}
