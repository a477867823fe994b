/*
 * Shows a modal question with Yes, No and Cancel buttons plus an "all" check box, and returns the
 * choice as a QuestionWindowResult. The static ShowDialog builds the window, sets owner, caption
 * and text, and blocks until the dialog closes. It then reads the private result field, which the
 * button handlers fill in, combining the pressed button with the All flag when the box is ticked.
 */
using System.Windows;

namespace BelteDex.Controls;

/// <summary>
/// Interaction logic for QuestionWindow.xaml
/// </summary>
public partial class QuestionWindow
{
    public QuestionWindow()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Set only by the button handlers, so closing the window any other way returns the enum's
    /// default value.
    /// </summary>
    private QuestionWindowResult result;

    public static QuestionWindowResult ShowDialog(Window? owner, string text, string caption)
    {
        QuestionWindow window = new()
        {
            Owner = owner,
            Title = caption,
            TextBox = { Text = text }
        };
        window.ShowDialog();
        return window.result;
    }

    public static QuestionWindowResult ShowDialog(string text, string caption)
    {
        return ShowDialog(null, text, caption);
    }

    private void btnYes_Click(object sender, RoutedEventArgs e)
    {
        result = AddAllFlag(QuestionWindowResult.Yes);
        DialogResult = true;
    }

    private void btnNo_Click(object sender, RoutedEventArgs e)
    {
        result = AddAllFlag(QuestionWindowResult.No);
        DialogResult = true;
    }

    private void btnCancel_Click(object sender, RoutedEventArgs e)
    {
        result = AddAllFlag(QuestionWindowResult.Cancel);
        DialogResult = true;
    }

    /// <summary>
    /// IsChecked is nullable, so a null or false box leaves the value unchanged; for example, No
    /// with the box ticked gives No | All.
    /// </summary>
    private QuestionWindowResult AddAllFlag(QuestionWindowResult value)
    {
        if (AllCheckBox.IsChecked.HasValue)
        {
            if (AllCheckBox.IsChecked.Value)
            {
                return value | QuestionWindowResult.All;
            }
        }
        return value;
    }
}
