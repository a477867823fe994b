/*
 * Traffic model choice. BestGuess is 0, so it is the value of an unset field.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum TrafficModel {
    BestGuess = 0,
    Pessimistic = 1,
    Optimistic = 2
}
