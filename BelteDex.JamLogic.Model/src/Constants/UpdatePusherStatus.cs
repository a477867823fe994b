namespace BelteDex.JamLogic.Model.Constants;

/// <summary>
/// Backed by short so that NotInUpdate can be -1, meaning no update is in progress. The values from
/// 2 up are failures.
/// </summary>
public enum UpdatePusherStatus : short {
	NotInUpdate = -1,
	Success = 0,       //Will never be seen writen to the database since no error ocured.
	Starting = 1,      //Used in some cases, will be overwritten quickly.
	ErrorFtp = 2,      //FTP can be bad server/passwords or too many retries.
	ErrorFirmware = 3, //Not enough space, up to date, device code only in beta version update.
	ErrorInstall = 4,  //TMG Excpetion, VIP timeout
}
