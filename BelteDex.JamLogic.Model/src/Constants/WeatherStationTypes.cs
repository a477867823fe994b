/*
 * Weather station source kinds numbered 0 to 4.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum WeatherStationTypes {
	EnvironnementCanada = 0,
	Vaisala = 1,
	Envirotec = 2,
	EnvironnementCanadaXML = 3,
	FTS360 = 4
}
