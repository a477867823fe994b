/*
 * 64-bit permission mask with single bits for features and Waze event kinds, reserved bits between
 * them, and composite members that cover ranges of bits.
 */
using System;
namespace BelteDex.JamLogic.Model.Constants
{
	[Flags]
	public enum EnterpriseSpecialPerms : long
	{
		None = 0L,
		UnlockShowOlderData = 1L,
		UnlockExportData = 2L,
		UnlockThirdPartyData = 4L,
		UnlockHeatmap = 8L,
		Reserved = 16L,
		Reserved1 = 32L,
		Reserved2 = 64L,
		Reserved3 = 128L,
		Reserved4 = 256L,
		Reserved5 = 512L,
		Reserved6 = 1024L,
		Reserved7 = 2048L,
		Reserved8 = 4096L,
		Reserved9 = 8192L,
		Reserved10 = 16384L,
		Reserved11 = 32768L,
		HoustonRadarsUnlocked = 65536L,
		Sx300Unlocked = 131072L,
		WavetronixUnlocked = 262144L,
		CameraUnlocked = 524288L,
		WebRelayUnlocked = 1048576L,
		Reserved12 = 2097152L,
		Reserved13 = 4194304L,
		Reserved14 = 8388608L,
		Reserved15 = 16777216L,
		Reserved16 = 33554432L,
		Reserved17 = 67108864L,
		Reserved18 = 134217728L,
		Reserved19 = 268435456L,
		Reserved20 = 536870912L,
		Reserved21 = 1073741824L,
		Reserved22 = 2147483648L,
		/// <summary>
		/// DeviceLicenceFree is 0xFFFF0000, bits 16 to 31, so it contains every single-bit member
		/// from 65536 through Reserved22, and HasFlag on any of those is true for it.
		/// </summary>
		DeviceLicenceFree = 4294901760L,
		AdvanceVmsPushFeatureUnlocked = 4294967296L,
		Reserved23 = 8589934592L,
		BelteDexRestApiUnlocked = 17179869184L,
		JalveRaSwzVendorApiUnlocked = 34359738368L,
		RenlaRexTravelTimeApi = 68719476736L,
		NavtechPluginEnabled = 137438953472L,
		Reserved26 = 274877906944L,
		Reserved27 = 549755813888L,
		GenerateWazeEventForMFI = 1099511627776L,
		GenerateWazeEventForWZLS = 2199023255552L,
		GenerateWazeEventForVSL = 4398046511104L,
		GenerateWazeEventForAFAD = 8796093022208L,
		GenerateWazeEventForTM = 17592186044416L,
		GenerateWazeEventForSPL = 35184372088832L,
		GenerateWazeEventForTLD = 70368744177664L,
		GenerateWazeEventForSpeedWizard = 140737488355328L,
		GenerateWazeEventForDSL = 281474976710656L,
		Reserved31 = 562949953421312L,
		Reserved32 = 1125899906842624L,
		Reserved33 = 2251799813685248L,
		Reserved34 = 4503599627370496L,
		Reserved35 = 9007199254740992L,
		Reserved36 = 18014398509481984L,
		EnableWazeCustomMessages = 36028797018963968L,
		/// <summary>
		/// DefaultWazeEventPerms is 459 × 2^40, bits 40, 41, 43, 46, 47 and 48: MFI, WZLS, AFAD,
		/// TLD, SpeedWizard and DSL; VSL, TM and SPL are left out.
		/// </summary>
		DefaultWazeEventPerms = 504675837149184L,
		/// <summary>
		/// AllWazePerms is 2^56 − 2^40, bits 40 to 55: every GenerateWazeEvent bit, Reserved31 to
		/// Reserved36 and EnableWazeCustomMessages.
		/// </summary>
		AllWazePerms = 72056494526300160L,
		SwzWizardAdminOnly = 72057594037927936L,
		FutureUsage2 = 144115188075855872L,
		FutureUsage3 = 288230376151711744L,
		FutureUsage4 = 576460752303423488L,
		FutureUsage5 = 1152921504606846976L,
		FutureUsage6 = 2305843009213693952L,
		FutureUsage7 = 4611686018427387904L,
		/// <summary>
		/// FutureUsage8 is bit 63, the sign bit, so any mask holding it is negative; All is
		/// long.MaxValue, bits 0 to 62, and does not contain it.
		/// </summary>
		FutureUsage8 = long.MinValue,
		All = long.MaxValue
	}
}
