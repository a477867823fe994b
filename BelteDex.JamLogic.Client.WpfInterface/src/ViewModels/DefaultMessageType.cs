/*
 * Numbers its four kinds from 1, so the default value 0 matches no member.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels;

public enum DefaultMessageType { Message = 1, Current = 2, Schedule = 3, Blank = 4, }
