using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views.UserControls;

/// <summary>
/// Draws a traffic-light lantern from its LanternViewModel (the DataContext): one 20-pixel lamp a
/// row, top to bottom, lit in its aspect colour (dark gray when off); a defective lamp is ringed in
/// red with a cross over it.
/// </summary>
public class LanternUserControl : UserControl
{
    public LanternUserControl()
    {
        DataContextChanged += (_, _) => Build();
    }

    private void Build()
    {
        var panel = new StackPanel { Background = Brushes.Black };
        if (DataContext is LanternViewModel lantern)
        {
            foreach (var lamp in lantern.Lamps)
            {
                var cell = new Grid { Width = 20, Height = 20, Margin = new Thickness(0, 1, 0, 0) };
                cell.Children.Add(new Ellipse
                {
                    Fill = BrushOf(lamp.Color),
                    Stroke = lamp.Defect ? Brushes.Red : null,
                    StrokeThickness = 2
                });
                if (lamp.Defect)
                {
                    cell.Children.Add(new Line { X1 = 3, Y1 = 3, X2 = 17, Y2 = 17, Stroke = Brushes.Red, StrokeThickness = 2 });
                    cell.Children.Add(new Line { X1 = 17, Y1 = 3, X2 = 3, Y2 = 17, Stroke = Brushes.Red, StrokeThickness = 2 });
                }

                panel.Children.Add(cell);
            }
        }

        Content = panel;
    }

    private static Brush BrushOf(AspectColor color)
    {
        switch (color)
        {
            case AspectColor.Red: return Brushes.Red;
            case AspectColor.Yellow: return Brushes.Gold;
            case AspectColor.Green: return Brushes.LimeGreen;
            default: return Brushes.DimGray;
        }
    }
}
