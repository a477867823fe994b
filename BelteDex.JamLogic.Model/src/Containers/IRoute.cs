/*
 * Contract for a route container that exposes its travel time figures, its travel time state and
 * its GPS points.
 */
namespace BelteDex.JamLogic.Model.Containers;

using BelteDex.JamLogic.Model.Constants;

public interface IRoute
{
	/// <summary>
	/// Id and Type can only be read through this interface. The travel figures can be set, and the
	/// nullable ones may hold no value.
	/// </summary>
	int Id { get; }
	ContainerType Type { get; }
	TravelTimeState TravelTimeState { get; set; }
	byte[] GpsData { get; set; }

	float? FreeFlowTravelTime { get; set; }
	float? NormallyExpectedTravelTime { get; set; }
	DistanceUnit Length { get; set; }
	float? TravelTime { get; set; }
	double? ModerateTravelTime { get; set; }
	double? MajorTravelTime { get; set; }
	long TravelTimeOffset { get; set; }
	RouteOptions Options { get; set; }

	/// <summary>
	/// These methods give typed access to GPS points next to the raw GpsData bytes.
	/// </summary>
	void SetGpsDataPoint(IEnumerable<GpsPosition> mapPoint);
	List<GpsPosition> GetGpsDataPoint();
}
