using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using GMap.NET.WindowsPresentation;

namespace BelteDex.JamLogic.Client.WpfInterface.Map.GMap;

/// <summary>
/// The shape of a flag marker: a small flag on a pole whose foot is the marker's point, with the
/// flag count of a GMapMarkerFlag written on it.
/// </summary>
public class GMapMapFlag : Grid
{
    public GMapMapFlag(GMapMarker marker)
    {
        Width = 24;
        Height = 24;
        DataContext = marker;
        Children.Add(new Path
        {
            Data = Geometry.Parse("M 2,24 L 2,0 L 22,5 L 2,10"),
            Fill = Brushes.Orange,
            Stroke = Brushes.Black,
            StrokeThickness = 1
        });
        var text = new TextBlock
        {
            FontSize = 8,
            Margin = new Thickness(5, 1, 0, 0),
            HorizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment = VerticalAlignment.Top
        };
        text.SetBinding(TextBlock.TextProperty, new Binding(nameof(GMapMarkerFlag.NumOfFlags)));
        Children.Add(text);
    }
}
