// Plain stand-in for the TaskDialogInterop package (not served): only the members this repository
// calls (005 MessageBoxService and the view models that read its results). Messages with common
// buttons go through the WPF MessageBox; a dialog with custom buttons is a small WPF window with
// one button per label, whose index comes back in CustomButtonResult.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TaskDialogInterop;

public enum TaskDialogCommonButtons
{
    YesNo,
    Close
}

public enum TaskDialogIcon
{
    None,
    Warning,
    Error,
    Information
}

public enum TaskDialogSimpleResult
{
    None,
    Yes,
    No,
    Close
}

public class TaskDialogOptions
{
    public Window Owner { get; set; }
    public string Title { get; set; }
    public string Content { get; set; }
    public string[] CustomButtons { get; set; }
    public TaskDialogIcon MainIcon { get; set; }
    public bool AllowDialogCancellation { get; set; }
}

public class TaskDialogResult
{
    public TaskDialogResult(int? customButtonResult)
    {
        CustomButtonResult = customButtonResult;
    }

    /// <summary>
    /// Index of the clicked custom button; null when the dialog was cancelled.
    /// </summary>
    public int? CustomButtonResult { get; }
}

public static class TaskDialog
{
    public static TaskDialogSimpleResult ShowMessage(Window owner, string messageText)
    {
        return ShowMessage(owner, messageText, null, TaskDialogCommonButtons.Close, TaskDialogIcon.None);
    }

    public static TaskDialogSimpleResult ShowMessage(Window owner, string messageText, string caption,
        TaskDialogCommonButtons commonButtons, TaskDialogIcon icon)
    {
        var buttons = commonButtons == TaskDialogCommonButtons.YesNo ? MessageBoxButton.YesNo : MessageBoxButton.OK;
        var image = icon switch
        {
            TaskDialogIcon.Warning => MessageBoxImage.Warning,
            TaskDialogIcon.Error => MessageBoxImage.Error,
            TaskDialogIcon.Information => MessageBoxImage.Information,
            _ => MessageBoxImage.None
        };

        var result = owner != null
            ? MessageBox.Show(owner, messageText, caption ?? string.Empty, buttons, image)
            : MessageBox.Show(messageText, caption ?? string.Empty, buttons, image);

        return result switch
        {
            MessageBoxResult.Yes => TaskDialogSimpleResult.Yes,
            MessageBoxResult.No => TaskDialogSimpleResult.No,
            MessageBoxResult.OK => TaskDialogSimpleResult.Close,
            _ => TaskDialogSimpleResult.None
        };
    }

    /// <summary>
    /// Shows Content with one button per CustomButtons label and waits for a click. Closing the
    /// window or pressing Escape cancels only when AllowDialogCancellation is set.
    /// </summary>
    public static TaskDialogResult Show(TaskDialogOptions options)
    {
        int? chosen = null;
        var window = new Window
        {
            Title = options.Title ?? string.Empty,
            SizeToContent = SizeToContent.WidthAndHeight,
            ResizeMode = ResizeMode.NoResize,
            MaxWidth = 600,
            WindowStartupLocation = options.Owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen
        };
        if (options.Owner != null)
            window.Owner = options.Owner;

        var buttons = new WrapPanel { HorizontalAlignment = HorizontalAlignment.Right };
        var labels = options.CustomButtons ?? Array.Empty<string>();
        for (int i = 0; i < labels.Length; i++)
        {
            int index = i;
            var button = new Button { Content = labels[i], MinWidth = 75, Margin = new Thickness(4), Padding = new Thickness(8, 2, 8, 2) };
            button.Click += (_, _) =>
            {
                chosen = index;
                window.Close();
            };
            buttons.Children.Add(button);
        }

        var panel = new StackPanel { Margin = new Thickness(12) };
        panel.Children.Add(new TextBlock { Text = options.Content ?? string.Empty, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 12) });
        panel.Children.Add(buttons);
        window.Content = panel;

        window.Closing += (_, e) =>
        {
            if (chosen == null && !options.AllowDialogCancellation && labels.Length > 0)
                e.Cancel = true;
        };
        window.PreviewKeyDown += (_, e) =>
        {
            if (e.Key == Key.Escape && options.AllowDialogCancellation)
                window.Close();
        };

        window.ShowDialog();
        return new TaskDialogResult(chosen);
    }
}
