using System;
using System.Windows;

namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    /// <summary>
    /// Shows an error: a title, a message and the exception's details.
    /// </summary>
    public partial class ErrorWindow : Window
    {
        private ErrorWindow(Window owner, Exception exception, string message, string title)
        {
            InitializeComponent();
            if (owner != null && owner.IsVisible)
            {
                Owner = owner;
            }

            Title = title;
            MessageText.Text = message;
            DetailsText.Text = exception.ToString();
        }

        /// <summary>
        /// Shows the exception's own message under the title.
        /// </summary>
        public static void Show(Window owner, Exception exception, string title)
        {
            Show(owner, exception, exception.Message, title);
        }

        public static void Show(Window owner, Exception exception, string message, string title)
        {
            new ErrorWindow(owner, exception, message, title).ShowDialog();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
