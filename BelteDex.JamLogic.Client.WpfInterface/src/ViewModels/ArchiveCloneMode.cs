/*
 * Selects archiving, cloning, or both together in one operation.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels;

public enum ArchiveCloneMode { Archive, Clone, ArchiveAndClone }
