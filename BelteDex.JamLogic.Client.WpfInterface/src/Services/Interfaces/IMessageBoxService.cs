/*
 * Declares the dialog service. It covers TaskDialogInterop message boxes with standard or custom
 * buttons, a question dialog, and small editors for strings, dates and time spans. It also covers
 * file and folder pickers and exception display. The editors return bool? and hand the edited
 * value back through an out parameter.
 */
using System;
using System.Collections.Generic;
using TaskDialogInterop;
using BelteDex.Controls;
using Window = System.Windows.Window;

namespace BelteDex.JamLogic.Client.WpfInterface.Services.Interfaces
{
    public interface IMessageBoxService
    {
        TaskDialogSimpleResult Show(string text);
        TaskDialogSimpleResult Show(string text, string caption, TaskDialogCommonButtons button, TaskDialogIcon icon);
        /// <summary>
        /// Custom button labels arrive as a string array, and the call returns the richer
        /// TaskDialogResult rather than TaskDialogSimpleResult.
        /// </summary>
        TaskDialogResult Show(string text, string caption, string[] customButtons, TaskDialogIcon icon);
        QuestionWindowResult AskQuestion(string text, string caption);
        bool? EditString(string text, string caption, string iconKey, string currentValue, out string newValue, int maxLength = 0);
        bool? EditDateTime(string title, string description, DateTime? date, out DateTime? newValue);
        bool? EditTimeSpan(string title, string description, TimeSpan? time, out TimeSpan? newValue);
        void ShowString(string text, string caption, string value);
        bool SaveFile(string defaultExtension, string extensions, out string filePath, string fileName = "");
        bool OpenFile(string extensions, out string filePath);
        bool OpenFolder(string caption, out string filePath);
        void ShowException(Exception ex);
        /// <summary>
        /// Returns a bool and splits the exception into a message, a title and a simpleMessage flag
        /// through out parameters.
        /// </summary>
        bool FormatException(Exception ex, out string message, out string title, out bool simpleMessage);
        string SelectString(string text, string caption, List<string> choices);
    }
}
