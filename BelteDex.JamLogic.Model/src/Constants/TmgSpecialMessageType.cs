namespace BelteDex.JamLogic.Model.Constants;
/// <summary>
/// Stored in the product field of the message header, used to display special messages on the TMG
/// </summary>
public enum TmgSpecialMessageType {
    /// <summary>
    /// Starts at 1, so 0 in the product field means no special message.
    /// </summary>
    Chessboard = 1,
    FullMatrix = 2
}
