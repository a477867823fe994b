/*
 * Filters what can be typed or pasted into the controller password boxes: the admin and guest
 * boxes get digits-only paste checks, and the WiFi box gets a letters-and-digits check. Typed text
 * goes through preview handlers that mark the event handled to drop it. Pastes go through handlers
 * attached in the constructor that cancel the paste. Both kinds share ValidateTextInput with a
 * pattern that matches any forbidden character.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text.RegularExpressions;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    /// <summary>
    /// Interaction logic for ChangeControllerPasswordsWindow.xaml
    /// </summary>
    public partial class ChangeControllerPasswordsWindow : JamLogicWindow
    {
        /// <summary>
        /// Each pattern matches one disallowed character, so a single match anywhere rejects the
        /// whole input.
        /// </summary>
        private const string NumericPattern = @"[^0-9]";
        private const string AlphaNumericPattern = @"[^0-9a-zA-Z]";

        public ChangeControllerPasswordsWindow(ChangeControllerPasswordsViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
            // Attached after InitializeComponent because that call creates the AdminPass,
            // GuestPass and WiFiPass controls.
            DataObject.AddPastingHandler(AdminPass, TextBoxPastingNumeric);
            DataObject.AddPastingHandler(GuestPass, TextBoxPastingNumeric);
            DataObject.AddPastingHandler(WiFiPass, TextBoxPastingWiFiAccept);
        }

        private void TextBoxLostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void TextBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space is blocked at key-down because WPF text boxes do not report it through
            // PreviewTextInput, so the pattern checks would never see it.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }
        private void TextBoxPreviewTextInputNumeric(object sender, TextCompositionEventArgs e)
        {
            if (!ValidateTextInput(e.Text, NumericPattern))
            {
                e.Handled = true;
            }
        }
        private void TextBoxPastingNumeric(object sender, DataObjectPastingEventArgs e)
        {
            var pastedText = e.DataObject.GetData(DataFormats.Text) as string;

            if (!ValidateTextInput(pastedText, NumericPattern))
            {
                // The whole paste is dropped rather than trimmed, so pasting "12a3" inserts
                // nothing.
                e.CancelCommand();
            }
        }
        private void TextBoxPastingWiFiAccept(object sender, DataObjectPastingEventArgs e)
        {
            var pastedText = e.DataObject.GetData(DataFormats.Text) as string;

            if (!ValidateTextInput(pastedText, AlphaNumericPattern))
            {
                e.CancelCommand();
            }
        }

        private void TextBoxPreviewTextInputAlphaNumeric(object sender, TextCompositionEventArgs e)
        {
            if (!ValidateTextInput(e.Text, AlphaNumericPattern))
            {
                e.Handled = true;
            }
        }

        private bool ValidateTextInput(string aTextInput, string rule)
        {
            // The as cast yields null when the clipboard holds no text, and such pastes are
            // rejected.
            if (aTextInput == null)
            {
                return false;
            }

            // Valid means no forbidden character was found; "4821" against the numeric pattern
            // passes, while "48 21" matches the space and fails, and an empty string passes.
            return !Regex.Match(aTextInput, rule).Success;
        }
    }
}
