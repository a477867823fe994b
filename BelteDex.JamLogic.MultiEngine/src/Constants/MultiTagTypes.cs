/*
 * Tag element kinds numbered 0 to 15. Each manufacturer string subclass passes its own value to
 * the base constructor.
 */
namespace BelteDex.JamLogic.MultiEngine.Constants
{
	public enum MultiTagTypes
	{
		Characters = 0,
		Format = 1,
		MovingText = 2,
		Graphic = 3,
		Xy = 4,
		ManufacturerString = 5,
		RadarManufacturerString = 6,
		AlarmManufacturerString = 7,
		BeaconManufacturerString = 8,
		ServerVariableManufacturerString = 9,
		ConspicuityManufacturerString = 10,
		AutoFontManufacturerString = 11,
		WordSpacingManufacturerString = 12,
		AnimationManufacturerString = 13,
		ColorRectangle = 14,
        TravelTimeManufacturerString = 15,
	}
}
