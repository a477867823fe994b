namespace BelteDex.JamLogic.Model.Constants;

/// <summary>
/// Value 4 is not used. TcpServer is pinned to 5, and the members after it count on from there.
/// </summary>
public enum CommunicationType
{
	Network = 0,
	NetworkSerial,
	Serial,
	Dialup,
	TcpServer = 5,
	TcpSerialServer,
	Input,
	Virtual,
	JanusMod,
	Uri,
	WeatherStation,
	Rta,
    AuthenticatedUri,
    Null,
    // Link kinds the client's communication-setting views name; appended so stored numbers stay.
    Udp,
    NtcIp,
    CalAmpTcpIp,
    SerialInterfaceRs485stdBuss,
    Internet,
    ConfigFile,
    MqttIp,
}
