namespace BelteDex.JamLogic.MultiControl.WPF.ViewModels;

/// <summary>
/// Enumeration of available drawing tools.
/// </summary>
public enum DrawTool
{
    /// <summary>
    /// Values are numbered in declaration order, so reordering members changes any stored or
    /// compared integer value.
    /// </summary>
    Pen,
    PaintBucket,
    Eraser,
    RectangleShape,
    EllipseShape
}
