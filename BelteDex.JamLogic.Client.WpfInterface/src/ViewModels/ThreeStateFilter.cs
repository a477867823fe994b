/*
 * Filter choice that matches both values, only yes, or only no.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels;

public enum ThreeStateFilter { Both, Yes, No }
