/*
 * Generic group of items placed around a latitude and longitude, with a distance for each item and
 * a call to recompute the group's position.
 */
namespace BelteDex.JamLogic.Model.Utilities;
public interface IConcentricGroup<T> {
    int Id { get; set; }

    double Latitude { get; set; }
    double Longitude { get; set; }

    List<T> Items { get; set; }

    void AssignPosition(T item);
    double GetDistance(T item);
    void ReComputePosition();
}
